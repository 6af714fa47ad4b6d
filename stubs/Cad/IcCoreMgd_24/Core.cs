// Stand-in for the CAD host (Autodesk.AutoCAD.* as the CAD exposes it): an in-memory drawing with
// documents, transactions, tables, entities, system variables, an editor that answers prompts
// from standard input and writes messages to standard output, the Idle event, palette sets and
// modal dialogs as real WinForms windows. No CAD program runs here; only the members that the
// plug-in calls are present.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.Geometry
{
    public struct Point2d
    {
        public Point2d(double x, double y) { X = x; Y = y; }
        public double X { get; }
        public double Y { get; }
        public double GetDistanceTo(Point2d p) => Math.Sqrt((X - p.X) * (X - p.X) + (Y - p.Y) * (Y - p.Y));
    }

    public struct Vector3d
    {
        public Vector3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
    }

    public struct Point3d
    {
        public Point3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public static Point3d operator +(Point3d p, Vector3d v) => new Point3d(p.X + v.X, p.Y + v.Y, p.Z + v.Z);
    }

    /// <summary>The transforms the plug-in builds: identity and displacement.</summary>
    public struct Matrix3d
    {
        private readonly Vector3d shift;
        private Matrix3d(Vector3d shift) { this.shift = shift; }
        public static Matrix3d Identity => new Matrix3d(new Vector3d(0, 0, 0));
        public static Matrix3d Displacement(Vector3d v) => new Matrix3d(v);
        public Point3d Apply(Point3d p) => p + shift;
    }
}

namespace Autodesk.AutoCAD.Colors
{
    public enum ColorMethod { ByLayer = 192, ByBlock = 193, ByAci = 195 }

