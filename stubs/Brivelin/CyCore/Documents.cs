// Plain stand-in for the Brivelin.CyCore CAD framework (not rebuilt): keeps the state the program
// reads back and draws nothing. This file: the document manager and the document with its views,
// objects, selection, undo manager and tool stack. Written for this project from the callers in
// Brivelin.CyApp.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Serialization;
using Brivelin.CyCore.Tools;
using Brivelin.CyGUI.Base;
using Brivelin.CyUtil;
using Brivelin.CyUtil.IO;

namespace Brivelin.CyCore
{
    public class DocumentEventArgs : EventArgs
    {
        public DocumentEventArgs(Document document)
        {
            Document = document;
        }

        public Document Document { get; private set; }
    }

    public delegate void DocumentEventHandler(DocumentEventArgs e);

    /// <summary>
    /// Creates, opens, saves and closes documents and opens their views (through the main window's
    /// CreateView).
    /// </summary>
    public interface IDocumentManager
    {
        /// <summary>
        /// Raised after a document was read from a file and its first view opened.
        /// </summary>
        event DocumentEventHandler DocumentLoaded;

        /// <summary>
        /// Raised after a document was written to a file.
        /// </summary>
        event DocumentEventHandler DocumentWritten;

        Document NewDocument();

        Document OpenDocument(IWin32Window owner);

        Document OpenDocument(string fileName);

        bool SaveDocument(IWin32Window owner, bool saveAs);

        void SaveAllDocuments(IWin32Window owner);

        void CloseDocument(IWin32Window owner);

        IView New2DView();

        IView New3DView();

        IView New3DFullscreenView();

        List<string> EmergencySaveAllDocuments();
    }

    /// <summary>
    /// Documents are files written by the registered loaders and writers (IOManager): a new or
    /// opened document gets a 2D view; the document commands act on the active document. Open and
    /// Save without a name show the plain file dialogs.
    /// </summary>
    internal class DocumentManager : IDocumentManager
    {
        private int newDocumentCount;

        public event DocumentEventHandler DocumentLoaded;

        public event DocumentEventHandler DocumentWritten;

        /// <summary>
        /// A new document "DrawingN" with a 2D view.
        /// </summary>
        public Document NewDocument()
        {
            newDocumentCount++;
            Document document = new Document("Drawing" + newDocumentCount);
            Open(document);
            return document;
        }

