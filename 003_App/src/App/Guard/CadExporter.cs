/*
 * Moves geometry between the active AutoCAD drawing and outside formats, and sets up the layers
 * that drawing needs. ExportSelection turns preselected or model-space contour geometry into a
 * line-based text script, and ExportDxfBytes writes the whole database out as DXF bytes.
 * ImportDxfText brings DXF text back in, tags the new entities with XData, highlights them and
 * records them in the static pending lists. The import stays pending until PromptRevertOption,
 * RestoreColors or RevertPending accepts or discards it, and a new import first reverts any
 * pending one. ApplyLayerGroup creates a scenario's layers from the spec tables. All state is
 * static and shared by every open drawing, so list entries are filtered by the database their
 * ObjectId belongs to.
 */
using Localization;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

namespace App.Guard
{
    /// <summary>
    /// All members are static, so the pending-import lists and flags below are shared by every open
    /// drawing for the whole session.
    /// </summary>
    internal static class CadExporter
    {
        // ==========================================================
        // СЛОВАРИ
        // ==========================================================

        private const short HighlightColorIndex = 2;

        /// <summary>
        /// Holds the source name of the most recent import, or a fallback string when it had none;
        /// RestoreColors and RevertPending copy it into their result messages.
        /// </summary>
        private static string lastImportKind;
        /// <summary>
        /// Set after the first zoom of a keepColors import, and once it is true later keepColors
        /// imports no longer zoom. Nothing in the class clears it, while imports without keepColors
        /// zoom every time.
        /// </summary>
        private static bool zoomedOnce;

        /// <summary>
        /// Invariant culture writes every number into scripts with a dot as the decimal separator,
        /// whatever the user's regional settings.
        /// </summary>
        private static readonly CultureInfo Culture = CultureInfo.InvariantCulture;

        /// <summary>Базовый набор слоёв (7 слоёв)</summary>
        private static readonly (string Name, short Color, int Weight, string Desc)[] BaseLayerSpecs =
        {
            (StringTable.LookupString136(), (short)7, 25, StringTable.LookupString137()),
            (StringTable.LookupString138(), (short)42, 35, StringTable.LookupString139()),
            (StringTable.LookupString140(), (short)61, 35, StringTable.LookupString141()),
            (StringTable.LookupString142(), (short)4, 50, StringTable.LookupString143()),
            (StringTable.LookupString144(), (short)6, 25, StringTable.LookupString145()),
            (StringTable.LookupString146(), (short)4, 25, StringTable.LookupString147()),
            (StringTable.LookupString148(), (short)7, 18, StringTable.LookupString149()),
        };

        /// <summary>Сокращённый набор слоёв (3 слоя)</summary>
        private static readonly (string Name, short Color, int Weight, string Desc)[] ShortLayerSpecs =
        {
            (StringTable.LookupString136(), (short)7, 25, StringTable.LookupString137()),
            (StringTable.LookupString142(), (short)4, 50, StringTable.LookupString150()),
            (StringTable.LookupString148(), (short)7, 18, StringTable.LookupString149()),
        };

        /// <summary>
        /// Static field initializers run in textual order, and LayerGroups below passes these four
        /// specs, BaseLayerSpecs and ShortLayerSpecs to MergeSpecs while it is being initialized.
        /// They must therefore stay declared above it; moved below, they would still hold their
        /// default values (null arrays, null-named tuples) at that moment.
        /// </summary>
        private static readonly (string Name, short Color, int Weight, string Desc) PrimaryContourSpec =
            (StringTable.LookupString55(), (short)30, 70, StringTable.LookupString151());
        /// <summary>
        /// The names of PrimaryContourSpec and SecondaryContourSpec are the names IsPrimaryContour
        /// (one of its two) and IsSecondaryContour test for.
        /// </summary>
        private static readonly (string Name, short Color, int Weight, string Desc) SecondaryContourSpec =
            (StringTable.LookupString53(), (short)6, 50, StringTable.LookupString152());
        /// <summary>
        /// KeepLayerSpec and OverlayLayerSpec carry the same names as the two extra layers that
        /// ExportSelection accepts, besides the contour layers, when it scans model space.
        /// </summary>
        private static readonly (string Name, short Color, int Weight, string Desc) KeepLayerSpec =
            (StringTable.LookupString43(), (short)7, 35, StringTable.LookupString153());
        private static readonly (string Name, short Color, int Weight, string Desc) OverlayLayerSpec =
            (StringTable.LookupString44(), (short)181, 35, StringTable.LookupString154());

        /// <summary>Словарь сценариев: метка промпта → (подпись, слои)</summary>
        internal static readonly (string Prompt, string Label, (string Name, short Color, int Weight, string Desc)[] Layers)[] LayerGroups =
        {
            (StringTable.LookupString71(), StringTable.LookupString155(), MergeSpecs(
                new[] { PrimaryContourSpec, OverlayLayerSpec },
                new[] { Spec(StringTable.LookupString136(), 7, 25, StringTable.LookupString156()), Spec(StringTable.LookupString138(), 42, 35, StringTable.LookupString139()), Spec(StringTable.LookupString140(), 61, 35, StringTable.LookupString141()), Spec(StringTable.LookupString148(), 7, 18, StringTable.LookupString149()), Spec(StringTable.LookupString157(), 94, 25, StringTable.LookupString158()), Spec(StringTable.LookupString159(), 8, 18, StringTable.LookupString160()) })),
            (StringTable.LookupString72(), StringTable.LookupString161(), MergeSpecs(
                new[] { Spec(StringTable.LookupString55(), 30, 70, StringTable.LookupString162()), OverlayLayerSpec },
                BaseLayerSpecs)),
            (StringTable.LookupString163(), StringTable.LookupString164(), MergeSpecs(
                new[] { Spec(StringTable.LookupString55(), 30, 70, StringTable.LookupString162()) },
                new[] { Spec(StringTable.LookupString165(), 94, 35, StringTable.LookupString166()), Spec(StringTable.LookupString167(), 14, 50, StringTable.LookupString168()) },
                BaseLayerSpecs)),
            (StringTable.LookupString73(), StringTable.LookupString169(), MergeSpecs(
                new[] { Spec(StringTable.LookupString55(), 30, 70, StringTable.LookupString170()), Spec(StringTable.LookupString53(), 6, 50, StringTable.LookupString171()) },
                new[] { Spec(StringTable.LookupString172(), 1, 50, StringTable.LookupString173()) },
                ShortLayerSpecs)),
            (StringTable.LookupString174(), StringTable.LookupString175(), MergeSpecs(
                new[] { Spec(StringTable.LookupString53(), 6, 50, StringTable.LookupString176()) },
                ShortLayerSpecs)),
            (StringTable.LookupString74(), StringTable.LookupString177(), MergeSpecs(
                new[] { Spec(StringTable.LookupString55(), 30, 70, StringTable.LookupString178()), Spec(StringTable.LookupString43(), 7, 35, StringTable.LookupString179()) },
                new[] { Spec(StringTable.LookupString180(), 1, 50, StringTable.LookupString181()), Spec(StringTable.LookupString182(), 4, 50, StringTable.LookupString183()) },
                ShortLayerSpecs)),
            (StringTable.LookupString75(), StringTable.LookupString184(), MergeSpecs(
                new[] { Spec(StringTable.LookupString55(), 30, 70, StringTable.LookupString170()), SecondaryContourSpec, KeepLayerSpec },
                new[] { Spec(StringTable.LookupString172(), 1, 50, StringTable.LookupString185()), Spec(StringTable.LookupString180(), 1, 50, StringTable.LookupString186()), Spec(StringTable.LookupString182(), 4, 50, StringTable.LookupString187()) },
                ShortLayerSpecs)),
            (StringTable.LookupString188(), StringTable.LookupString189(), MergeSpecs(
                new[] { Spec(StringTable.LookupString55(), 30, 70, StringTable.LookupString178()) },
                ShortLayerSpecs))
        };