    public sealed class Color
    {
        private Color(ColorMethod method, short index) { ColorMethod = method; ColorIndex = index; }
        public ColorMethod ColorMethod { get; }
        public short ColorIndex { get; }
        public static Color FromColorIndex(ColorMethod method, short index) => new Color(method, index);
        public override string ToString() => ColorMethod == ColorMethod.ByLayer ? "BYLAYER" : ColorIndex.ToString(CultureInfo.InvariantCulture);
    }
}

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum OpenMode { ForRead, ForWrite, ForNotify }
    public enum LineWeight { ByLayer = -1, ByBlock = -2, ByLineWeightDefault = -3 }
    public enum AttachmentPoint { TopLeft = 1, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight }
    public enum DxfCode { ExtendedDataAsciiString = 1000, ExtendedDataRegAppName = 1001 }

    public struct ObjectId : IEquatable<ObjectId>
    {
        internal ObjectId(Database db, long handle) { Database = db; Handle = handle; }
        public static ObjectId Null => default;
        public Database Database { get; }
        public long Handle { get; }
        public bool IsNull => Database == null;
        public bool IsValid => Database != null && Database.Objects.ContainsKey(Handle);
        public bool IsErased => IsValid && Database.Objects[Handle].IsErased;
        public bool Equals(ObjectId other) => Database == other.Database && Handle == other.Handle;
        public override bool Equals(object obj) => obj is ObjectId o && Equals(o);
        public override int GetHashCode() => Handle.GetHashCode();
        public static bool operator ==(ObjectId a, ObjectId b) => a.Equals(b);
        public static bool operator !=(ObjectId a, ObjectId b) => !a.Equals(b);
        public override string ToString() => "(" + Handle + ")";
    }

    public struct TypedValue
    {
        public TypedValue(int typeCode, object value) { TypeCode = (short)typeCode; Value = value; }
        public short TypeCode { get; }
        public object Value { get; }
    }

    public sealed class ResultBuffer : IDisposable
    {
        private readonly TypedValue[] values;
        public ResultBuffer(params TypedValue[] values) { this.values = values; }
        public TypedValue[] AsArray() => (TypedValue[])values.Clone();
        public void Dispose() { }
    }

    public class DBObject : IDisposable
    {
        public ObjectId ObjectId { get; internal set; }
        public Database Database => ObjectId.Database;
        public bool IsErased { get; private set; }
        /// <summary>
        /// The property setters, Erase, XData and additions to tables or blocks never check this
        /// flag in this stub. AutoCAD throws eNotOpenForWrite when an object opened for read is
        /// changed.
        /// </summary>
        public bool IsWriteEnabled { get; internal set; }
        private ResultBuffer xdata;

        public void UpgradeOpen()
        {
            if (IsWriteEnabled) throw new InvalidOperationException("eWasOpenForWrite");
            IsWriteEnabled = true;
        }

        public void Erase()
        {
            if (IsErased) throw new InvalidOperationException("eWasErased");
            IsErased = true;
        }

        /// <summary>xdata of one registered application, index 0 being its name.</summary>
        public ResultBuffer XData
        {
            get => xdata;
            set
            {
                var app = value?.AsArray().FirstOrDefault();
                if (value != null && Database != null && !Database.RegApps.Has(Convert.ToString(app?.Value)))
                    throw new InvalidOperationException("eRegappIdNotFound");
                // A new buffer replaces all the xdata the object holds, so setting a second
                // application's xdata drops the first. AutoCAD replaces only the xdata of the
                // applications named in the buffer and keeps the rest.
                xdata = value;
            }
        }

        public ResultBuffer GetXDataForApplication(string app)
        {
            var values = xdata?.AsArray();
            return values != null && values.Length > 0 && string.Equals(Convert.ToString(values[0].Value), app, StringComparison.OrdinalIgnoreCase) ? xdata : null;
        }

        public void Dispose() { }
    }

    public abstract class Entity : DBObject
    {
        public string Layer { get; set; } = "0";
        public Color Color { get; set; } = Color.FromColorIndex(ColorMethod.ByLayer, 256);
        public short ColorIndex { get => Color.ColorIndex; set => Color = Color.FromColorIndex(ColorMethod.ByAci, value); }
        public bool Visible { get; set; } = true;

        /// <summary>The points that bound the entity and move with it.</summary>
        protected internal abstract IEnumerable<Point3d> Points { get; }
        protected internal abstract void Move(Matrix3d m);
        internal Entity CopyTo() { var e = (Entity)MemberwiseClone(); e.ObjectId = ObjectId.Null; e.IsWriteEnabled = false; return e.Cloned(); }
        protected virtual Entity Cloned() => this;

        public Extents3d GeometricExtents
        {
            get
            {
                var pts = Points.ToList();
                if (pts.Count == 0) throw new InvalidOperationException("eNullExtents");
                return new Extents3d(new Point3d(pts.Min(p => p.X), pts.Min(p => p.Y), pts.Min(p => p.Z)),
                                     new Point3d(pts.Max(p => p.X), pts.Max(p => p.Y), pts.Max(p => p.Z)));
            }
        }

        public void TransformBy(Matrix3d m) => Move(m);
    }

    public struct Extents3d
    {
        public Extents3d(Point3d min, Point3d max) { MinPoint = min; MaxPoint = max; }
        public Point3d MinPoint { get; private set; }
        public Point3d MaxPoint { get; private set; }
        public void AddExtents(Extents3d e)
        {
            MinPoint = new Point3d(Math.Min(MinPoint.X, e.MinPoint.X), Math.Min(MinPoint.Y, e.MinPoint.Y), Math.Min(MinPoint.Z, e.MinPoint.Z));
            MaxPoint = new Point3d(Math.Max(MaxPoint.X, e.MaxPoint.X), Math.Max(MaxPoint.Y, e.MaxPoint.Y), Math.Max(MaxPoint.Z, e.MaxPoint.Z));
        }
    }

    public sealed class DBPoint : Entity
    {
        public DBPoint(Point3d position) { Position = position; }
        public Point3d Position { get; set; }
        protected internal override IEnumerable<Point3d> Points => new[] { Position };
        protected internal override void Move(Matrix3d m) => Position = m.Apply(Position);
    }

    public sealed class MText : Entity
    {
        public string Contents { get; set; } = "";
        public string Text => Contents;
        public double TextHeight { get; set; }
        public Point3d Location { get; set; }
        public AttachmentPoint Attachment { get; set; } = AttachmentPoint.TopLeft;
        /// <summary>
        /// The extents cover only the insertion point here, so GeometricExtents gives a zero-size
        /// box. In AutoCAD the extents bound the text's characters.
        /// </summary>
        protected internal override IEnumerable<Point3d> Points => new[] { Location };
        protected internal override void Move(Matrix3d m) => Location = m.Apply(Location);
    }

    public sealed class DBText : Entity
    {
        public Point3d Position { get; set; }
        public double Height { get; set; }
        public string TextString { get; set; } = "";
        /// <summary>
        /// As with MText, the extents are only the insertion point, not the box around the text
        /// that AutoCAD gives.
        /// </summary>
        protected internal override IEnumerable<Point3d> Points => new[] { Position };
        protected internal override void Move(Matrix3d m) => Position = m.Apply(Position);
    }

    public sealed class Line : Entity
    {
        public Line(Point3d start, Point3d end) { StartPoint = start; EndPoint = end; }
        public Point3d StartPoint { get; set; }
        public Point3d EndPoint { get; set; }
        protected internal override IEnumerable<Point3d> Points => new[] { StartPoint, EndPoint };
        protected internal override void Move(Matrix3d m) { StartPoint = m.Apply(StartPoint); EndPoint = m.Apply(EndPoint); }
    }

    public sealed class Circle : Entity
    {
        public Point3d Center { get; set; }
        public double Radius { get; set; }
        protected internal override IEnumerable<Point3d> Points => new[] { Center + new Vector3d(-Radius, -Radius, 0), Center + new Vector3d(Radius, Radius, 0) };
        protected internal override void Move(Matrix3d m) => Center = m.Apply(Center);
    }

    public sealed class Arc : Entity
    {
        public Point3d Center { get; set; }
        public double Radius { get; set; }
        public double StartAngle { get; set; }
        public double EndAngle { get; set; }
        public Point3d StartPoint => Center + new Vector3d(Radius * Math.Cos(StartAngle), Radius * Math.Sin(StartAngle), 0);
        public Point3d EndPoint => Center + new Vector3d(Radius * Math.Cos(EndAngle), Radius * Math.Sin(EndAngle), 0);
        /// <summary>
        /// The extents use only the two end points, so an arc that bulges past them gets a smaller
        /// box than in AutoCAD, which bounds the whole curve. For example, an arc of radius 1 from
        /// 0 to 180 degrees has height 0 here, not 1.
        /// </summary>
        protected internal override IEnumerable<Point3d> Points => new[] { StartPoint, EndPoint };
        protected internal override void Move(Matrix3d m) => Center = m.Apply(Center);
    }

    public sealed class Polyline : Entity
    {
        private List<(Point2d Point, double Bulge)> vertices = new List<(Point2d, double)>();
        public bool Closed { get; set; }
        public double Elevation { get; set; }
        public int NumberOfVertices => vertices.Count;
        /// <summary>
        /// The start and end widths are dropped, unlike AutoCAD, which stores them for each vertex.
        /// </summary>
        public void AddVertexAt(int index, Point2d pt, double bulge, double startWidth, double endWidth) => vertices.Insert(index, (pt, bulge));
        public Point2d GetPoint2dAt(int index) => vertices[index].Point;
        public double GetBulgeAt(int index) => vertices[index].Bulge;
        public void RemoveVertexAt(int index) => vertices.RemoveAt(index);
        /// <summary>
        /// Only the vertices bound the extents. Arc segments made by a bulge are left out, unlike
        /// in AutoCAD.
        /// </summary>
        protected internal override IEnumerable<Point3d> Points => vertices.Select(v => new Point3d(v.Point.X, v.Point.Y, Elevation));
        /// <summary>
        /// The Z of the displacement is ignored and Elevation is left unchanged. AutoCAD's
        /// TransformBy moves the elevation as well.
        /// </summary>
        protected internal override void Move(Matrix3d m) =>
            vertices = vertices.Select(v => { var p = m.Apply(new Point3d(v.Point.X, v.Point.Y, 0)); return (new Point2d(p.X, p.Y), v.Bulge); }).ToList();
        protected override Entity Cloned() { vertices = vertices.ToList(); return this; }
    }

    public sealed class Vertex2d : Entity
    {
        public Point3d Position { get; set; }
        public double Bulge { get; set; }
        protected internal override IEnumerable<Point3d> Points => new[] { Position };
        protected internal override void Move(Matrix3d m) => Position = m.Apply(Position);
    }

    /// <summary>A heavy polyline whose vertices are database objects of their own.</summary>
    public sealed class Polyline2d : Entity, IEnumerable
    {
        private readonly List<ObjectId> vertexIds = new List<ObjectId>();
        public bool Closed { get; set; }
        public double EndParam => Closed ? vertexIds.Count : vertexIds.Count - 1;
        public ObjectId AppendVertex(Vertex2d v) { var id = Database.Add(v); vertexIds.Add(id); return id; }
        public Point3d GetPointAtParameter(double p) => ((Vertex2d)Database.Objects[vertexIds[(int)p % vertexIds.Count].Handle]).Position;
        public IEnumerator GetEnumerator() => vertexIds.GetEnumerator();
        protected internal override IEnumerable<Point3d> Points => vertexIds.Select(id => ((Vertex2d)Database.Objects[id.Handle]).Position);
        protected internal override void Move(Matrix3d m) { foreach (var id in vertexIds) ((Vertex2d)Database.Objects[id.Handle]).Move(m); }
    }

    public class SymbolTableRecord : DBObject
    {
        public string Name { get; set; }
    }

    public sealed class LayerTableRecord : SymbolTableRecord
    {
        public Color Color { get; set; } = Color.FromColorIndex(ColorMethod.ByAci, 7);
        public LineWeight LineWeight { get; set; } = LineWeight.ByLineWeightDefault;
        public string Description { get; set; }
    }

    public sealed class RegAppTableRecord : SymbolTableRecord { }

    public class SymbolTable : DBObject
    {
        private readonly Dictionary<string, ObjectId> records = new Dictionary<string, ObjectId>(StringComparer.OrdinalIgnoreCase);
        public bool Has(string name) => name != null && records.ContainsKey(name);
        public ObjectId this[string name] => records.TryGetValue(name, out var id) ? id : throw new KeyNotFoundException(name);

        public ObjectId Add(SymbolTableRecord record)
        {
            if (string.IsNullOrEmpty(record.Name) || Has(record.Name)) throw new ArgumentException("eDuplicateRecordName");
            return records[record.Name] = Database.Add(record);
        }
    }

    public sealed class LayerTable : SymbolTable { }
    public sealed class RegAppTable : SymbolTable { }

    /// <summary>Model space: the ids of the entities in drawing order.</summary>
    public sealed class BlockTableRecord : SymbolTableRecord, IEnumerable
    {
        internal readonly List<ObjectId> Entities = new List<ObjectId>();

        public ObjectId AppendEntity(Entity entity)
        {
            var id = Database.Add(entity);
            Entities.Add(id);
            Database.OnAppended(entity);
            return id;
        }

        public IEnumerator GetEnumerator() => Entities.Where(id => !id.IsErased).ToList().GetEnumerator();
    }

    public sealed class ViewTableRecord : DBObject
    {
        public Point2d CenterPoint { get; set; }
        public double Width { get; set; } = 400;
        public double Height { get; set; } = 300;
        public Vector3d ViewDirection { get; set; } = new Vector3d(0, 0, 1);
        public double ViewTwist { get; set; }
    }

    public class ObjectEventArgs : EventArgs
    {
        public ObjectEventArgs(DBObject o) { DBObject = o; }
        public DBObject DBObject { get; }
    }

    public delegate void ObjectEventHandler(object sender, ObjectEventArgs e);

    public class Transaction : IDisposable
    {
        private readonly Database db;
        internal Transaction(Database db) { this.db = db; }

        public DBObject GetObject(ObjectId id, OpenMode mode)
        {
            if (id.Database != db || !db.Objects.TryGetValue(id.Handle, out var o)) throw new InvalidOperationException("eInvalidInput");
            if (o.IsErased) throw new InvalidOperationException("eWasErased");
            o.IsWriteEnabled = mode == OpenMode.ForWrite;
            return o;
        }

        /// <summary>The object is in the database from the moment it is added to a table or block.</summary>
        public void AddNewlyCreatedDBObject(DBObject obj, bool add) { }
        public void Commit() { }
        /// <summary>
        /// Disposing an uncommitted transaction undoes nothing here, because every change is
        /// already in the drawing. AutoCAD aborts and rolls back a transaction that is disposed
        /// without Commit.
        /// </summary>
        public void Dispose() { }
    }

    public sealed class OpenCloseTransaction : Transaction
    {
        internal OpenCloseTransaction(Database db) : base(db) { }
    }

    public sealed class TransactionManager
    {
        private readonly Database db;
        internal TransactionManager(Database db) { this.db = db; }
        public Transaction StartTransaction() => new Transaction(db);
        public OpenCloseTransaction StartOpenCloseTransaction() => new OpenCloseTransaction(db);
    }

    public static class SymbolUtilityServices
    {
        public static ObjectId GetBlockModelSpaceId(Database db) => db.ModelSpace.ObjectId;
    }

    public sealed class Database : IDisposable
    {
        internal readonly Dictionary<long, DBObject> Objects = new Dictionary<long, DBObject>();
        private long next = 1;
        internal readonly BlockTableRecord ModelSpace;
        internal readonly RegAppTable RegApps;
        private readonly LayerTable layers;

        /// <summary>
        /// Both arguments are ignored: every database gets model space, layer 0 and the layer and
        /// regapp tables. In AutoCAD, passing false for buildDefaultDrawing gives an empty
        /// database.
        /// </summary>
        public Database(bool buildDefaultDrawing, bool noDocument)
        {
            ModelSpace = new BlockTableRecord { Name = "*Model_Space" };
            Add(ModelSpace);
            Add(layers = new LayerTable());
            Add(RegApps = new RegAppTable());
            Clayer = layers.Add(new LayerTableRecord { Name = "0" });
            TransactionManager = new TransactionManager(this);
        }

        public TransactionManager TransactionManager { get; }
        public ObjectId LayerTableId => layers.ObjectId;
        public ObjectId RegAppTableId => RegApps.ObjectId;
        public ObjectId Clayer { get; set; }
        public event ObjectEventHandler ObjectAppended;

        internal ObjectId Add(DBObject o)
        {
            o.ObjectId = new ObjectId(this, next++);
            Objects[o.ObjectId.Handle] = o;
            return o.ObjectId;
        }

        internal void OnAppended(DBObject o) => ObjectAppended?.Invoke(this, new ObjectEventArgs(o));

        /// <summary>Copies the model space entities of <paramref name="source"/> into this drawing.</summary>
        public void Insert(Matrix3d transform, Database source, bool preserveSource)
        {
            // preserveSource is ignored. Missing layers are created by name only, with the default
            // colour and lineweight, rather than copied from the source's layer records as AutoCAD
            // does.
            foreach (ObjectId id in source.ModelSpace)
            {
                var copy = ((Entity)source.Objects[id.Handle]).CopyTo();
                if (!layers.Has(copy.Layer)) layers.Add(new LayerTableRecord { Name = copy.Layer });
                copy.Move(transform);
                ModelSpace.AppendEntity(copy);
            }
        }

        /// <summary>Reads the ENTITIES section of an ASCII DXF file: POINT, LINE, CIRCLE, ARC, TEXT, MTEXT, LWPOLYLINE.</summary>
        public void DxfIn(string fileName, string logFileName)
        {
            // logFileName is ignored and no log is written. Sections other than ENTITIES, and
            // entity types not listed, are skipped without error. Layers named by group 8 get no
            // layer record. AutoCAD's DxfIn reads the whole file, tables included.
            var lines = File.ReadAllLines(fileName);
            var pairs = new List<(int Code, string Value)>();
            for (int i = 0; i + 1 < lines.Length; i += 2)
                pairs.Add((int.Parse(lines[i].Trim(), CultureInfo.InvariantCulture), lines[i + 1].Trim()));
            int at = pairs.FindIndex(p => p.Code == 2 && p.Value == "ENTITIES");
            if (at < 0) throw new InvalidDataException("eDxfReadError: no ENTITIES section");
            for (int i = at + 1; i < pairs.Count && pairs[i].Value != "ENDSEC";)
            {
                string type = pairs[i].Value;
                var group = new List<(int Code, string Value)>();
                for (i++; i < pairs.Count && pairs[i].Code != 0; i++) group.Add(pairs[i]);
                var entity = ReadEntity(type, group);
                if (entity == null) continue;
                entity.Layer = Text(group, 8) ?? "0";
                if (group.Any(g => g.Code == 62)) entity.ColorIndex = (short)Number(group, 62);
                ModelSpace.AppendEntity(entity);
            }
        }

        private static string Text(List<(int Code, string Value)> g, int code) => g.Where(p => p.Code == code).Select(p => p.Value).FirstOrDefault();
        private static double Number(List<(int Code, string Value)> g, int code) => double.Parse(Text(g, code) ?? "0", CultureInfo.InvariantCulture);
        private static Point3d At(List<(int Code, string Value)> g, int code) => new Point3d(Number(g, code), Number(g, code + 10), Number(g, code + 20));

        private static Entity ReadEntity(string type, List<(int Code, string Value)> g)
        {
            switch (type)
            {
                case "POINT": return new DBPoint(At(g, 10));
                case "LINE": return new Line(At(g, 10), At(g, 11));
                case "CIRCLE": return new Circle { Center = At(g, 10), Radius = Number(g, 40) };
                case "ARC": return new Arc { Center = At(g, 10), Radius = Number(g, 40), StartAngle = Number(g, 50) * Math.PI / 180, EndAngle = Number(g, 51) * Math.PI / 180 };
                case "TEXT": return new DBText { Position = At(g, 10), Height = Number(g, 40), TextString = Text(g, 1) ?? "" };
                case "MTEXT": return new MText { Location = At(g, 10), TextHeight = Number(g, 40), Contents = string.Concat(g.Where(p => p.Code == 3).Select(p => p.Value)) + (Text(g, 1) ?? "") };
                case "LWPOLYLINE":
                    var pl = new Polyline { Closed = ((int)Number(g, 70) & 1) != 0, Elevation = Number(g, 38) };
                    for (int k = 0; k < g.Count; k++)
                    {
                        if (g[k].Code != 10) continue;
                        double x = double.Parse(g[k].Value, CultureInfo.InvariantCulture), y = 0, bulge = 0;
                        for (int j = k + 1; j < g.Count && g[j].Code != 10; j++)
                        {
                            if (g[j].Code == 20) y = double.Parse(g[j].Value, CultureInfo.InvariantCulture);
                            if (g[j].Code == 42) bulge = double.Parse(g[j].Value, CultureInfo.InvariantCulture);
                        }
                        pl.AddVertexAt(pl.NumberOfVertices, new Point2d(x, y), bulge, 0, 0);
                    }
                    return pl;
                default: return null;
            }
        }

        public void Dispose() { }
    }
}

