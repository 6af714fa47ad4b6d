/*
 * Tests of the main assembly inside the test process, after Stack has started it. They cover the
 * string table accessors, command dispatch through Entry.Cmd, the login form against a licence
 * server that refuses everything, the update check against the version file served by Stack, layer
 * groups, export of a selection, and the JSON shape of panel messages. Command output is read from
 * the console capture between Mark and Since. Forms are answered with Ui.WhenShown, registered
 * before the call that shows them, and private fields are read by reflection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using App.Guard;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Localization;
using LorveNex.Main;
using Xunit;

public class MainTests
{
    public MainTests() { Stack.Ensure(); }

    [Fact]
    public void EveryAccessorReturnsTheGuidPlaceholderOfItsOwnSlot()
    {
        // Each parameterless public static method of StringTable is treated as an accessor whose
        // name ends in its slot number.
        var accessors = typeof(StringTable).GetMethods(BindingFlags.Public | BindingFlags.Static).Where(m => m.GetParameters().Length == 0).ToList();
        var seen = new HashSet<string>();
        foreach (var accessor in accessors)
        {
            int slot = int.Parse(Regex.Match(accessor.Name, @"\d+$").Value);
            string value = (string)accessor.Invoke(null, null);
            // The slot must equal the last two bytes of the GUID's byte array read big endian. For
            // example, a name ending in 440 needs bytes 0x01 and 0xB8.
            byte[] guid = new Guid(value).ToByteArray();
            Assert.Equal(slot, guid[14] << 8 | guid[15]);
            // All values must differ, and a second call must return the same string instance, not
            // just an equal copy.
            Assert.True(seen.Add(value), accessor.Name + " repeats a placeholder");
            Assert.Same(value, accessor.Invoke(null, null));
        }
        // The total count is fixed, so adding or removing an accessor fails this test.
        Assert.Equal(374 + 308, accessors.Count);
    }

    [Fact]
    public void UnknownCommandIsReportedAndGatedCommandOpensTheLogin()
    {
        bool loginShown = false;
        int mark = Ui.Mark;
        Ui.Run(() =>
        {
            // NOSUCH is reported as unknown. The gated command is then expected to print the
            // licence status and open the login form, so WhenShown is registered just before that
            // second call.
            Entry.Cmd("NOSUCH");
            Ui.WhenShown<LoginForm>(form => { loginShown = true; form.Close(); });
            Entry.Cmd(StringTable.LookupString291());
        });
        string output = Ui.Since(mark);
        Assert.Contains(StringTable.LookupString323() + "NOSUCH" + StringTable.LookupString324(), output);
        Assert.Contains(StringTable.LookupString268() + LicenseManager.currentLicense.StatusMessage + StringTable.LookupString269(), output);
        Assert.True(loginShown);
        Assert.False(LicenseManager.currentLicense.IsActive);
    }

    [Fact]
    public void LoginButtonsReachTheLicenceServerAndShowItsRefusal()
    {
        Ui.Run(() =>
        {
            using (var form = new LoginForm())
            {
                form.Show();
                // Controls are taken from the form's own Controls collection in order. The first
                // text box gets the key and the second gets the e-mail address.
                var boxes = form.Controls.OfType<TextBox>().ToList();
                var buttons = form.Controls.OfType<Button>().ToList();
                var status = (Label)typeof(LoginForm).GetField("_msg", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                Button Find(string text) => buttons.Single(b => b.Text == text);

                boxes[0].Text = "ABCD-1234";
                boxes[1].Text = "user@example.com";
                // Activation reaches the licence server, whose 403 body names the method and path.
                // The status label is therefore expected to show the refusal, including /activate.
                Find(StringTable.GetString398()).PerformClick();
                Ui.WaitFor(() => status.Text.Contains("refuses every request"), () => status.Text);
                Assert.Contains("/activate", status.Text);
                Assert.False(LicenseManager.currentLicense.IsActive);

                // An address with nothing before the @ gets a status message at once, so the test
                // checks it without waiting.
                boxes[1].Text = "@example.com";
                Find(StringTable.GetString403()).PerformClick();
                Assert.Equal(StringTable.GetString667(), status.Text);
                boxes[1].Text = "user@example.com";
                Find(StringTable.GetString403()).PerformClick();
                Ui.WaitFor(() => status.Text.Contains("/lookup"), () => status.Text);

                // Pressing this third button first opens a credentials dialog. Its last text box
                // is filled and accepted before the status is expected to show /register.
                Ui.WhenShown<CredentialsDialog>(dialog =>
                {
                    dialog.Controls.OfType<TextBox>().Last().Text = "secret";
                    ((Button)dialog.AcceptButton).PerformClick();
                });
                Find(StringTable.GetString402()).PerformClick();
                Ui.WaitFor(() => status.Text.Contains("/register"), () => status.Text);
            }
        });
        // These calls block on Result outside Ui.Run. Deactivation returns the server's refusal,
        // while an address with no @ and a blank key are answered with validation messages.
        Assert.Contains("/deactivate", LicenseManager.DeactivateAsync().Result);
        Assert.Equal("Enter a valid e-mail address.", LicenseManager.RegisterAsync("nobody", "pw").Result);
        Assert.Equal("Enter the licence key.", LicenseManager.ActivateAsync(" ", "user@example.com").Result);
    }

    [Fact]
    public void UpdateCheckComparesTheServedVersion()
    {
        // The trailing newline is expected to be ignored when 9.9.9 is compared with the running
        // 1.0.0.0.
        File.WriteAllText(Stack.VersionFile, "9.9.9\n");
        int mark = Ui.Mark;
        Ui.Run(() =>
        {
            Entry.Cmd(StringTable.LookupString299());
            Ui.WaitFor(() => Ui.Since(mark).Contains("9.9.9"));
        });
        Assert.Contains(StringTable.GetString644() + ": Version 9.9.9 is available; this is 1.0.0.0.", Ui.Since(mark));

        File.WriteAllText(Stack.VersionFile, "1.0.0");
        // With true, the check reports each outcome as text. With false, it is expected to return
        // null both when up to date and when the check fails, here because the deleted file makes
        // the server answer 404.
        Assert.Equal("This is the newest version (1.0.0.0).", UpdateChecker.CheckForUpdateAsync(true).Result);
        Assert.Null(UpdateChecker.CheckForUpdateAsync(false).Result);
        File.Delete(Stack.VersionFile);
        Assert.StartsWith("The update check failed", UpdateChecker.CheckForUpdateAsync(true).Result);
        Assert.Null(UpdateChecker.CheckForUpdateAsync(false).Result);
    }

    [Fact]
    public void VersionPickerAppliesTheChosenLayerGroup()
    {
        var doc = Drawing.New();
        // Before the picker runs, the drawing has no base layers.
        Assert.False(CadExporter.HasBaseLayers());
        int mark = Ui.Mark;
        Ui.Run(() =>
        {
            // Accepting the picker unchanged applies the first layer group, which is expected to
            // create its layers and make the first one current.
            Ui.WhenShown<VersionPickerForm>(form => ((Button)form.AcceptButton).PerformClick());
            Entry.Cmd(StringTable.LookupString298());
        });
        Assert.Contains(CadExporter.LayerGroups[0].Label + StringTable.LookupString77(), Ui.Since(mark));
        Assert.True(CadExporter.HasBaseLayers());
        Assert.Equal(CadExporter.LayerGroups[0].Layers[0].Name, Drawing.CurrentLayer(doc.Database));
    }

    [Fact]
    public void ExportedSelectionIsPostedAsFileBytesWithItsRequest()
    {
        var doc = Drawing.New();
        CadExporter.ApplyLayerGroup(CadExporter.LayerGroups[0].Prompt);
        // With nothing drawn yet, export returns null and a message.
        Assert.Null(CadExporter.ExportSelection(out string none));
        Assert.Equal(StringTable.LookupString45(), none);

        // The square lies on the same layer used by the capture test, and an empty polyline on
        // layer OTHER is added beside it. The script header is expected to report 4 for the
        // square's five vertices, whose last repeats the first.
        var square = new Polyline { Layer = StringTable.LookupString55() };
        foreach (var (x, y) in new[] { (0, 0), (10, 0), (10, 10), (0, 10), (0, 0) }) square.AddVertexAt(square.NumberOfVertices, new Point2d(x, y), 0, 0, 0);
        Drawing.Append(doc.Database, square, new Polyline { Layer = "OTHER" });
        byte[] bytes = CadExporter.ExportSelection(out string message);
        string script = Encoding.UTF8.GetString(bytes);
        Assert.StartsWith(StringTable.LookupString42() + StringTable.LookupString60() + StringTable.LookupString55() + StringTable.LookupString61() + "4" + StringTable.LookupString62() + "1\n", script);
        Assert.EndsWith(StringTable.LookupString46(), script);
        Assert.Equal(StringTable.LookupString48() + 1 + StringTable.LookupString50() + 1 + StringTable.LookupString51() + 0 + StringTable.LookupString52(), message);

        var posted = new List<string>();
        Ui.Run(() =>
        {
            // The palette is shown first so an active panel exists. Posted messages are then
            // expected in that panel's pendingMessages list, which is read by reflection.
            PalettePanel.ShowPalette();
            PalettePanel.PostMessage(new TaskRequest<string, string, string, string>("task", "t", null, "Title"));
            PalettePanel.PostFileData("a.dwg", bytes);
            var panel = typeof(PalettePanel).GetField("activePanel", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            posted.AddRange((List<string>)panel.GetType().GetField("pendingMessages", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(panel));
        });
        Assert.Contains("{\"type\":\"task\",\"task\":\"t\",\"work\":null,\"title\":\"Title\"}", posted);
        // The file bytes are expected Base64-encoded in a data field.
        Assert.Contains(posted, m => m.Contains("\"data\":\"" + Convert.ToBase64String(bytes) + "\""));
    }

    [Fact]
    public void MessagesCarryTheirFieldsAsJson()
    {
        // Property names are expected in lower camel case, in constructor order, with null values
        // written out rather than omitted.
        Assert.Equal("{\"type\":\"n\"}", JsonSerializer.Serialize(new Notice<string>("n")));
        Assert.Equal("{\"type\":\"r\",\"msg\":\"m\",\"pending\":true}", JsonSerializer.Serialize(new ResultMessage<string, string, bool>("r", "m", true)));
        Assert.Equal("{\"type\":\"c\",\"ok\":true,\"count\":3,\"msg\":null}", JsonSerializer.Serialize(new CountMessage<string, bool, int, string>("c", true, 3, null)));
        Assert.Equal("{\"type\":\"p\",\"msg\":\"why\"}", JsonSerializer.Serialize(new PathMessage<string, string>("p", "why")));
    }
}