        /// <summary>Полный набор слоёв</summary>
        internal static readonly (string Name, short Color, int Weight, string Desc)[] FullLayerSpecs =
        {
            (StringTable.LookupString138(), (short)42, 35, StringTable.LookupString190()),
            (StringTable.LookupString140(), (short)61, 35, StringTable.LookupString191()),
            (StringTable.LookupString192(), (short)1, 35, StringTable.LookupString193()),
            (StringTable.LookupString194(), (short)150, 35, StringTable.LookupString195()),
            (StringTable.LookupString196(), (short)140, 35, StringTable.LookupString197()),
            (StringTable.LookupString198(), (short)160, 35, StringTable.LookupString199()),
            (StringTable.LookupString200(), (short)130, 35, StringTable.LookupString201()),
            (StringTable.LookupString202(), (short)200, 35, StringTable.LookupString203()),
            (StringTable.LookupString204(), (short)40, 35, StringTable.LookupString205()),
            (StringTable.LookupString206(), (short)7, 18, StringTable.LookupString207()),
            (StringTable.LookupString208(), (short)7, 18, StringTable.LookupString209()),
            (StringTable.LookupString136(), (short)7, 25, StringTable.LookupString210()),
            (StringTable.LookupString55(), (short)30, 70, StringTable.LookupString211()),
            (StringTable.LookupString53(), (short)6, 50, StringTable.LookupString212()),
            (StringTable.LookupString44(), (short)181, 35, StringTable.LookupString213()),
            (StringTable.LookupString43(), (short)7, 35, StringTable.LookupString214()),
            (StringTable.LookupString215(), (short)233, 35, StringTable.LookupString216()),
            (StringTable.LookupString217(), (short)34, 35, StringTable.LookupString218()),
            (StringTable.LookupString172(), (short)1, 50, StringTable.LookupString219()),
            (StringTable.LookupString180(), (short)1, 50, StringTable.LookupString220()),
            (StringTable.LookupString182(), (short)4, 50, StringTable.LookupString221()),
            (StringTable.LookupString222(), (short)4, 50, StringTable.LookupString223()),
            (StringTable.LookupString224(), (short)34, 50, StringTable.LookupString225()),
            (StringTable.LookupString142(), (short)4, 50, StringTable.LookupString226()),
            (StringTable.LookupString146(), (short)4, 25, StringTable.LookupString227()),
            (StringTable.LookupString144(), (short)6, 25, StringTable.LookupString228()),
            (StringTable.LookupString229(), (short)7, 18, StringTable.LookupString230()),
        };

        /// <summary>Дополнительный набор слоёв</summary>
        internal static readonly (string Name, short Color, int Weight, string Desc)[] ExtraLayerSpecs =
        {
            (StringTable.LookupString157(), (short)94, 25, StringTable.LookupString231()),
            (StringTable.LookupString232(), (short)50, 25, StringTable.LookupString233()),
            (StringTable.LookupString234(), (short)94, 18, StringTable.LookupString235()),
            (StringTable.LookupString236(), (short)8, 25, StringTable.LookupString237()),
            (StringTable.LookupString238(), (short)7, 25, StringTable.LookupString239()),
            (StringTable.LookupString165(), (short)94, 35, StringTable.LookupString240()),
            (StringTable.LookupString167(), (short)14, 50, StringTable.LookupString241()),
            (StringTable.LookupString148(), (short)7, 18, StringTable.LookupString149()),
        };

        /// <summary>
        /// Entities created by the pending import, each with the colour it had before highlighting.
        /// RestoreColors puts these colours back, RevertPending erases the entities, and HasPending
        /// is true while any entry belongs to the active drawing.
        /// </summary>
        private static readonly List<(ObjectId Id, Color Original)> pendingColors =
            new List<(ObjectId, Color)>();
        /// <summary>
        /// Every entity tagged by an import, with its kind. ImportDxfText looks here only for
        /// entities whose XData cannot be read, and only erased or invalid ids are pruned from it.
        /// </summary>
        private static readonly List<(ObjectId Id, string Kind)> importedKinds =
            new List<(ObjectId, string)>();
        /// <summary>
        /// Older imported entities that a newer import hid instead of erasing.
        /// FinalizeHiddenEntities erases them when the new import is accepted and shows them again
        /// when it is reverted.
        /// </summary>
        private static readonly List<ObjectId> hiddenIds =
            new List<ObjectId>();

        // ==========================================================
        // УТИЛИТЫ
        // ==========================================================

        internal static Document Doc => Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;

        /// <summary>
        /// Puts the same table string before and after the text and writes it to the active editor.
        /// It does nothing without a document and swallows any exception.
        /// </summary>
        internal static void WriteToEditor(string text)
        {
            try { Doc?.Editor.WriteMessage(StringTable.LookupString41() + text + StringTable.LookupString41()); }
            catch { }
        }

        // ==========================================================
        // ИЗВЛЕЧЕНИЕ ГЕОМЕТРИИ
        // ==========================================================