namespace Autodesk.AutoCAD.EditorInput
{
    public enum PromptStatus { None = 5000, Error = -5001, Cancel = -5002, OK = 5100, Keyword = -5005 }

    public class PromptResult
    {
        internal PromptResult(PromptStatus status, string text) { Status = status; StringResult = text; }
        public PromptStatus Status { get; }
        public string StringResult { get; }
    }

    public sealed class SelectionSet
    {
        private readonly ObjectId[] ids;
        internal SelectionSet(ObjectId[] ids) { this.ids = ids; }
        public ObjectId[] GetObjectIds() => (ObjectId[])ids.Clone();
    }

    public sealed class PromptSelectionResult
    {
        internal PromptSelectionResult(PromptStatus status, SelectionSet value) { Status = status; Value = value; }
        public PromptStatus Status { get; }
        public SelectionSet Value { get; }
    }

    public sealed class Keywords
    {
        internal readonly List<string> Global = new List<string>();
        public string Default { get; set; }
        /// <summary>
        /// Only the global name is kept, so the prompt text and the matching both use global names.
        /// AutoCAD shows the display names and also matches the local ones.
        /// </summary>
        public void Add(string globalName, string localName, string displayName) => Global.Add(globalName);
    }

    public sealed class PromptKeywordOptions
    {
        public PromptKeywordOptions(string message) { Message = message; }
        public string Message { get; }
        public bool AppendKeywordsToMessage { get; set; } = true;
        public bool AllowNone { get; set; }
        public Keywords Keywords { get; } = new Keywords();
    }

