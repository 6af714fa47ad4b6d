// Stand-in for the CAD host's application library (IntelliCAD.*). It is a thin face over the
// in-memory host in IcCoreMgd_24, so both libraries share one document manager and Idle event.
// No CAD program runs here; only the members that the loader calls are present.
using System;
using Host = Autodesk.AutoCAD.ApplicationServices;

namespace IntelliCAD.EditorInput
{
    public enum PromptStatus { None = 5000, Error = -5001, Cancel = -5002, OK = 5100 }

    public sealed class PromptResult
    {
        internal PromptResult(PromptStatus status, string text) { Status = status; StringResult = text; }
        public PromptStatus Status { get; }
        public string StringResult { get; }
    }

    public sealed class Editor
    {
        private readonly Autodesk.AutoCAD.EditorInput.Editor editor;
        internal Editor(Autodesk.AutoCAD.EditorInput.Editor editor) { this.editor = editor; }
        public void WriteMessage(string message) => editor.WriteMessage(message);

        public PromptResult GetString(string prompt)
        {
            var r = editor.GetString(prompt);
            return new PromptResult((PromptStatus)(int)r.Status, r.StringResult);
        }
    }
}

namespace IntelliCAD.ApplicationServices
{
    public sealed class Document
    {
        internal Document(Host.Document document) { Editor = new EditorInput.Editor(document.Editor); }
        public EditorInput.Editor Editor { get; }
    }

    public sealed class DocumentCollection
    {
        public Document MdiActiveDocument
        {
            get
            {
                var d = Host.Core.Application.DocumentManager.MdiActiveDocument;
                return d == null ? null : new Document(d);
            }
        }
    }
}

namespace IntelliCAD.ApplicationServices.Core
{
    public static class Application
    {
        public static event EventHandler Idle
        {
            add => Host.Core.Application.Idle += value;
            remove => Host.Core.Application.Idle -= value;
        }

        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();
    }
}