        /// <summary>
        /// Asks for a file and opens it; null when the dialog is cancelled.
        /// </summary>
        public Document OpenDocument(IWin32Window owner)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = Filter(r => r.Loaders.ConvertAll(l => l.Extensions));
                if (IOManager.MRUPaths.Count > 0)
                    dialog.InitialDirectory = IOManager.MRUPaths[0];
                if (dialog.ShowDialog(owner) != DialogResult.OK)
                    return null;
                return OpenDocument(dialog.FileName);
            }
        }

        /// <summary>
        /// Opens the file with the drawing or symbol loader of its extension, or activates the
        /// document when it is open already.
        /// </summary>
        public Document OpenDocument(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                throw new BaseArgumentNullException("fileName");
            string fullName = Path.GetFullPath(fileName);
            Document open = Application.DocList.Find(d => string.Equals(d.DocumentFileName, fullName, StringComparison.OrdinalIgnoreCase));
            if (open != null)
            {
                Form view = open.Views.Count > 0 ? open.Views[0] as Form : null;
                if (view != null)
                    view.Activate();
                return open;
            }
            ICyFileLoader loader = IOManager.IORegistry[CyFileType.Drawing].FindLoader(fullName) ?? IOManager.IORegistry[CyFileType.Symbol].FindLoader(fullName);
            if (loader == null)
                throw new BaseArgumentException("No loader is registered for " + fullName, "fileName");
            Document document = loader.Load(fullName) as Document;
            if (document == null)
                throw new BaseInvalidOperationException("The loader of " + fullName + " gave no document.");
            IOManager.AddMRUPath(Path.GetDirectoryName(fullName));
            Open(document);
            if (DocumentLoaded != null)
                DocumentLoaded(new DocumentEventArgs(document));
            return document;
        }

        /// <summary>
        /// Saves the active document; false when there is none or the dialog is cancelled.
        /// </summary>
        public bool SaveDocument(IWin32Window owner, bool saveAs)
        {
            Document document = Application.ActiveDocument;
            return document != null && Save(document, owner, saveAs);
        }

        public void SaveAllDocuments(IWin32Window owner)
        {
            foreach (Document document in Application.DocList.ToArray())
                Save(document, owner, false);
        }

        /// <summary>
        /// Closes the active document's views; the document closes with its last view.
        /// </summary>
        public void CloseDocument(IWin32Window owner)
        {
            Document document = Application.ActiveDocument;
            if (document == null)
                return;
            foreach (IView view in document.Views.ToArray())
            {
                if (Application.MDIParent != null)
                    Application.MDIParent.CloseView(view);
            }
            if (document.Views.Count == 0 && Application.DocList.Contains(document))
            {
                Application.RemoveDocument(document);
                Application.NotifyMainWindow(w => w.UpdateUI());
            }
        }

        public IView New2DView()
        {
            Document document = Application.ActiveDocument;
            return document == null ? null : CreateView(document, new ViewMan2D(document), false);
        }

        public IView New3DView()
        {
            Document document = Application.ActiveDocument;
            return document == null ? null : CreateView(document, new ViewMan3D(document), false);
        }

        /// <summary>
        /// Opens a full-screen 3D view of the active document; returns when it was closed again.
        /// </summary>
        public IView New3DFullscreenView()
        {
            Document document = Application.ActiveDocument;
            return document == null ? null : CreateView(document, new ViewMan3D(document), true);
        }

        /// <summary>
        /// Writes every open document into the temporary folder; the paths written (an empty
        /// string for a document that could not be written).
        /// </summary>
        public List<string> EmergencySaveAllDocuments()
        {
            List<string> saved = new List<string>();
            foreach (Document document in Application.DocList.ToArray())
            {
                try
                {
                    ICyFileWriter writer = IOManager.IORegistry[CyFileType.Drawing].Writers.Find(w => true) ?? new DocumentWriter();
                    string name = string.Join("_", (document.DocumentName ?? "Document").Split(Path.GetInvalidFileNameChars()));
                    string path = Path.Combine(Path.GetTempPath(), name + ".emergency" + writer.Extensions[0]);
                    writer.Write(document, path);
                    saved.Add(path);
                }
                catch (Exception exception)
                {
                    Logging.Log(this, "EmergencySaveAllDocuments", exception, LoggingType.Error);
                    saved.Add(string.Empty);
                }
            }
            return saved;
        }

        private void Open(Document document)
        {
            Application.AddDocument(document);
            CreateView(document, new ViewMan2D(document), false);
            Application.NotifyMainWindow(w => w.UpdateUI());
        }

        private static IView CreateView(Document document, ViewMan viewMan, bool fullscreen)
        {
            if (Application.MDIParent == null)
                return null;
            BFoil foil = Application.ActiveDocument == document && Application.ActiveFoil != null ? Application.ActiveFoil : document.DrawingFoil;
            return Application.MDIParent.CreateView(document, viewMan, foil, fullscreen);
        }

        private bool Save(Document document, IWin32Window owner, bool saveAs)
        {
            string path = document.DocumentFileName;
            if (saveAs || string.IsNullOrEmpty(path))
            {
                using (SaveFileDialog dialog = new SaveFileDialog())
                {
                    dialog.Filter = Filter(r => r.Writers.ConvertAll(w => w.Extensions));
                    dialog.FileName = document.DocumentName;
                    if (dialog.ShowDialog(owner) != DialogResult.OK)
                        return false;
                    path = Path.GetFullPath(dialog.FileName);
                }
            }
            ICyFileWriter writer = IOManager.IORegistry[CyFileType.Drawing].FindWriter(path) ?? IOManager.IORegistry[CyFileType.Symbol].FindWriter(path)
                ?? IOManager.IORegistry[CyFileType.Drawing].Writers.Find(w => true);
            if (writer == null)
                throw new BaseInvalidOperationException("No document writer is registered.");
            writer.Write(document, path);
            document.DocumentFileName = path;
            IOManager.AddMRUPath(Path.GetDirectoryName(path));
            if (DocumentWritten != null)
                DocumentWritten(new DocumentEventArgs(document));
            Application.NotifyMainWindow(w => w.UpdateTitleBar());
            return true;
        }

        // "Documents (*.cyd;*.cys)|*.cyd;*.cys|All files (*.*)|*.*" from the drawing and symbol registrations.
        private static string Filter(Func<IORegister, List<string[]>> extensionsOf)
        {
            List<string> patterns = new List<string>();
            foreach (CyFileType type in new[] { CyFileType.Drawing, CyFileType.Symbol })
            {
                foreach (string[] extensions in extensionsOf(IOManager.IORegistry[type]))
                    patterns.AddRange(Array.ConvertAll(extensions, e => "*" + e));
            }
            string joined = string.Join(";", patterns);
            return (patterns.Count > 0 ? "Documents (" + joined + ")|" + joined + "|" : string.Empty) + "All files (*.*)|*.*";
        }
    }

    /// <summary>
    /// A drawing: its name and file, its objects (the document group holds the internal foil with
    /// the viewpoints, the drawing foil and the views' foils), its views and view managers, the
    /// selection, the undo manager and the tool stack. Commands on the selection are recorded in
    /// LastCall.
    /// </summary>
    public class Document
    {
        /// <summary>
        /// Stands between the document's name and the view's name in a view's title.
        /// </summary>
        public static readonly string docNameViewNameSeperator = " - ";

        private readonly List<ViewMan> viewMans = new List<ViewMan>();

        public Document(string documentName)
        {
            DocumentName = documentName;
            DocUndoManager = new UndoManager(this);
            ToolStack = new ToolStack();
            Views = new List<IView>();
            SelectedObjects = new BaseObjectCollList();
            Properties = new DocumentProperties();
            DocumentGroup = new BGroup(this);
            InternalFoil = new BFoilInternal(this);
            DrawingFoil = new BFoil(this);
            DrawingFoil.IsSelectable = true;
            DrawingFoil.Props.ObjectName = "Foil 1";
            DocumentGroup.BaseObjectList.Add(InternalFoil);
            DocumentGroup.BaseObjectList.Add(DrawingFoil);
        }

        public string DocumentName { get; set; }

        /// <summary>
        /// The full path of the document's file, or null before it was saved.
        /// </summary>
        public string DocumentFileName { get; set; }

        public UndoManager DocUndoManager { get; private set; }

        public ToolStack ToolStack { get; private set; }

        public BGroup DocumentGroup { get; private set; }

        /// <summary>
        /// The foil that holds the document's viewpoints.
        /// </summary>
        public BFoilInternal InternalFoil { get; private set; }

        /// <summary>
        /// The foil new views draw on.
        /// </summary>
        public BFoil DrawingFoil { get; private set; }

        public List<IView> Views { get; private set; }

        public BaseObjectCollList SelectedObjects { get; private set; }

        /// <summary>
        /// True when exactly one object, a group, is selected.
        /// </summary>
        public bool SelectedObjectsAreOneGroup
        {
            get { return SelectedObjects.Count == 1 && SelectedObjects[0] is BGroup; }
        }

        public DocumentProperties Properties { get; private set; }

        /// <summary>
        /// The last command handed to the document (its name and the program's arguments).
        /// </summary>
        public CommandCall LastCall { get; private set; }

        /// <summary>
        /// Shows the document's properties.
        /// </summary>
        public DialogResult ShowDialog(IWin32Window owner)
        {
            return Properties.ShowDialog(owner, DialogCreateFlags.AddDefaultButton | DialogCreateFlags.AddCancelButton);
        }

        /// <summary>
        /// What may be done with all selected objects (0 without a selection).
        /// </summary>
        public Modifications GetSelectedObjectsModifications()
        {
            if (SelectedObjects.Count == 0)
                return 0;
            Modifications allowed = (Modifications)(-1);
            foreach (IBaseObject selected in SelectedObjects)
                allowed &= selected.AllowedModifications;
            return allowed;
        }

        public void CutSelection()
        {
            Change("CutSelection");
        }

        public void CopySelection()
        {
            Record("CopySelection");
        }

        public void Paste(IView view, bool atSelectionPoint)
        {
            Change("Paste", view, atSelectionPoint);
        }

        public void DeleteSelectedObjects()
        {
            Change("DeleteSelectedObjects");
        }

        public void MoveSelection(IView view, bool atPoint)
        {
            Change("MoveSelection", view, atPoint);
        }

        public void RotateSelectionInViewPlane(IView view, bool atPoint)
        {
            Change("RotateSelectionInViewPlane", view, atPoint);
        }

        public void RotateSelection(IView view, AxisType axis, bool atPoint)
        {
            Change("RotateSelection", view, axis, atPoint);
        }

        public void GroupSelectedObjects(IView view)
        {
            Change("GroupSelectedObjects", view);
        }

        public void UngroupSelectedObjects(IView view)
        {
            Change("UngroupSelectedObjects", view);
        }

        /// <summary>
        /// Takes the object out of every view manager of the document.
        /// </summary>
        public void ViewManRemove(BaseObject baseObject, bool update)
        {
            foreach (ViewMan viewMan in viewMans)
                viewMan.Remove(baseObject);
        }

        /// <summary>
        /// Puts the object into every view manager of the document.
        /// </summary>
        public void ViewManInsert(BaseObject baseObject, bool update)
        {
            foreach (ViewMan viewMan in viewMans)
                viewMan.Insert(baseObject);
        }

        public void AddViewMan(ViewMan viewMan)
        {
            if (!viewMans.Contains(viewMan))
                viewMans.Add(viewMan);
        }

        /// <summary>
        /// Adds a view's foil to the document group.
        /// </summary>
        public void AddFoil(BView viewFoil, bool update)
        {
            if (viewFoil != null && !DocumentGroup.BaseObjectList.Contains(viewFoil))
                DocumentGroup.BaseObjectList.Add(viewFoil);
        }

        /// <summary>
        /// The object with that id anywhere in the document, or null.
        /// </summary>
        public BaseObject FindBaseObjectByGuid(Guid guid)
        {
            return DocumentGroup.Find(guid);
        }

        /// <summary>
        /// Takes a closed view out: the view, its view manager and its foil.
        /// </summary>
        internal void RemoveView(IView view)
        {
            Views.Remove(view);
            ViewMap viewMap = view.ViewMap as ViewMap;
            if (viewMap == null)
                return;
            viewMans.Remove(viewMap.ViewMan);
            if (viewMap.ViewFoil != null)
                DocumentGroup.BaseObjectList.Remove(viewMap.ViewFoil);
        }

        internal void Record(string name, params object[] arguments)
        {
            LastCall = new CommandCall(name, arguments);
        }

        // A command that changes the document: recorded, and a step its undo manager can undo.
        private void Change(string name, params object[] arguments)
        {
            Record(name, arguments);
            DocUndoManager.Add(name);
        }

        public override string ToString()
        {
            return DocumentName;
        }
    }

    /// <summary>
    /// The document's own data shown by Document.ShowDialog.
    /// </summary>
    public class DocumentProperties : CyDialogObject
    {
        public string Title { get; set; }

        public string Author { get; set; }

        public string Comment { get; set; }
    }

    /// <summary>
    /// Counts the undo and redo steps asked for, keeps the names of the steps that can be undone
    /// and redone (the latest first) and knows whether its document is the active one. The main
    /// window's undo and redo lists show the active document's steps: its undo manager tells the
    /// main window of each step added, undone and redone.
    /// </summary>
    public class UndoManager
    {
        private readonly Document document;
        private readonly List<string> undoSteps = new List<string>();
        private readonly List<string> redoSteps = new List<string>();

        internal UndoManager(Document document)
        {
            this.document = document;
        }

        public int UndoCount { get; private set; }

        public int RedoCount { get; private set; }

        public bool IsActive { get; private set; }

        /// <summary>
        /// Undoes the latest step, which becomes the first one to redo.
        /// </summary>
        public void Undo()
        {
            UndoCount++;
            Move(undoSteps, redoSteps, w => w.RemoveFromUndoListBox(0), w => w.AddToRedoListBox(redoSteps[0]));
        }

        public void Redo()
        {
            RedoCount++;
            Move(redoSteps, undoSteps, w => w.RemoveFromRedoListBox(0), w => w.AddToUndoListBox(undoSteps[0]));
        }

        public void Activate()
        {
            IsActive = true;
        }

        public void Deactivate()
        {
            IsActive = false;
        }

        /// <summary>
        /// A new step: it can be undone, and nothing can be redone any more.
        /// </summary>
        internal void Add(string step)
        {
            undoSteps.Insert(0, step);
            redoSteps.Clear();
            Tell(w =>
            {
                w.ClearRedoListBox();
                w.AddToUndoListBox(step);
            });
        }

        /// <summary>
        /// Fills the main window's lists with the steps of the document's undo manager (empties
        /// them for none).
        /// </summary>
        internal static void Show(IMDIParent window, Document document)
        {
            window.ClearUndoListBox();
            window.ClearRedoListBox();
            if (document == null)
                return;
            UndoManager manager = document.DocUndoManager;
            for (int i = manager.undoSteps.Count - 1; i >= 0; i--)
                window.AddToUndoListBox(manager.undoSteps[i]);
            for (int i = manager.redoSteps.Count - 1; i >= 0; i--)
                window.AddToRedoListBox(manager.redoSteps[i]);
        }

        private void Move(List<string> from, List<string> to, Action<IMDIParent> removed, Action<IMDIParent> added)
        {
            if (from.Count == 0)
                return;
            to.Insert(0, from[0]);
            from.RemoveAt(0);
            Tell(removed);
            Tell(added);
        }

        // The main window shows the steps of the active document only.
        private void Tell(Action<IMDIParent> call)
        {
            if (Application.ActiveDocument == document)
                Application.NotifyMainWindow(call);
        }
    }

    /// <summary>
    /// The tools pushed on a document, the last one on top.
    /// </summary>
    public class ToolStack
    {
        private readonly List<Tool> tools = new List<Tool>();

        public IList<Tool> Tools
        {
            get { return tools.AsReadOnly(); }
        }

        /// <summary>
        /// The tool on top, or null.
        /// </summary>
        public Tool Top
        {
            get { return tools.Count == 0 ? null : tools[tools.Count - 1]; }
        }

        /// <summary>
        /// Puts the tool on top; activate: whether it starts at once.
        /// </summary>
        public void Push(Tool tool, bool activate)
        {
            if (tool == null)
                throw new BaseArgumentNullException("tool");
            tools.Add(tool);
            tool.IsActive = activate;
        }

        /// <summary>
        /// Aborts every tool and empties the stack.
        /// </summary>
        public void AbortAllTools()
        {
            foreach (Tool tool in tools)
            {
                tool.IsActive = false;
                tool.IsAborted = true;
            }
            tools.Clear();
        }
    }
}