    /// <summary>Messages go to standard output; each prompt reads one line of standard input.</summary>
    public sealed class Editor
    {
        private readonly Document document;
        private ViewTableRecord view = new ViewTableRecord();
        internal Editor(Document document) { this.document = document; }

        /// <summary>The pick-first set; the host sets it before running a command.</summary>
        public ObjectId[] ImpliedSelection { get; set; } = new ObjectId[0];

        public void WriteMessage(string message) { Console.Write(message); Console.Out.Flush(); }

        private static string ReadAnswer(string prompt)
        {
            Console.Write(prompt);
            Console.Out.Flush();
            return Console.In.ReadLine();
        }

        public PromptResult GetString(string prompt)
        {
            var line = ReadAnswer(prompt);
            return line == null ? new PromptResult(PromptStatus.Cancel, "") : new PromptResult(PromptStatus.OK, line.Trim());
        }

        public PromptResult GetKeywords(PromptKeywordOptions options)
        {
            var line = ReadAnswer(options.Message + (options.AppendKeywordsToMessage ? " [" + string.Join("/", options.Keywords.Global) + "]" : ""));
            if (line == null) return new PromptResult(PromptStatus.Cancel, "");
            line = line.Trim();
            if (line.Length == 0)
                return options.AllowNone ? new PromptResult(PromptStatus.None, options.Keywords.Default ?? "") : new PromptResult(PromptStatus.Error, "");
            var match = options.Keywords.Global.FirstOrDefault(k => k.StartsWith(line, StringComparison.OrdinalIgnoreCase));
            return match != null ? new PromptResult(PromptStatus.OK, match) : new PromptResult(PromptStatus.Error, line);
        }