        internal static byte[] ExportSelection(out string message)
        {
            // A null result with a null message means there is no active document; every other
            // null return sets message to explain why.
            message = null;
            Document doc = Doc;
            if (doc is null) return null;

            Editor editor = doc.Editor;
            Database db = doc.Database;
            List<ObjectId> ids = new List<ObjectId>();

            // Uses the pickfirst set when the user selected objects before the call; model space
            // is scanned below only when that set is empty.
            PromptSelectionResult selection = editor.SelectImplied();
            if (selection.Status == PromptStatus.OK && selection.Value != null)
                ids.AddRange(selection.Value.GetObjectIds());

            // The script starts with a header string and gets a footer after the transaction; each
            // entity adds lines through AppendPolyline or AppendText.
            StringBuilder script = new StringBuilder();
            script.Append(StringTable.LookupString42());
            int curves = 0, closedContours = 0, texts = 0;

            using (doc.LockDocument())
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    // Automatic pick takes only Polyline and Polyline2d entities on the primary or
                    // secondary contour layers or on the two named service layers. Lines, arcs and
                    // texts are exported only when they come from the user's own selection.
                    if (ids.Count == 0)
                    {
                        foreach (ObjectId id in (BlockTableRecord)tr.GetObject(
                            SymbolUtilityServices.GetBlockModelSpaceId(db), OpenMode.ForRead))
                        {
                            Entity ent = tr.GetObject(id, OpenMode.ForRead) as Entity;
                            if (ent == null) continue;

                            // Ограничиваем обработку только контурными и служебными слоями
                            if (!IsPrimaryContour(ent.Layer) && !IsSecondaryContour(ent.Layer) && !LayerEquals(ent.Layer, StringTable.LookupString43()) && !LayerEquals(ent.Layer, StringTable.LookupString44()))
                                continue;

                            if (ent is Polyline || ent is Polyline2d)
                                ids.Add(id);
                        }
                    }

                    // At least one closed polyline on a contour layer is required before anything
                    // is written. Closed shapes on other layers do not satisfy this check.
                    bool hasClosed = false;
                    foreach (ObjectId id in ids)
                    {
                        Entity ent = tr.GetObject(id, OpenMode.ForRead) as Entity;
                        if (ent == null) continue;
                        if (!IsPrimaryContour(ent.Layer) && !IsSecondaryContour(ent.Layer)) continue;
                        if (IsClosedContour(ent)) { hasClosed = true; break; }
                    }
                    // Commits the read-only transaction and leaves with a message, so no script is
                    // produced without a closed contour.
                    if (!hasClosed) { tr.Commit(); message = StringTable.LookupString45(); return null; }

                    // The second pass emits every collected entity whatever its layer; entity
                    // types other than those handled below are skipped and not counted.
                    foreach (ObjectId id in ids)
                    {
                        Entity ent = tr.GetObject(id, OpenMode.ForRead) as Entity;
                        if (ent == null) continue;

                        string layer = ent.Layer;

                        if (ent is Polyline pline)
                        {
                            var pts = new List<Point2d>();
                            var bulges = new List<double>();
                            // Copies vertices and bulges in step, so bulges[i] stays paired with
                            // vertex i for AppendPolyline.
                            for (int index = 0; index < pline.NumberOfVertices; index++)
                            {
                                pts.Add(pline.GetPoint2dAt(index));
                                bulges.Add(pline.GetBulgeAt(index));
                            }
                            bool closed = pline.Closed;
                            // Совпадение первой и последней вершины считается замыканием контура
                            if (!closed && pts.Count >= 4 && pts[0].GetDistanceTo(pts[pts.Count - 1]) <= 0.001)
                            {
                                // Needs at least four vertices, a triangle plus its repeated
                                // start, with the last vertex within 0.001 of the first. The
                                // duplicate vertex and its bulge are dropped so the closing
                                // segment is not emitted twice. Example: five vertices with the
                                // fifth on the first become four vertices written with closed = 1.
                                closed = true;
                                pts.RemoveAt(pts.Count - 1);
                                bulges.RemoveAt(bulges.Count - 1);
                            }
                            AppendPolyline(script, layer, pts, closed, bulges);
                            curves++;
                            // Only closed shapes on contour layers count toward closedContours;
                            // closed polylines on other layers are still written but not counted.
                            if ((IsPrimaryContour(layer) || IsSecondaryContour(layer)) && closed) closedContours++;
                        }
                        else if (ent is Polyline2d poly2d)
                        {
                            var pts = new List<Point2d>();
                            var bulges = new List<double>();
                            foreach (ObjectId vertexId in poly2d)
                            {
                                // Each vertex of a Polyline2d is opened as its own object through
                                // the same transaction, and only its X, Y and bulge are kept.
                                Vertex2d vertex = (Vertex2d)tr.GetObject(vertexId, OpenMode.ForRead);
                                pts.Add(new Point2d(vertex.Position.X, vertex.Position.Y));
                                bulges.Add(vertex.Bulge);
                            }
                            // Unlike the lightweight polyline branch, only the Closed flag decides
                            // closure here, as in IsClosedContour.
                            AppendPolyline(script, layer, pts, poly2d.Closed, bulges);
                            curves++;
                            if ((IsPrimaryContour(layer) || IsSecondaryContour(layer)) && poly2d.Closed) closedContours++;
                        }
                        else if (ent is Line line)
                        {
                            // A line becomes a two-point open polyline with no bulges.
                            AppendPolyline(script, layer, new List<Point2d>
                            {
                                new Point2d(line.StartPoint.X, line.StartPoint.Y),
                                new Point2d(line.EndPoint.X, line.EndPoint.Y)
                            }, false);
                            curves++;
                        }
                        else if (ent is Autodesk.AutoCAD.DatabaseServices.Arc arc)
                        {
                            // An arc becomes a two-point open polyline whose first vertex carries
                            // the bulge tan(sweep/4). Angles run counterclockwise from start to
                            // end, so a negative difference wraps by 2π: start 3π/2 and end π/2
                            // give −π, then π, and a bulge of tan(π/4) = 1, a half circle. Start 0
                            // and end π/2 give tan(π/8) ≈ 0.414. The trailing 0 is below the 1e-12
                            // threshold, so no bulge line follows the end vertex.
                            double sweep = arc.EndAngle - arc.StartAngle;
                            if (sweep < 0) sweep += Math.PI * 2;
                            AppendPolyline(script, layer, new List<Point2d>
                            {
                                new Point2d(arc.StartPoint.X, arc.StartPoint.Y),
                                new Point2d(arc.EndPoint.X, arc.EndPoint.Y)
                            }, false, new List<double> { Math.Tan(sweep / 4.0), 0 });
                            curves++;
                        }
                        else if (ent is DBText dbText)
                        {
                            // Single-line text is anchored at Position. MText below uses Location,
                            // TextHeight and Text, the plain string without format codes.
                            AppendText(script, layer, dbText.Position.X, dbText.Position.Y, dbText.Height, dbText.TextString);
                            texts++;
                        }
                        else if (ent is MText mText)
                        {
                            AppendText(script, layer, mText.Location.X, mText.Location.Y, mText.TextHeight, mText.Text);
                            texts++;
                        }
                    }

                    tr.Commit();
                }
            }

            // The footer is appended before the count check, so it is dropped together with the
            // script when nothing was written.
            script.Append(StringTable.LookupString46());
            if (curves == 0) { message = StringTable.LookupString47(); return null; }

