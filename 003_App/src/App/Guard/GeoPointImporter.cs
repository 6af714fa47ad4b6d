/*
 * Imports survey points from a table file into model space and separately runs an interactive
 * capture of one polyline boundary. On import, options are read from a JSON file under the
 * application data folder and the user picks a file. The bytes are decoded and parsed by
 * TableParser and shown in a preview dialog, and the options are saved. DrawPoints then writes
 * every point and its labels in one transaction, sets the point style, zooms, and starts watching
 * the document's CommandEnded event for closed polylines. Capture makes a layer current, changes a
 * system variable, hooks append and command events, and sends a command; FinishCapture restores
 * the settings and closes the polyline. All state is static and shared, and the capturing flag
 * suppresses document tracking while a capture runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Windows.Forms;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using LorveNex.Main;
using Localization;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;

namespace App.Guard
{
    internal static class GeoPointImporter
    {
        // ---------------- 配置 ----------------
        internal const string GeoPointKey = "GEO_POINT";        // 导入点图层
        internal const string GeoCodeKey = "GEO_CODE";         // 点号文字图层
        internal const string GeoHeightKey = "GEO_HEIGHT";       // 高程文字图层

        /// <summary>
        /// The path is rebuilt from the application data folder plus three table strings each time
        /// it is read, so both load and save resolve the same file.
        /// </summary>
        private static string OptsFile =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), StringTable.LookupString242(), StringTable.LookupString243(), StringTable.GetString427());

        /// <summary>
        /// Serialized with System.Text.Json: TextHeight is stored under the JSON name "H", and the
        /// other properties use their own names, including the remembered Dir.
        /// </summary>
        internal sealed class ImportOptions               // options
        {
            [JsonPropertyName("H")]
            public double TextHeight { get; set; } = 0.5;   // 文字高度
            public bool Names { get; set; } = true;
            public bool Elev { get; set; } = true;
            public bool ThreeD { get; set; }       // true=按高程生成三维点
            public string Dir { get; set; }        // 上次数据文件所在目录(记忆用)
        }

        /// <summary>
        /// Any failure, such as a missing file or malformed JSON, gives default options, and a JSON
        /// literal null also falls back to defaults through the ?? operator.
        /// </summary>
        private static ImportOptions LoadOptions()
        {
            try
            {
                return JsonSerializer.Deserialize<ImportOptions>(File.ReadAllText(OptsFile)) ?? new ImportOptions();
            }
            catch { return new ImportOptions(); }
        }

        /// <summary>
        /// The folder is created before writing, and every error is swallowed, so failing to
        /// persist options never interrupts an import.
        /// </summary>
        private static void SaveOptions(ImportOptions options)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(OptsFile));
                File.WriteAllText(OptsFile, JsonSerializer.Serialize(options));
            }
            catch { }
        }

        // ---------------- 入口:导入点号成果 ----------------
        internal static (int count, string message) ImportPointsFromFile()
        {
            // Returns the number of points drawn and a message; a null message with count 0 means
            // the user cancelled and nothing needs reporting.
            Document doc = CadExporter.Doc;
            if (doc == null) return (0, StringTable.LookupString76());

            ImportOptions options = LoadOptions();
            using OpenFileDialog dialog = new OpenFileDialog();
            dialog.Title = StringTable.GetString428();
            dialog.Filter = StringTable.GetString429();
            dialog.CheckFileExists = true;
            try
            {
                // Starts in the remembered folder if it still exists, otherwise in the drawing's
                // folder when its name is an existing file path; any exception leaves the dialog's
                // default folder.
                if (!string.IsNullOrEmpty(options.Dir) && Directory.Exists(options.Dir))
                    dialog.InitialDirectory = options.Dir;
                else
                {
                    string docName = doc.Name;
                    if (File.Exists(docName)) dialog.InitialDirectory = Path.GetDirectoryName(docName);
                }
            }
            catch { }

            // The palette owner, when present, parents the dialog, and both the chosen branch and
            // the dialog result are logged.
            var owner = PalettePanel.Owner;
            LicenseManager.SendLog(StringTable.GetString430(), owner != null ? StringTable.GetString432() : StringTable.GetString431());    // trace
            DialogResult result = owner != null ? dialog.ShowDialog(owner) : dialog.ShowDialog();
            LicenseManager.SendLog(StringTable.GetString433(), result.ToString());
            if (result != DialogResult.OK) return (0, null);

            string fileName = dialog.FileName;
            // Dir is updated before parsing so that the cancel and parse-error paths below still
            // save it, but it is lost when reading or parsing throws.
            options.Dir = Path.GetDirectoryName(fileName);

            ParseResult parsed;
            // Reading, decoding or parsing failures become a count of 0 with the exception message
            // wrapped in table strings, and no message box is shown.
            try { parsed = TableParser.ParseTable(TableParser.DecodeBytes(File.ReadAllBytes(fileName))); }
            catch (Exception ex) { return (0, StringTable.GetString434() + ex.Message + StringTable.GetString396()); }

            // A parser-reported error is shown in an information box and also returned as the
            // message.
            if (parsed.ErrorMessage != null)
            {
                SaveOptions(options);
                MessageBox.Show(parsed.ErrorMessage, StringTable.GetString435(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return (0, parsed.ErrorMessage);
            }

            // 预览 / 顺序调整对话框
            using (ExportOptionsDialog optionsDialog = new ExportOptionsDialog(Path.GetFileName(fileName), parsed, options))
            {
                // The dialog receives the same options object, and those options are saved whether
                // the dialog is confirmed or cancelled.
                DialogResult dialogResult = Application.ShowModalDialog(optionsDialog);
                if (dialogResult != DialogResult.OK)
                {
                    SaveOptions(options);
                    return (0, null);
                }
            }
            SaveOptions(options);
            DrawPoints(parsed.Records, options);

            // The skipped-row part of the message is added only when SkippedRows is above 0.
            string message = parsed.Records.Count + StringTable.GetString436() + Path.GetFileName(fileName) + StringTable.GetString437()
                      + (parsed.SkippedRows > 0 ? StringTable.GetString438() + parsed.SkippedRows + StringTable.GetString439() : StringTable.LookupString54());
            return (parsed.Records.Count, message);
        }

        // 确保图层存在
        private static ObjectId EnsureLayer(Transaction txn, Database db, string name, short colorIndex, int lineWeight, string description)
        {
            LayerTable layers = (LayerTable)txn.GetObject(db.LayerTableId, OpenMode.ForRead);
            if (layers.Has(name)) return layers[name];
            layers.UpgradeOpen();
            LayerTableRecord layer = new LayerTableRecord
            {
                Name = name,
                Color = Color.FromColorIndex(ColorMethod.ByAci, colorIndex),
                LineWeight = (LineWeight)lineWeight,
            };
            // Setting the description may throw, and that failure is ignored so the layer is still
            // created.
            try { layer.Description = description; } catch { }
            ObjectId layerId = layers.Add(layer);
            txn.AddNewlyCreatedDBObject(layer, true);
            return layerId;
        }

        /// <summary>
        /// Locks the document and adds all entities in a single transaction. A text height of 0 or
        /// less falls back to 0.5.
        /// </summary>
        private static void DrawPoints(List<ParsedRecord> points, ImportOptions options)
        {
            Document doc = CadExporter.Doc;
            Database db = doc.Database;
            double textHeight = options.TextHeight > 0 ? options.TextHeight : 0.5;

            using (doc.LockDocument())
            using (var txn = db.TransactionManager.StartTransaction())
            {
                // The point layer is always ensured, while the name and elevation layers are
                // created only when those labels are enabled; the same strings are reused below as
                // entity layers.
                EnsureLayer(txn, db, StringTable.GetString440(), 7, 0, StringTable.GetString441());
                if (options.Names) EnsureLayer(txn, db, StringTable.GetString442(), 7, 0, StringTable.GetString443());
                if (options.Elev) EnsureLayer(txn, db, StringTable.GetString444(), 8, 0, StringTable.GetString445());

                BlockTableRecord modelSpace = (BlockTableRecord)txn.GetObject(SymbolUtilityServices.GetBlockModelSpaceId(db), OpenMode.ForWrite);

                foreach (ParsedRecord record in points)
                {
                    // Z comes from the third value only when ThreeD is set and the value is
                    // present; otherwise 0. The labels share this z so they stay level with their
                    // point.
                    double z = options.ThreeD && record.ThirdValue is double height ? height : 0.0;
                    Point3d position = new Point3d(record.FirstValue, record.SecondValue, z);

                    DBPoint point = new DBPoint(position) { Layer = StringTable.GetString440() };
                    modelSpace.AppendEntity(point);
                    txn.AddNewlyCreatedDBObject(point, true);

                    if (options.Names)
                    {
                        // Offsets scale with textHeight. With textHeight 0.5 the name anchors at
                        // (x+0.3, y+0.25) bottom-left, above right of the point.
                        MText nameText = new MText
                        {
                            Contents = EscapeMText(record.Label + (string.IsNullOrEmpty(record.Tag) ? StringTable.LookupString54() : StringTable.LookupString263() + record.Tag)),
                            TextHeight = textHeight,
                            Location = new Point3d(record.FirstValue + 0.6 * textHeight, record.SecondValue + 0.5 * textHeight, z),
                            Attachment = AttachmentPoint.BottomLeft,
                            Layer = StringTable.GetString442(),
                        };
                        modelSpace.AppendEntity(nameText);
                        txn.AddNewlyCreatedDBObject(nameText, true);
                    }
                    // The elevation label is drawn only when a third value exists. With textHeight
                    // 0.5 it is 0.4 high and its top-left sits at (x+0.3, y-0.2), below the name.
                    // The prefix is added only for values of 0 or more, and Invariant keeps the
                    // decimal separator fixed.
                    if (options.Elev && record.ThirdValue is double elevation)
                    {
                        MText elevationText = new MText
                        {
                            Contents = (elevation >= 0 ? StringTable.GetString446() : StringTable.LookupString54()) + elevation.ToString(StringTable.GetString447(), Invariant),
                            TextHeight = textHeight * 0.8,
                            Location = new Point3d(record.FirstValue + 0.6 * textHeight, record.SecondValue - 0.4 * textHeight, z),
                            Attachment = AttachmentPoint.TopLeft,
                            Layer = StringTable.GetString444(),
                        };
                        modelSpace.AppendEntity(elevationText);
                        txn.AddNewlyCreatedDBObject(elevationText, true);
                    }
                }

                // Committing here means the point style, zoom and regen below act on entities that
                // already exist in the database.
                txn.Commit();
            }

            // 点样式:未设置时改为圆点样式,并按字高设置点大小
            try
            {
                // Only a value of 0 or 1 is replaced, so any other style already chosen is kept.
                // Size is 0.6×textHeight rounded to 3 places, so textHeight 0.5 gives 0.3.
                int pdmode = Convert.ToInt32(Application.GetSystemVariable(StringTable.GetString448()));
                if (pdmode == 0 || pdmode == 1)
                {
                    Application.SetSystemVariable(StringTable.GetString448(), 34);
                    Application.SetSystemVariable(StringTable.GetString449(), Math.Round(textHeight * 0.6, 3));
                }
            }
            catch { }

            // 缩放到点范围并外扩边距,然后重生成
            try
            {
                // An empty record list makes Min throw, which the catch absorbs, so nothing is
                // zoomed. Padding is the larger of 8% of the wider span and 5×textHeight. A 200×100
                // spread with textHeight 0.5 gets max(16, 2.5) = 16. A single point gets 2.5.
                double minX = points.Min(p => p.FirstValue), maxX = points.Max(p => p.FirstValue);
                double minY = points.Min(p => p.SecondValue), maxY = points.Max(p => p.SecondValue);
                double pad = Math.Max(Math.Max(maxX - minX, maxY - minY) * 0.08, 5 * textHeight);
                // The zoom box uses z 0 whatever the point elevations are, and a regen failure is
                // ignored on its own so the zoom still stands.
                CadExporter.ZoomToExtents(doc, new Extents3d(new Point3d(minX - pad, minY - pad, 0), new Point3d(maxX + pad, maxY + pad, 0)));
                try { doc.Editor.Regen(); } catch { }
            }
            catch { }

            // 跟踪当前文档的命令结束事件
            AttachDocument(doc);
        }

        // 文本转义
        private static string EscapeMText(string text)
        {
            // A null input is replaced first, then three replacements run in sequence, so each one
            // works on the previous one's output and their order matters.
            return (text ?? StringTable.LookupString54())
                .Replace(StringTable.LookupString29(), StringTable.GetString450())
                .Replace(StringTable.GetString451(), StringTable.GetString452())
                .Replace(StringTable.GetString453(), StringTable.GetString454());
        }

        /// <summary>
        /// Only one document is hooked at a time; it is null when nothing is tracked.
        /// </summary>
        private static Document trackedDocument;

        /// <summary>
        /// Detaching first keeps the handler from staying on a previous document or being
        /// subscribed twice to the same one.
        /// </summary>
        private static void AttachDocument(Document document)
        {
            DetachDocument();                 // 换文档时先收掉旧钩子
            trackedDocument = document;
            try { document.CommandEnded += OnTrackedCommandEnded; } catch { }
        }

        /// <summary>
        /// Does nothing for null, while a capture is running, or when the document is already
        /// tracked, which prevents a duplicate subscription.
        /// </summary>
        internal static void TrackDocument(Document document)
        {
            if (document == null || capturing || trackedDocument == document) return;
            AttachDocument(document);
        }

        private static void DetachDocument()
        {
            try { if (trackedDocument != null) trackedDocument.CommandEnded -= OnTrackedCommandEnded; } catch { }
            trackedDocument = null;
        }

        /// <summary>
        /// Runs after every command in the tracked document, but the check is deferred through
        /// Entry.Later. Once closed polylines exist, the hook is removed so the notice is written
        /// and posted only once. The null check covers a detach that happens before the deferred
        /// call runs.
        /// </summary>
        private static void OnTrackedCommandEnded(object sender, CommandEventArgs args)
        {
            if (capturing) return;
            Entry.Later(() =>
            {
                if (trackedDocument == null || !CadExporter.HasClosedPolylines()) return;
                DetachDocument();
                CadExporter.WriteToEditor(StringTable.GetString729());
                PalettePanel.PostMessage(new Notice<string>(StringTable.GetString462()));
            });
        }

        /// <summary>
        /// Held as object and restored only if it is a non-null, non-erased ObjectId.
        /// </summary>
        private static object previousLayer;                       // 采集前的当前图层
        private static object previousSystemVariable;             // 采集前的系统变量原值

        /// <summary>
        /// True from StartCapture until FinishCapture begins; it blocks document tracking and the
        /// tracked-command handler.
        /// </summary>
        private static bool capturing;
        private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;   // 高程格式化用
        private static Document captureDocument;

        /// <summary>
        /// Holds the last Polyline appended during the capture, or Null if none was appended.
        /// </summary>
        private static ObjectId capturedPolylineId = ObjectId.Null;

        /// <summary>
        /// A capture still running is finished silently first. Document tracking is dropped, and a
        /// layer with colour index 30 and lineweight 70 is ensured and made current after the old
        /// current layer is saved.
        /// </summary>
        internal static void StartCapture()
        {
            Document doc = CadExporter.Doc;
            if (doc == null) return;
            Database db = doc.Database;

            if (capturing)
            {
                FinishCapture(false);       // 上一次采集未结束时先收尾(不提示)
            }
            DetachDocument();               // 断开文档跟踪
            using (doc.LockDocument())
            using (var txn = db.TransactionManager.StartTransaction())
            {
                var layerId = EnsureLayer(txn, db, StringTable.LookupString55(), 30, 70, StringTable.LookupString162());
                previousLayer = db.Clayer;
                db.Clayer = layerId;

                txn.Commit();
            }
            try
            {
                previousSystemVariable = Application.GetSystemVariable(StringTable.GetString455());
                int value = Convert.ToInt32(previousSystemVariable);
                // Clears bit 16384 and sets bits 8 and 1: a value of 16384 becomes 9, and a value
                // of 2 becomes 11. The original is kept for FinishCapture; if reading or writing
                // fails it is set to null and left unrestored.
                Application.SetSystemVariable(StringTable.GetString455(), (value & ~16384) | 8 | 1);
            }
            catch { previousSystemVariable = null; }
            capturing = true;
            // The id is reset so a polyline from an earlier capture cannot be picked up, and the
            // hooks are attached before the command is sent so its appended objects are seen.
            captureDocument = doc; capturedPolylineId = ObjectId.Null;
            db.ObjectAppended += OnObjectAppended;
            doc.CommandEnded += OnCaptureCommandEnded;
            doc.CommandCancelled += OnCaptureCommandEnded;

            CadExporter.WriteToEditor(StringTable.GetString456());
            Entry.SendCommand(StringTable.GetString457());
        }

        private static void OnObjectAppended(object sender, ObjectEventArgs args)
        {
            // Each appended Polyline overwrites the id, so the last one wins; other object types
            // are ignored.
            try { if (args.DBObject is Polyline) capturedPolylineId = args.DBObject.ObjectId; } catch { }
        }

        private static void OnCaptureCommandEnded(object sender, CommandEventArgs args)
        {
            // Both ended and cancelled commands come here, but only one global command name
            // continues; if reading the name throws, the capture still finishes. Finishing is
            // deferred until after the command completes.
            try { if (!string.Equals(args.GlobalCommandName, StringTable.GetString458(), StringComparison.OrdinalIgnoreCase)) return; } catch { }
            Entry.Later(() => FinishCapture(true));
        }

        /// <summary>
        /// Clears the flag and unhooks the events before anything else, so a failure later in this
        /// method cannot leave the capture running. With report false no messages are written.
        /// </summary>
        private static void FinishCapture(bool report)
        {
            Document doc = captureDocument;
            capturing = false;
            try { doc.Database.ObjectAppended -= OnObjectAppended; } catch { }
            try { doc.CommandEnded -= OnCaptureCommandEnded; doc.CommandCancelled -= OnCaptureCommandEnded; } catch { }

            try { if (previousSystemVariable != null) Application.SetSystemVariable(StringTable.GetString455(), previousSystemVariable); } catch { }

            bool closed = false;
            try
            {
                using (doc.LockDocument())
                using (var txn = doc.Database.TransactionManager.StartTransaction())
                {
                    if (previousLayer is ObjectId old && !old.IsNull && !old.IsErased)
                        doc.Database.Clayer = old;

                    if (!capturedPolylineId.IsNull && !capturedPolylineId.IsErased)
                    {
                        Polyline pl = (Polyline)txn.GetObject(capturedPolylineId, OpenMode.ForWrite);
                        // An open polyline of 4 or more vertices whose last vertex is within 0.001
                        // of the first loses that duplicate vertex and is closed: 5 vertices
                        // ending at the start become a closed 4-vertex outline.
                        if (!pl.Closed && pl.NumberOfVertices >= 4 &&
                            pl.GetPoint2dAt(0).GetDistanceTo(pl.GetPoint2dAt(pl.NumberOfVertices - 1)) <= 0.001)
                        {
                            pl.RemoveVertexAt(pl.NumberOfVertices - 1);
                            pl.Closed = true;
                        }
                        // If the polyline is still open after that check but has at least 3
                        // vertices, the user is asked before it is closed.
                        if (!pl.Closed && pl.NumberOfVertices >= 3 &&
                            MessageBox.Show(StringTable.GetString459(), StringTable.GetString460(),
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            pl.Closed = true;           // 端点未重合: 询问后闭合
                        // The elevation is always reset to 0, and closed records the final state
                        // after both closing steps.
                        if (pl.Elevation != 0) pl.Elevation = 0;
                        closed = pl.Closed;
                    }

                    txn.Commit();
                }
            }
            catch (Exception ex) { CadExporter.WriteToEditor(StringTable.LookupString268() + ex.Message); }
            // Cleared in every case so a later capture starts without a stale id.
            capturedPolylineId = ObjectId.Null;
            if (!report) return;
            // Only a closed polyline triggers the palette notice; otherwise just a command-line
            // message is written.
            if (closed)
            {
                CadExporter.WriteToEditor(StringTable.GetString461());
                PalettePanel.PostMessage(new Notice<string>(StringTable.GetString462()));
            }
            else
            {
                CadExporter.WriteToEditor(StringTable.GetString463());
            }
        }
    }
}