        public PromptSelectionResult SelectImplied()
        {
            var ids = ImpliedSelection.Where(id => id.IsValid && !id.IsErased).ToArray();
            return ids.Length == 0 ? new PromptSelectionResult(PromptStatus.Error, null) : new PromptSelectionResult(PromptStatus.OK, new SelectionSet(ids));
        }

        public void Regen() { }

        public ViewTableRecord GetCurrentView() => new ViewTableRecord { CenterPoint = view.CenterPoint, Width = view.Width, Height = view.Height, ViewDirection = view.ViewDirection, ViewTwist = view.ViewTwist };
        public void SetCurrentView(ViewTableRecord v) => view = v;
    }
}

namespace Autodesk.AutoCAD.ApplicationServices
{
    public class CommandEventArgs : EventArgs
    {
        public CommandEventArgs(string globalCommandName) { GlobalCommandName = globalCommandName; }
        public string GlobalCommandName { get; }
    }

    public delegate void CommandEventHandler(object sender, CommandEventArgs e);

    public sealed class DocumentLock : IDisposable
    {
        public void Dispose() { }
    }

    public sealed class Document
    {
        internal Document(string name)
        {
            Name = name;
            Database = new Database(true, false);
            Editor = new Editor(this);
        }

        public string Name { get; }
        public Database Database { get; }
        public Editor Editor { get; }
        public event CommandEventHandler CommandEnded;
        public event CommandEventHandler CommandCancelled;