            message = closedContours > 0
                ? StringTable.LookupString48() + curves + StringTable.LookupString50() + closedContours + StringTable.LookupString51() + texts + StringTable.LookupString52()
                : StringTable.LookupString48() + curves + StringTable.LookupString49();
            // Encoding.UTF8.GetBytes returns the encoded text without a byte-order mark.
            return Encoding.UTF8.GetBytes(script.ToString());
        }

        // ==========================================================
        // ПОДБОР СЛОЕВ
        // ==========================================================

        private static bool IsSecondaryContour(string layer) => LayerEquals(layer, StringTable.LookupString53());

        /// <summary>Сравнение слоёв без учёта регистра и с обрезкой пробелов</summary>
        private static bool LayerEquals(string layer, string name)
            => string.Equals((layer ?? StringTable.LookupString54()).Trim(), name, StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Upper-cases the name without trimming and compares it exactly with two names; a null
        /// layer is replaced by a table string first.
        /// </summary>
        private static bool IsPrimaryContour(string layer)
        {
            string upper = (layer ?? StringTable.LookupString54()).ToUpperInvariant();
            return upper == StringTable.LookupString55() || upper == StringTable.LookupString56();
        }

        /// <summary>
        /// Проверка: полилиния имеет замкнутый контур.
        /// closed == true ИЛИ первая вершина совпадает с последней.
        /// </summary>
        private static bool IsClosedContour(Entity ent)
        {
            // A lightweight polyline counts as closed by its flag or, with four or more vertices,
            // when its first and last vertices lie within 0.001 of each other. Three vertices with
            // matching ends only go out and back, so that does not count.
            if (ent is Polyline pline)
            {
                if (pline.Closed) return true;
                if (pline.NumberOfVertices >= 4)
                {
                    Point2d first = pline.GetPoint2dAt(0);
                    Point2d last = pline.GetPoint2dAt(pline.NumberOfVertices - 1);
                    if (first.GetDistanceTo(last) <= 0.001) return true;
                }
                return false;
            }

            // A Polyline2d counts only through its Closed flag, and no other entity type is
            // treated as a closed contour here.
            return ent is Polyline2d poly2d && poly2d.Closed;
        }

        // ==========================================================
        // ФОРМАТИРОВАНИЕ ТЕКСТА ДЛЯ СКРИПТА
        // ==========================================================

        private static string FormatCoord(double value) => value.ToString(StringTable.LookupString57(), Culture);

        /// <summary>Экранирование текста для скрипта</summary>
        private static string EscapeText(string text) =>
            (text ?? StringTable.LookupString54()).Replace(StringTable.LookupString58(), StringTable.LookupString54()).Replace(StringTable.LookupString41(), StringTable.LookupString59());

        // ==========================================================
        // ПОСТРОЕНИЕ СКРИПТА
        // ==========================================================

        private static void AppendPolyline(StringBuilder script, string layer, List<Point2d> points, bool closed, List<double> bulges = null)
        {
            // The header line carries the layer, the vertex count, and 1 or 0 for closed. The
            // layer name is written as is; only text content goes through EscapeText.
            script.Append(StringTable.LookupString60()).Append(layer).Append(StringTable.LookupString61()).Append(points.Count)
             .Append(StringTable.LookupString62()).Append(closed ? 1 : 0).Append('\n');

            // Writes one line per vertex, each optionally followed by its bulge line. A bulges
            // list shorter than points leaves the later vertices without one, and the bulge uses
            // its own format string rather than FormatCoord.
            for (int index = 0; index < points.Count; index++)
            {
                Point2d pt = points[index];
                script.Append(StringTable.LookupString63()).Append(FormatCoord(pt.X)).Append(StringTable.LookupString64()).Append(FormatCoord(pt.Y))
                 .Append('\n');

                // bulge: дуга от вершины index к вершине index+1 (только если значимый)
                if (bulges != null && index < bulges.Count && Math.Abs(bulges[index]) > 1e-12)
                    script.Append(StringTable.LookupString65()).Append(bulges[index].ToString(StringTable.LookupString66(), Culture)).Append('\n');
            }
        }

        private static void AppendText(StringBuilder script, string layer, double x, double y, double height, string text)
        {
            // Writes one line with the layer, anchor X and Y, height and escaped text. A zero or
            // negative height is replaced: text at (10, 20) with height 0 is written with height
            // 0.3.
            script.Append(StringTable.LookupString67()).Append(layer).Append(StringTable.LookupString68()).Append(FormatCoord(x))
             .Append(StringTable.LookupString64()).Append(FormatCoord(y)).Append(StringTable.LookupString69()).Append(FormatCoord(height > 0 ? height : 0.3))
             .Append(StringTable.LookupString70()).Append(EscapeText(text)).Append('\n');
        }

        // ==========================================================
        // ПОДГОТОВКА СЛОЁВ
        // ==========================================================

        private static (string Name, short Color, int Weight, string Desc) Spec(string name, short color, int weight, string desc)
            => (name, color, weight, desc);

        /// <summary>
        /// Concatenates the groups in order, keeps the first spec seen for each name and drops
        /// later ones. Names are compared ordinally and case-sensitively. Example: a scenario whose
        /// first entry names the primary contour layer with its own description keeps that
        /// description, even though FullLayerSpecs, merged after it in ApplyLayerGroup, lists the
        /// same name again.
        /// </summary>
        private static (string Name, short Color, int Weight, string Desc)[] MergeSpecs(
            params (string Name, short Color, int Weight, string Desc)[][] groups)
        {
            var result = new List<(string Name, short Color, int Weight, string Desc)>();
            var seen = new HashSet<string>();
            foreach (var group in groups)
                foreach (var spec in group)
                    if (seen.Add(spec.Name))
                        result.Add(spec);
            return result.ToArray();
        }

        /// <summary>Возвращает кол-во «контурных» слоёв сценария</summary>
        internal static int GetContourLayerCount(string prompt)
        {
            // These counts equal the size of each scenario's first array in LayerGroups: two for
            // these four prompts, three for the next one, and one for every other prompt,
            // including prompts not in LayerGroups.
            if (prompt == StringTable.LookupString71() || prompt == StringTable.LookupString72() ||
                prompt == StringTable.LookupString73() || prompt == StringTable.LookupString74()) return 2;
            if (prompt == StringTable.LookupString75()) return 3;
            return 1;
        }

        internal static string ApplyLayerGroup(string prompt)
        {
            // Array.Find returns a default tuple when no scenario has this prompt, so a null
            // Layers array means an unknown prompt and the method returns null without touching
            // the drawing.
            var group = Array.Find(LayerGroups, x => x.Prompt == prompt);
            if (group.Layers is null) return null;

            Document doc = Doc;
            if (doc is null) return StringTable.LookupString76();

            Database db = doc.Database;
            int created = 0;

            using (doc.LockDocument())
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    // The layer table is opened for read and upgraded only when the first missing
                    // layer has to be added.
                    LayerTable table = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead);
                    ObjectId firstLayer = ObjectId.Null;

                    // Creates the scenario's layers first, then any missing layers from the full
                    // and extra sets. Layers that already exist keep their colour, line weight and
                    // description.
                    foreach (var spec in MergeSpecs(group.Layers, FullLayerSpecs, ExtraLayerSpecs))
                    {
                        ObjectId layerId;
                        if (table.Has(spec.Name))
                        {
                            layerId = table[spec.Name];
                        }
                        else
                        {
                            if (!table.IsWriteEnabled) table.UpgradeOpen();
                            LayerTableRecord record = new LayerTableRecord
                            {
                                Name = spec.Name,
                                Color = Color.FromColorIndex(ColorMethod.ByAci, spec.Color),
                                LineWeight = (LineWeight)spec.Weight
                            };
                            // Setting the description is wrapped so that a failure there still
                            // lets the layer be added, without a description.
                            try { record.Description = spec.Desc; } catch { }
                            layerId = table.Add(record);
                            // The new record is added both to the table and to the transaction so
                            // that it is committed with it.
                            tr.AddNewlyCreatedDBObject(record, true);
                            created++;
                        }
                        // Remembers the first spec in merge order, which is the scenario's first
                        // layer whether it was found or created.
                        if (firstLayer.IsNull) firstLayer = layerId;
                    }

                    // That first layer becomes the drawing's current layer.
                    if (!firstLayer.IsNull) db.Clayer = firstLayer;

                    tr.Commit();
                }
            }

            // The result lists the scenario's leading contour layers and names group.Layers[0] as
            // current; created counts only the layers this call added. Example: a prompt with
            // count 3 lists the first three names of its group even when the merge covered many
            // more layers.
            int count = GetContourLayerCount(prompt);
            var names = new List<string>();
            for (int index = 0; index < count && index < group.Layers.Length; index++)
                names.Add(group.Layers[index].Name);

            return group.Label + StringTable.LookupString77() + (created > 0 ? created.ToString() + StringTable.LookupString79() : StringTable.LookupString78())
                 + StringTable.LookupString80() + string.Join(StringTable.LookupString81(), names) + StringTable.LookupString82() + group.Layers[0].Name + StringTable.LookupString83();
        }

        /// <summary>
        /// Scans model space for a closed Polyline2d or lightweight polyline on either contour
        /// layer and stops at the first one found; any exception gives false.
        /// </summary>
        internal static bool HasClosedPolylines()
        {
            Document doc = Doc;
            if (doc is null) return false;

            try
            {
                // Uses an OpenCloseTransaction for this read-only scan, takes no document lock and
                // does not commit.
                using (OpenCloseTransaction tr = doc.Database.TransactionManager.StartOpenCloseTransaction())
                {
                    foreach (ObjectId id in (BlockTableRecord)tr.GetObject(
                                 SymbolUtilityServices.GetBlockModelSpaceId(doc.Database), OpenMode.ForRead))
                    {
                        DBObject obj = tr.GetObject(id, OpenMode.ForRead);

                        if (obj is Polyline2d poly2d)
                        {
                            string layer = (poly2d.Layer ?? StringTable.LookupString54()).ToUpperInvariant();
                            if ((layer == StringTable.LookupString55() || layer == StringTable.LookupString53()) && poly2d.Closed)
                                return true;
                            continue;
                        }

                        // Layer names are compared after upper-casing. A flagged-closed polyline
                        // needs three vertices here; an unflagged one counts when it has four or
                        // more vertices with first and last within 0.001.
                        if (obj is Polyline pline)
                        {
                            string layer = (pline.Layer ?? StringTable.LookupString54()).ToUpperInvariant();
                            if (layer == StringTable.LookupString55() || layer == StringTable.LookupString53())
                            {
                                // Замкнут флагом ИЛИ первая вершина совпадает с последней
                                if (pline.Closed && pline.NumberOfVertices >= 3)
                                    return true;
                                if (pline.NumberOfVertices >= 4)
                                {
                                    Point2d first = pline.GetPoint2dAt(0);
                                    Point2d last = pline.GetPoint2dAt(pline.NumberOfVertices - 1);
                                    if (first.GetDistanceTo(last) <= 0.001)
                                        return true;
                                }
                            }
                        }
                    }
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Returns true when there is no active document; otherwise reports whether either contour
        /// layer exists in the layer table.
        /// </summary>
        internal static bool HasBaseLayers()
        {
            Document doc = Doc;
            if (doc is null) return true;

            using (OpenCloseTransaction tr = doc.Database.TransactionManager.StartOpenCloseTransaction())
            {
                LayerTable table = (LayerTable)tr.GetObject(doc.Database.LayerTableId, OpenMode.ForRead);
                return table.Has(StringTable.LookupString55()) || table.Has(StringTable.LookupString53());
            }
        }

        // ==========================================================
        // ИМПОРТ
        // ==========================================================

        internal static bool HasPending =>
            Doc?.Database is Database db && pendingColors.Any(p => p.Id.Database == db);

        /// <summary>
        /// Kinds fall into two groups: the side-by-side kind returned by ResolveImportKind on its
        /// own, and all other kinds together. Example: two ordinary imports with different kinds
        /// are in the same group, so the newer replaces the older, while a side-by-side import
        /// leaves ordinary imports in place.
        /// </summary>
        private static bool IsSameKindGroup(string kind, string otherKind)
        {
            if (kind == StringTable.LookupString84()) return otherKind == StringTable.LookupString84();
            return otherKind != StringTable.LookupString84();
        }

        /// <summary>Определяет тип слоя импорта по имени источника</summary>
        private static string ResolveImportKind(string name, bool sideBySide)
        {
            // Side-by-side overrides the name. Otherwise the lower-cased name is tested for two
            // prefixes first, then for substrings, then a default kind is returned, so the order
            // of these checks decides any name that would match several.
            if (sideBySide) return StringTable.LookupString84();

            string lower = (name ?? StringTable.LookupString54()).ToLowerInvariant();
            if (lower.StartsWith(StringTable.LookupString72())) return StringTable.LookupString72();
            if (lower.StartsWith(StringTable.LookupString71())) return StringTable.LookupString71();

            if (lower.Contains(StringTable.LookupString85()) || lower.Contains(StringTable.LookupString86()))
                return StringTable.LookupString87();
            if (lower.Contains(StringTable.LookupString88()))
                return StringTable.LookupString89();

            return StringTable.LookupString90();
        }

        /// <summary>
        /// Registers the application name before any XData under it is written, because AutoCAD
        /// rejects XData whose application name is not in the RegApp table. ImportDxfText calls it
        /// inside its tagging transaction, ahead of WriteXData.
        /// </summary>
        private static void EnsureRegApp(Transaction tr, Database db)
        {
            RegAppTable table = (RegAppTable)tr.GetObject(db.RegAppTableId, OpenMode.ForRead);
            if (table.Has(StringTable.LookupString91())) return;

            table.UpgradeOpen();
            RegAppTableRecord record = new RegAppTableRecord { Name = StringTable.LookupString91() };
            table.Add(record);
            tr.AddNewlyCreatedDBObject(record, true);
        }

        /// <summary>
        /// Replaces the entity's XData for the application name with two strings, kind then state.
        /// The entity must already be open for write; a failure is ignored and leaves the entity
        /// untagged.
        /// </summary>
        private static void WriteXData(Entity ent, string kind, string state)
        {
            try
            {
                ent.XData = new ResultBuffer(
                    new TypedValue((int)DxfCode.ExtendedDataRegAppName, StringTable.LookupString91()),
                    new TypedValue((int)DxfCode.ExtendedDataAsciiString, kind),
                    new TypedValue((int)DxfCode.ExtendedDataAsciiString, state));
            }
            catch { }
        }

        /// <summary>
        /// Reads what WriteXData stored: entry 0 is the application name, entry 1 the kind and
        /// entry 2 the state. Returns true whenever the application has data, even if kind or state
        /// is missing and stays null; returns false when it has none or reading throws.
        /// </summary>
        private static bool ReadXData(Entity ent, out string kind, out string state)
        {
            kind = state = null;
            try
            {
                using (ResultBuffer buffer = ent.GetXDataForApplication(StringTable.LookupString91()))
                {
                    if (buffer == null) return false;
                    TypedValue[] values = buffer.AsArray();
                    if (values.Length > 1) kind = Convert.ToString(values[1].Value);
                    if (values.Length > 2) state = Convert.ToString(values[2].Value);
                    return true;
                }
            }
            catch { return false; }
        }

        /// <summary>
        /// Rounds to three decimals before formatting, so tiny noise such as 1.23400001 against
        /// 1.234 gives the same text in GeometryKey.
        /// </summary>
        private static string RoundCoord(double value) => Math.Round(value, 3).ToString(StringTable.LookupString92(), Culture);

        /// <summary>
        /// Builds a text key for duplicate detection, meant to be the same for the same geometry on
        /// the same layer whatever its start point or direction. Each entity type gets its own
        /// leading tag, then the layer, then rounded values. Unsupported types, empty polylines and
        /// any exception give null, and callers ignore null keys.
        /// </summary>
        private static string GeometryKey(Entity ent)
        {
            try
            {
                string prefix = ent.Layer + StringTable.LookupString93();

                if (ent is Polyline pline)
                {
                    var pts = new List<string>();
                    for (int index = 0; index < pline.NumberOfVertices; index++)
                    {
                        Point2d pt = pline.GetPoint2dAt(index);
                        pts.Add(RoundCoord(pt.X) + StringTable.LookupString94() + RoundCoord(pt.Y) + StringTable.LookupString94() + RoundCoord(pline.GetBulgeAt(index)));
                    }
                    if (pts.Count == 0) return null;
                    // For a closed polyline, each vertex string is cut at its last comma to drop
                    // the bulge. The smallest vertex string in ordinal order becomes the start,
                    // and the rings read forward and backward from it are joined, keeping the
                    // smaller. Example: vertices C, A, B give start A, forward A,B,C and backward
                    // A,C,B; any rotation or reversal of that ring ends with the same choice.
                    if (pline.Closed)
                    {
                        var forward = pts.Select(item => item.Substring(0, item.LastIndexOf(','))).ToList();
                        int start = 0;
                        for (int index = 1; index < forward.Count; index++)
                            if (string.CompareOrdinal(forward[index], forward[start]) < 0)
                                start = index;
                        var left = new List<string>();
                        for (int index = 0; index < forward.Count; index++)
                            left.Add(forward[(start + index) % forward.Count]);
                        var right = new List<string>();
                        for (int index = 0; index < forward.Count; index++)
                            right.Add(forward[(start - index + forward.Count) % forward.Count]);
                        string c1 = string.Join(StringTable.LookupString95(), left);
                        string c2 = string.Join(StringTable.LookupString95(), right);
                        return StringTable.LookupString96() + prefix + (string.CompareOrdinal(c1, c2) <= 0 ? c1 : c2);
                    }
                    // An open polyline keeps its bulges and is compared with its reversed vertex
                    // list, keeping the smaller join.
                    string joined = string.Join(StringTable.LookupString95(), pts);
                    string reverse = string.Join(StringTable.LookupString95(), pts.AsEnumerable().Reverse());
                    return StringTable.LookupString97() + prefix + (string.CompareOrdinal(joined, reverse) <= 0 ? joined : reverse);
                }
                else if (ent is Polyline2d poly2d && poly2d.Closed)
                {
                    // A closed Polyline2d is sampled at integer parameters from 0 to EndParam−1
                    // and then normalised like the closed polyline above, using the same leading
                    // tag; fewer than two points gives null.
                    int vertices = (int)Math.Round(poly2d.EndParam);
                    var forward = new List<string>();
                    for (int index = 0; index < vertices; index++)
                    {
                        Point3d pt = poly2d.GetPointAtParameter(index);
                        forward.Add(RoundCoord(pt.X) + StringTable.LookupString94() + RoundCoord(pt.Y));
                    }
                    if (forward.Count < 2) return null;
                    int start = 0;
                    for (int index = 1; index < forward.Count; index++)
                        if (string.CompareOrdinal(forward[index], forward[start]) < 0)
                            start = index;
                    var left = new List<string>();
                    for (int index = 0; index < forward.Count; index++)
                        left.Add(forward[(start + index) % forward.Count]);
                    var right = new List<string>();
                    for (int index = 0; index < forward.Count; index++)
                        right.Add(forward[(start - index + forward.Count) % forward.Count]);
                    string c1 = string.Join(StringTable.LookupString95(), left);
                    string c2 = string.Join(StringTable.LookupString95(), right);
                    return StringTable.LookupString96() + prefix + (string.CompareOrdinal(c1, c2) <= 0 ? c1 : c2);
                }
                else if (ent is Line line)
                {
                    // Line endpoints are written in ordinal order, so a line and its reverse share
                    // a key.
                    string s = RoundCoord(line.StartPoint.X) + StringTable.LookupString94() + RoundCoord(line.StartPoint.Y);
                    string e = RoundCoord(line.EndPoint.X) + StringTable.LookupString94() + RoundCoord(line.EndPoint.Y);
                    return StringTable.LookupString98() + prefix + (string.CompareOrdinal(s, e) <= 0 ? s + StringTable.LookupString95() + e : e + StringTable.LookupString95() + s);
                }
                else if (ent is Circle circle)
                {
                    // A circle is keyed by its rounded centre and radius.
                    return StringTable.LookupString99() + prefix + RoundCoord(circle.Center.X) + StringTable.LookupString94() + RoundCoord(circle.Center.Y) + StringTable.LookupString94() + RoundCoord(circle.Radius);
                }
                else if (ent is MText mText)
                {
                    // Text keys use the rounded anchor point plus the raw content; for MText that
                    // is Contents, which keeps format codes.
                    return StringTable.LookupString100() + prefix + RoundCoord(mText.Location.X) + StringTable.LookupString94() + RoundCoord(mText.Location.Y) + StringTable.LookupString93() + mText.Contents;
                }
                else if (ent is DBText dbText)
                {
                    return StringTable.LookupString101() + prefix + RoundCoord(dbText.Position.X) + StringTable.LookupString94() + RoundCoord(dbText.Position.Y) + StringTable.LookupString93() + dbText.TextString;
                }
                else if (ent is DBPoint point)
                {
                    return StringTable.LookupString102() + prefix + RoundCoord(point.Position.X) + StringTable.LookupString94() + RoundCoord(point.Position.Y);
                }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Writes the whole drawing database to a uniquely named temporary file and returns its
        /// bytes; the finally block deletes the file on every path.
        /// </summary>
        internal static byte[] ExportDxfBytes(out string message)
        {
            message = null;
            Document doc = Doc;
            if (doc is null) { message = StringTable.LookupString76(); return null; }

            string path = Path.Combine(Path.GetTempPath(), StringTable.LookupString103() + Guid.NewGuid().ToString(StringTable.LookupString104()) + StringTable.LookupString105());

            try
            {
                Database db = doc.Database;
                // Looks up the write method by reflection, under a name from the string table, and
                // prefers an overload with three parameters. If there is none, a two-parameter
                // overload must exist, or First throws and the catch reports it.
                System.Reflection.MethodInfo dxfOut = db.GetType().GetMethods()
                    .FirstOrDefault(x => x.Name == StringTable.GetString629() && x.GetParameters().Length == 3);

                using (doc.LockDocument())
                {
                    if (dxfOut != null)
                    {
                        // The third argument is parsed at runtime into that parameter's own enum
                        // type, so no compile-time reference to the type is needed.
                        dxfOut.Invoke(db, new object[] { path, 16, Enum.Parse(dxfOut.GetParameters()[2].ParameterType, StringTable.LookupString24()) });
                    }
                    else
                    {
                        db.GetType().GetMethods()
                            .First(x => x.Name == StringTable.GetString629() && x.GetParameters().Length == 2)
                            .Invoke(db, new object[] { path, 16 });
                    }
                }

                // Output shorter than 200 bytes is treated as a failed write and reported instead
                // of returned. Errors report the inner exception's message when there is one,
                // because Invoke wraps the called method's exception.
                byte[] data = File.ReadAllBytes(path);
                if (data.Length < 200) { message = StringTable.LookupString106(); return null; }
                return data;
            }
            catch (Exception ex) { message = StringTable.LookupString107() + (ex.InnerException ?? ex).Message; return null; }
            finally { try { File.Delete(path); } catch { } }
        }

        /// <summary>
        /// Runs in this order: revert any pending import; classify existing entities; insert the
        /// DXF; tag and highlight the new ones while dropping duplicates; optionally place them
        /// beside the old drawing; zoom; report. keepColors skips the highlight and the follow-up
        /// command. sideBySide uses its own kind group, skips the duplicate check and shifts the
        /// result.
        /// </summary>
        internal static string ImportDxfText(string dxfText, string sourceName, bool keepColors = false, bool sideBySide = false)
        {
            Document doc = Doc;
            if (doc is null) return StringTable.LookupString76();
            // A still-pending import in this drawing is erased silently first, and the entities it
            // had hidden are shown again, before anything new is classified.
            if (HasPending) RevertPending(true);

            string dxfPath = Path.Combine(Path.GetTempPath(), StringTable.LookupString108() + Guid.NewGuid().ToString(StringTable.LookupString104()) + StringTable.LookupString105());
            // The text goes into a unique temporary file without a byte-order mark; the finally
            // block deletes it.
            File.WriteAllText(dxfPath, dxfText, new UTF8Encoding(false));

            int duplicates = 0;
            try
            {
                Database db = doc.Database;
                using (doc.LockDocument())
                {
                    string kind = ResolveImportKind(sourceName, sideBySide);
                    // kept holds every id present before the insert, hidden ones included, so
                    // anything missing from it afterwards is new. keys holds the geometry keys of
                    // the kept entities that stay visible.
                    var kept = new HashSet<ObjectId>();
                    var keys = new HashSet<string>();

                    using (Transaction tr = db.TransactionManager.StartTransaction())
                    {
                        foreach (ObjectId id in (BlockTableRecord)tr.GetObject(
                            SymbolUtilityServices.GetBlockModelSpaceId(db), OpenMode.ForRead))
                        {
                            Entity ent = null;
                            try { ent = tr.GetObject(id, OpenMode.ForRead) as Entity; }
                            catch { /* ignore unreadable entity */ }

                            bool isImported = false;
                            bool hideOld = false;
                            // An entity with this application's XData counts as an earlier import
                            // when its state is the pending state or its kind is in the same
                            // group. Pending-state entities are erased and the rest are hidden.
                            // Without XData, importedKinds decides, and a match there is always
                            // hidden, never erased.
                            if (ent != null && ReadXData(ent, out string oldKind, out string oldState))
                            {
                                isImported = oldState == StringTable.LookupString109() || IsSameKindGroup(kind, oldKind);
                                hideOld = isImported && oldState != StringTable.LookupString109();
                            }
                            else if (ent != null)
                            {
                                isImported = importedKinds.Any(entry => entry.Id == id && IsSameKindGroup(kind, entry.Kind));
                                hideOld = isImported;
                            }

                            // Hidden entities stay in kept but add no key, so new geometry equal
                            // to them is not counted as a duplicate. If hiding or erasing throws,
                            // the entity falls through and is kept like an ordinary one.
                            if (isImported && hideOld)
                            {
                                try
                                {
                                    ent.UpgradeOpen();
                                    ent.Visible = false;
                                    if (!hiddenIds.Contains(id)) hiddenIds.Add(id);
                                    kept.Add(id);
                                    continue;
                                }
                                catch { }
                            }
                            if (isImported)
                            {
                                try
                                {
                                    ent.UpgradeOpen();
                                    ent.Erase();
                                    continue;
                                }
                                catch { }
                            }
                            kept.Add(id);
                            if (ent != null)
                            {
                                string key = GeometryKey(ent);
                                if (key != null) keys.Add(key);
                            }
                        }
                        tr.Commit();
                    }

                    // Reads the DXF into a separate database that has no document, then inserts it
                    // with the identity transform, which adds its model-space entities to the
                    // drawing's model space.
                    using (Database source = new Database(false, true))
                    {
                        source.DxfIn(dxfPath, Path.Combine(Path.GetTempPath(), StringTable.LookupString110()));
                        db.Insert(Matrix3d.Identity, source, false);
                    }

                    // Drops this drawing's pending entries, so the list holds only what this
                    // import adds below. Other drawings' entries survive unless their ids are
                    // erased or invalid.
                    pendingColors.RemoveAll(p => p.Id.Database == db || p.Id.IsErased || !p.Id.IsValid);
                    importedKinds.RemoveAll(p => p.Id.IsErased || !p.Id.IsValid);
                    lastImportKind = sourceName ?? StringTable.LookupString111();

                    Extents3d newExtents = new Extents3d();
                    bool extentsFound = false;
                    // This pass visits only entities missing from kept, which are the ones the
                    // insert created.
                    using (Transaction tr = db.TransactionManager.StartTransaction())
                    {
                        EnsureRegApp(tr, db);
                        foreach (ObjectId id in (BlockTableRecord)tr.GetObject(
                            SymbolUtilityServices.GetBlockModelSpaceId(db), OpenMode.ForRead))
                        {
                            if (kept.Contains(id)) continue;
                            Entity ent = tr.GetObject(id, OpenMode.ForWrite) as Entity;
                            if (ent == null) continue;

                            // Unless side by side, a new entity whose key already exists, from the
                            // old drawing or from earlier in this same import, is erased and
                            // counted as a duplicate.
                            if (!sideBySide)
                            {
                                string key = GeometryKey(ent);
                                if (key != null && !keys.Add(key))
                                {
                                    ent.Erase();
                                    duplicates++;
                                    continue;
                                }
                            }

                            // Survivors are tagged with the kind and the pending state and
                            // recorded with their colour before any repaint. They are then
                            // repainted with HighlightColorIndex unless keepColors is set.
                            WriteXData(ent, kind, StringTable.LookupString109());
                            importedKinds.Add((id, kind));
                            pendingColors.Add((id, ent.Color));

                            if (!keepColors)
                                ent.ColorIndex = HighlightColorIndex;

                            // An entity whose extents cannot be computed is left out of the zoom
                            // but remains part of the import.
                            try
                            {
                                Extents3d e = ent.GeometricExtents;
                                if (!extentsFound) { newExtents = e; extentsFound = true; }
                                else { newExtents.AddExtents(e); }
                            }
                            catch { }
                        }
                        tr.Commit();
                    }

                    // Side by side, the new geometry is moved to the right of the visible existing
                    // geometry, with the bottoms of both bounding boxes aligned.
                    if (sideBySide && extentsFound && pendingColors.Count > 0)
                    {
                        Extents3d existingExtents = new Extents3d();
                        bool existingFound = false;

                        using (OpenCloseTransaction tr = db.TransactionManager.StartOpenCloseTransaction())
                        {
                            foreach (ObjectId id in kept)
                            {
                                try
                                {
                                    Entity e = tr.GetObject(id, OpenMode.ForRead) as Entity;
                                    // Only visible kept entities count, so geometry hidden by this
                                    // import does not push the new drawing further right.
                                    if (e == null || !e.Visible) continue;
                                    Extents3d ex = e.GeometricExtents;
                                    if (!existingFound) { existingExtents = ex; existingFound = true; }
                                    else { existingExtents.AddExtents(ex); }
                                }
                                catch { }
                            }
                            tr.Commit();
                        }

                        if (existingFound)
                        {
                            // The gap is the larger of 10 drawing units and 5% of the existing
                            // width. Example: existing X from 0 to 400 gives max(10, 20) = 20, so
                            // the new minimum X lands at 420; an existing width of 100 gives
                            // max(10, 5) = 10.
                            const double offsetMm = 10.0;
                            const double relWidth = 0.05;
                            double gap = Math.Max(offsetMm, relWidth * (existingExtents.MaxPoint.X - existingExtents.MinPoint.X));

                            double targetMinX = existingExtents.MaxPoint.X + gap;
                            double shiftX = targetMinX - newExtents.MinPoint.X;
                            double shiftY = existingExtents.MinPoint.Y - newExtents.MinPoint.Y;

                            var shift = new Vector3d(shiftX, shiftY, 0);
                            Matrix3d shiftMatrix = Matrix3d.Displacement(shift);

                            // Every pending entity of this drawing is moved by the same
                            // displacement, and newExtents is shifted to match so the zoom frames
                            // the moved result.
                            using (Transaction tr = db.TransactionManager.StartTransaction())
                            {
                                foreach (var entry in pendingColors.Where(p => p.Id.Database == db))
                                {
                                    try
                                    {
                                        (tr.GetObject(entry.Id, OpenMode.ForWrite) as Entity)?.TransformBy(shiftMatrix);
                                    }
                                    catch { }
                                }
                                tr.Commit();
                            }

                            newExtents = new Extents3d(
                                newExtents.MinPoint + shift,
                                newExtents.MaxPoint + shift
                            );
                        }
                    }

                    if (extentsFound)
                    {
                        // Zooms after every highlighted import, but only after the first
                        // keepColors import of the session.
                        if (!keepColors || !zoomedOnce)
                        {
                            ZoomToExtents(doc, newExtents);
                            if (keepColors) zoomedOnce = true;
                        }
                    }
                }

                // With no pending entities for this drawing, nothing new survived, and the message
                // depends on whether duplicates were removed.
                if (!HasPending)
                    return duplicates > 0 ? StringTable.LookupString113() : StringTable.LookupString112();

                if (keepColors)
                    return StringTable.LookupString114() + pendingColors.Count(p => p.Id.Database == db) + StringTable.LookupString115();

                // Queues a command string that AutoCAD runs after this call returns, without
                // echoing it. The message reports the source name and the number of pending
                // entities.
                doc.SendStringToExecute(StringTable.LookupString116(), true, false, false);
                return StringTable.LookupString117() + lastImportKind + StringTable.LookupString118() + pendingColors.Count(p => p.Id.Database == db) + StringTable.LookupString119();
            }
            catch (Exception ex) { return StringTable.LookupString120() + ex.Message; }
            finally { try { File.Delete(dxfPath); } catch { } }
        }

        /// <summary>
        /// Centres the view on the extents with a 10% margin and widens one side to match the
        /// viewport's aspect ratio. Example: extents of 100 × 50 in a view with ratio 1.6 become
        /// 110 × 55; since 110/55 = 2 exceeds 1.6, the height grows to 110/1.6 = 68.75. Zero-width
        /// or zero-height extents, a non-plan view direction or a twisted view leave the view
        /// unchanged, and all errors are swallowed.
        /// </summary>
        internal static void ZoomToExtents(Document doc, Extents3d extents)
        {
            try
            {
                Editor editor = doc.Editor;
                using (ViewTableRecord view = editor.GetCurrentView())
                {
                    double w = extents.MaxPoint.X - extents.MinPoint.X;
                    double h = extents.MaxPoint.Y - extents.MinPoint.Y;
                    if (w <= 0 || h <= 0) return;

                    Point2d c = new Point2d(
                        (extents.MinPoint.X + extents.MaxPoint.X) / 2.0,
                        (extents.MinPoint.Y + extents.MaxPoint.Y) / 2.0);

                    double vpRatio = view.Width / view.Height;
                    w *= 1.1;
                    h *= 1.1;

                    if (w / h > vpRatio) h = w / vpRatio;
                    else w = h * vpRatio;

                    if (Math.Abs(view.ViewDirection.Z - 1.0) > 1e-9 || Math.Abs(view.ViewTwist) > 1e-9)
                        return;

                    view.CenterPoint = c;
                    view.Width = w;
                    view.Height = h;
                    editor.SetCurrentView(view);
                }
            }
            catch { }
        }

        /// <summary>
        /// Accepts the pending import. Original colours come back, the XData state is rewritten
        /// from pending to another table string with the kind kept, this drawing's pending entries
        /// are forgotten, and the earlier imports this one hid are erased for good.
        /// </summary>
        internal static string RestoreColors()
        {
            Document doc = Doc;
            if (doc is null || !HasPending) return StringTable.LookupString121();

            int restored = 0;
            using (doc.LockDocument())
            {
                using (Transaction tr = doc.Database.TransactionManager.StartTransaction())
                {
                    foreach (var entry in pendingColors)
                    {
                        // Skips erased, invalid and other drawings' entries; at the end, only this
                        // drawing's entries and erased ones are removed from the list.
                        if (entry.Id.IsErased || !entry.Id.IsValid || entry.Id.Database != doc.Database)
                            continue;

                        Entity ent = tr.GetObject(entry.Id, OpenMode.ForWrite) as Entity;
                        if (ent is null) continue;
                        ent.Color = entry.Original;
                        // An entity whose XData cannot be read still gets its colour back but no
                        // state change.
                        if (ReadXData(ent, out string kind, out _))
                        {
                            WriteXData(ent, kind, StringTable.LookupString122());
                        }
                        restored++;
                    }
                    tr.Commit();
                }
            }

            string importKind = lastImportKind;
            pendingColors.RemoveAll(p => p.Id.Database == doc.Database || p.Id.IsErased);
            FinalizeHiddenEntities(doc, true);

            return StringTable.LookupString123() + importKind + StringTable.LookupString118() + restored + StringTable.LookupString124();
        }

        /// <summary>
        /// Works only on the active drawing's hidden ids: erase is true when an import is accepted
        /// and false to show them again on revert. Afterwards all of this drawing's hidden ids are
        /// forgotten, even if the transaction failed, and the number processed is returned.
        /// </summary>
        private static int FinalizeHiddenEntities(Document doc, bool erase)
        {
            Database db = doc.Database;
            int processed = 0;
            List<ObjectId> ids = hiddenIds.Where(id => id.Database == db).ToList();
            if (ids.Count == 0) return 0;

            try
            {
                using (doc.LockDocument())
                {
                    using (Transaction tr = db.TransactionManager.StartTransaction())
                    {
                        foreach (ObjectId id in ids)
                        {
                            if (id.IsErased || !id.IsValid) continue;

                            Entity ent = tr.GetObject(id, OpenMode.ForWrite) as Entity;
                            if (ent is null) continue;

                            if (erase)
                                ent.Erase();
                            else
                                ent.Visible = true;
                            processed++;
                        }
                        tr.Commit();
                    }
                }
            }
            catch { }

            hiddenIds.RemoveAll(id => id.Database == db || id.IsErased);
            return processed;
        }

        /// <summary>
        /// Discards the pending import. It erases every pending entity of this drawing, forgets
        /// those entries, shows the entities the import had hidden, and regenerates so the
        /// visibility change appears. silent returns null instead of a message; otherwise the
        /// wording depends on whether any hidden entities were shown again.
        /// </summary>
        internal static string RevertPending(bool silent = false)
        {
            Document doc = Doc;
            if (doc is null || !HasPending) return StringTable.LookupString121();

            int removed = 0;
            using (doc.LockDocument())
            {
                using (Transaction tr = doc.Database.TransactionManager.StartTransaction())
                {
                    foreach (var entry in pendingColors)
                    {
                        if (entry.Id.IsErased || !entry.Id.IsValid || entry.Id.Database != doc.Database)
                            continue;

                        Entity ent = tr.GetObject(entry.Id, OpenMode.ForWrite) as Entity;
                        if (ent is null) continue;
                        ent.Erase();
                        removed++;
                    }
                    tr.Commit();
                }
            }

            string importKind = lastImportKind;
            pendingColors.RemoveAll(p => p.Id.Database == doc.Database || p.Id.IsErased);
            int shown = FinalizeHiddenEntities(doc, false);
            try { doc.Editor.Regen(); } catch { }

            if (!silent && shown > 0)
                return StringTable.LookupString125() + importKind + StringTable.LookupString126() + removed + StringTable.LookupString127();

            return silent ? null : StringTable.LookupString125() + importKind + StringTable.LookupString128() + removed + StringTable.LookupString129();
        }

        /// <summary>
        /// Asks whether to keep or discard the pending import, with the first keyword as default
        /// and an empty answer allowed. Cancel leaves everything pending and returns a message, and
        /// the second keyword reverts. Any other outcome, including pressing Enter, restores
        /// colours and accepts. Returns null when there is no document or nothing pending.
        /// </summary>
        internal static string PromptRevertOption()
        {
            Document doc = Doc;
            if (doc is null || !HasPending) return null;

            PromptKeywordOptions options = new PromptKeywordOptions(StringTable.LookupString130())
            {
                AppendKeywordsToMessage = false
            };
            options.AllowNone = true;
            // Each keyword is added with its global name first, and StringResult carries that
            // global name, which the comparison below checks.
            options.Keywords.Add(StringTable.LookupString131(), StringTable.LookupString132(), StringTable.LookupString132());
            options.Keywords.Add(StringTable.LookupString133(), StringTable.LookupString134(), StringTable.LookupString134());
            options.Keywords.Default = StringTable.LookupString131();

            PromptResult result = doc.Editor.GetKeywords(options);
            if (result.Status == PromptStatus.Cancel) return StringTable.LookupString135();
            if (result.Status != PromptStatus.OK || result.StringResult != StringTable.LookupString133())
                return RestoreColors();

            return RevertPending(false);
        }
    }
}
