/*
 * Tests of the point import: parsing delimited text into records, decoding file bytes, the preview
 * dialog and the drawing of points and labels that follows it, and an outline capture that
 * finishes when its command ends. Each test first calls Stack.Ensure so the servers and the main
 * assembly are running. WinForms work runs through Ui.Run, and model-space entities are checked
 * through Drawing. Expected layer names and label texts come from StringTable accessors rather
 * than literals.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using App.Guard;
using Autodesk.AutoCAD.DatabaseServices;
using Localization;
using Xunit;

public class ImportTests
{
    public ImportTests() { Stack.Ensure(); }

    /// <summary>
    /// Flattens a control tree depth first, with each child followed by all its descendants, so a
    /// ListView nested inside panels is still found.
    /// </summary>
    static Control[] All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x))).ToArray();

    [Fact]
    public void ImportShowsThePreviewAndDrawsPointsAndLabels()
    {
        string file = Path.Combine(Ui.TempDir(), "points.txt");
        // Four data rows: P3 has non-numeric coordinates and is expected to be skipped, and P4 has
        // no height. Comma decimals such as 100,5 are expected to read as 100.5.
        File.WriteAllText(file, "Point;Code;X;Y;H\nP1;TREE;100,5;200,25;35,1\nP2;;110;210;36\nP3;WALL;x;y\nP4;;120;220\n");
        var doc = Drawing.New();
        int listed = -1;
        DialogResult answer = DialogResult.None;
        // The file picker cannot open here: its filter is one of the hidden strings. The steps
        // after it run as ImportPointsFromFile runs them.
        var parsed = TableParser.ParseTable(TableParser.DecodeBytes(File.ReadAllBytes(file)));
        var options = new GeoPointImporter.ImportOptions();
        Ui.Run(() =>
        {
            // Registered before the dialog is shown, so the timer finds the dialog inside
            // ShowModalDialog's message loop. It records how many rows the preview lists, then
            // accepts.
            Ui.WhenShown<ExportOptionsDialog>(dialog =>
            {
                listed = All(dialog).OfType<ListView>().Single().Items.Count;
                ((Button)dialog.AcceptButton).PerformClick();
            });
            using (var dialog = new ExportOptionsDialog(Path.GetFileName(file), parsed, options))
                answer = Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(dialog);
            // DrawPoints is private, so it is reached by reflection. It runs after the dialog
            // closes and receives the same options object the dialog was given.
            typeof(GeoPointImporter).GetMethod("DrawPoints", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { parsed.Records, options });
        });

        Assert.Equal(DialogResult.OK, answer);
        // The three listed rows match the three parsed records (P1, P2 and P4), and P3 is counted
        // once in SkippedRows.
        Assert.Equal(3, listed);
        Assert.Equal(1, parsed.SkippedRows);
        var entities = Drawing.ModelSpace(doc.Database);
        var points = entities.OfType<DBPoint>().ToList();
        Assert.Equal(new[] { 100.5, 110, 120 }, points.Select(p => p.Position.X));
        Assert.All(points, p => Assert.Equal(StringTable.GetString440(), p.Layer));
        var labels = entities.OfType<MText>().Where(t => t.Layer == StringTable.GetString442()).Select(t => t.Contents).ToList();
        // Labels follow record order. Only P1 has a code, so only its label has separator text and
        // a code after the name.
        Assert.Equal(new[] { "P1" + StringTable.LookupString263() + "TREE", "P2" + StringTable.LookupString54(), "P4" + StringTable.LookupString54() }, labels);
        // Two texts are expected on this layer, which matches the two records that have a height
        // (P1 and P2).
        Assert.Equal(2, entities.OfType<MText>().Count(t => t.Layer == StringTable.GetString444()));
    }

    [Fact]
    public void ParserReadsDelimitersTagsAndHeightsAndCountsBadRows()
    {
        // Semicolon input with comma decimals. Row B has a text tag before X and Y, so its fifth
        // field becomes the height. Row C has too few fields and is counted as skipped, with one
        // warning.
        var semicolon = TableParser.ParseTable("Point;X;Y\nA;1,5;2,5\nB;TAG;3;4;5,25\nC;oops\n");
        Assert.Equal("Point, X, Y", semicolon.Header);
        Assert.Equal(new[] { "A", "B" }, semicolon.Records.Select(r => r.Label));
        Assert.Equal((1.5, 2.5, (double?)null, (string)null), (semicolon.Records[0].FirstValue, semicolon.Records[0].SecondValue, semicolon.Records[0].ThirdValue, semicolon.Records[0].Tag));
        Assert.Equal(("TAG", (double?)5.25), (semicolon.Records[1].Tag, semicolon.Records[1].ThirdValue));
        Assert.Equal(1, semicolon.SkippedRows);
        Assert.Single(semicolon.Warnings);

        // Comma-separated input with no header row. A header is expected to be generated, and the
        // repeated label 2 is expected to appear in a warning.
        var comma = TableParser.ParseTable("1,100.5,200.5,10\r\n2,101,201,11\r\n2,102,202\r\n");
        Assert.Equal(new[] { 100.5, 101, 102 }, comma.Records.Select(r => r.FirstValue));
        Assert.Equal("label, X, Y, H", comma.Header);
        Assert.Contains(comma.Warnings, w => w.Contains(" 2 "));

        // Runs of spaces also separate fields. The second row has no height.
        var blanks = TableParser.ParseTable("S1   10.0  20.0   5\nS2 11 21\n");
        Assert.Equal(new double?[] { 5, null }, blanks.Records.Select(r => r.ThirdValue));

        // No row yields numbers, so the result has no records and ErrorMessage is set.
        var empty = TableParser.ParseTable("only;text\nno;points;here\n");
        Assert.Empty(empty.Records);
        Assert.NotNull(empty.ErrorMessage);
    }

    [Fact]
    public void DecodesByMarkOrUtf8ElseGreekCodePage()
    {
        // Byte order marks for UTF-8 and for UTF-16 little endian are honoured, and unmarked valid
        // UTF-8 is read as UTF-8. The last two bytes are not valid UTF-8 and are expected to
        // decode through the Greek code page to the same text.
        Assert.Equal("Σ1", TableParser.DecodeBytes(Encoding.UTF8.GetPreamble().Concat(Encoding.UTF8.GetBytes("Σ1")).ToArray()));
        Assert.Equal("Σ1", TableParser.DecodeBytes(new byte[] { 0xFF, 0xFE }.Concat(Encoding.Unicode.GetBytes("Σ1")).ToArray()));
        Assert.Equal("Σ1", TableParser.DecodeBytes(Encoding.UTF8.GetBytes("Σ1")));
        Assert.Equal("Σ1", TableParser.DecodeBytes(new byte[] { 0xD3, 0x31 }));
    }

    [Fact]
    public void CaptureClosesTheDrawnOutlineWhenItsCommandEnds()
    {
        var doc = Drawing.New();
        var outline = new Polyline();
        int mark = Ui.Mark;
        Ui.Run(() =>
        {
            // StartCapture is expected to make the capture layer current until the command ends.
            GeoPointImporter.StartCapture();
            Assert.Equal(StringTable.LookupString55(), Drawing.CurrentLayer(doc.Database));
            // Five vertices, with the last repeating the first. After capture the outline is
            // expected to be closed with the duplicate end dropped, leaving four vertices.
            foreach (var (x, y) in new[] { (0, 0), (5, 0), (5, 5), (0, 5), (0, 0) })
                outline.AddVertexAt(outline.NumberOfVertices, new Autodesk.AutoCAD.Geometry.Point2d(x, y), 0, 0, 0);
            Drawing.Append(doc.Database, outline);
            // Ending the command is what finishes the capture. WaitFor pumps Idle until the
            // completion message appears in the captured console.
            doc.EndCommand(StringTable.GetString458(), false);
            Ui.WaitFor(() => Ui.Since(mark).Contains(StringTable.GetString461()));
        });
        Assert.Contains("[command] " + StringTable.GetString457(), Ui.Since(mark));
        Assert.True(outline.Closed);
        Assert.Equal(4, outline.NumberOfVertices);
        // Afterwards the current layer is expected to be back on layer 0.
        Assert.Equal("0", Drawing.CurrentLayer(doc.Database));
    }
}