        /// <summary>
        /// This lock does nothing and guards nothing. In AutoCAD the document stays locked until
        /// the lock is disposed.
        /// </summary>
        public DocumentLock LockDocument() => new DocumentLock();

        /// <summary>The stand-in has no command line of its own: the queued string is echoed.</summary>
        public void SendStringToExecute(string command, bool activate, bool wrapUpInactiveDoc, bool echoCommand)
        {
            Console.WriteLine("[command] " + command);
        }

        /// <summary>Raised by the host when a command it ran ends or is cancelled.</summary>
        public void EndCommand(string globalName, bool cancelled)
        {
            (cancelled ? CommandCancelled : CommandEnded)?.Invoke(this, new CommandEventArgs(globalName));
        }
    }

    public class DocumentCollectionEventArgs : EventArgs
    {
        public DocumentCollectionEventArgs(Document document) { Document = document; }
        public Document Document { get; }
    }

    public delegate void DocumentCollectionEventHandler(object sender, DocumentCollectionEventArgs e);

    public sealed class DocumentCollection : IEnumerable
    {
        private readonly List<Document> documents = new List<Document>();
        public Document MdiActiveDocument { get; private set; }
        public event DocumentCollectionEventHandler DocumentActivated;

        /// <summary>Opens a new empty drawing and makes it active.</summary>
        public Document Add(string name)
        {
            var d = new Document(name);
            documents.Add(d);
            MdiActiveDocument = d;
            DocumentActivated?.Invoke(this, new DocumentCollectionEventArgs(d));
            return d;
        }

        public IEnumerator GetEnumerator() => documents.ToList().GetEnumerator();
    }

    public static class Application
    {
        public static DocumentCollection DocumentManager => Core.Application.DocumentManager;
        public static object GetSystemVariable(string name) => Core.Application.GetSystemVariable(name);
        public static void SetSystemVariable(string name, object value) => Core.Application.SetSystemVariable(name, value);
        public static DialogResult ShowModalDialog(Form form) => Core.Application.ShowModalDialog(form);
    }
}

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    public static class Application
    {
        /// <summary>
        /// Only these three system variables exist, and reading or setting any other name throws,
        /// although AutoCAD has many more. SetSystemVariable stores any value without the type or
        /// range checks that AutoCAD makes.
        /// </summary>
        private static readonly Dictionary<string, object> variables = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
        {
            { "FILEDIA", 1 }, { "PDMODE", 0 }, { "PDSIZE", 0.0 },
        };

        /// <summary>The CAD opens with one empty drawing.</summary>
        public static DocumentCollection DocumentManager { get; } = NewManager();
        private static DocumentCollection NewManager() { var m = new DocumentCollection(); m.Add("Drawing1.dwg"); return m; }

        public static event EventHandler Idle;

        /// <summary>Raised by the host when it has nothing else to do.</summary>
        public static void RaiseIdle() => Idle?.Invoke(null, EventArgs.Empty);

        public static object GetSystemVariable(string name) =>
            variables.TryGetValue(name, out var v) ? v : throw new ArgumentException("eInvalidInput: " + name);

        public static void SetSystemVariable(string name, object value)
        {
            if (!variables.ContainsKey(name)) throw new ArgumentException("eInvalidInput: " + name);
            variables[name] = value;
        }

        public static DialogResult ShowModalDialog(Form form) => form.ShowDialog();
    }
}

namespace Autodesk.AutoCAD.Windows
{
    [Flags]
    public enum PaletteSetStyles { ShowPropertiesMenu = 2, ShowAutoHideButton = 4, ShowCloseButton = 8 }

    [Flags]
    public enum DockSides { None = 0, Left = 0x1000, Right = 0x2000, Top = 0x4000, Bottom = 0x8000 }

    /// <summary>A palette set floats as a plain window holding the added controls.</summary>
    public sealed class PaletteSet
    {
        private readonly Form window;

        /// <summary>
        /// The name becomes the window title. The Guid, which AutoCAD uses to restore the palette's
        /// layout between sessions, is ignored.
        /// </summary>
        public PaletteSet(string name, Guid id)
        {
            window = new Form { Text = name, ShowInTaskbar = false, Size = new System.Drawing.Size(300, 400) };
        }

        /// <summary>
        /// Style, DockEnabled and Dock are only stored and never change the window, which always
        /// floats.
        /// </summary>
        public PaletteSetStyles Style { get; set; }
        public DockSides DockEnabled { get; set; }
        public DockSides Dock { get; set; } = DockSides.None;
        public System.Drawing.Size MinimumSize { get => window.MinimumSize; set => window.MinimumSize = value; }
        public System.Drawing.Size Size { get => window.Size; set => window.Size = value; }
        public bool Visible { get => window.Visible; set { if (value) window.Show(); else window.Hide(); } }

        /// <summary>
        /// The name is ignored and each control fills the whole window, so a second control
        /// overlaps the first. In AutoCAD each added control gets its own tab.
        /// </summary>
        public void Add(string name, Control control)
        {
            control.Dock = DockStyle.Fill;
            window.Controls.Add(control);
        }
    }
}
