// Plain stand-in for the Brivelin.CyCore CAD framework (not rebuilt): keeps the state the program
// reads back and draws nothing. This file: the application object, the two interfaces the
// program's windows implement and the record of a call handed to the framework. Written for this
// project from the callers in Brivelin.CyApp.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyCore.Printing;
using Brivelin.CyCore.Settings;
using Brivelin.CyGUI.Base;
using Brivelin.CyUtil;

namespace Brivelin.CyCore
{
    /// <summary>
    /// A call handed to the framework, kept as its name and the program's own arguments.
    /// </summary>
    public sealed class CommandCall
    {
        public CommandCall(string name, params object[] arguments)
        {
            Name = name;
            Arguments = arguments ?? new object[0];
        }

        public string Name { get; private set; }

        public object[] Arguments { get; private set; }

        public override string ToString()
        {
            return Name + "(" + string.Join(", ", Array.ConvertAll(Arguments, a => a == null ? "null" : a.ToString())) + ")";
        }
    }

    /// <summary>
    /// The toolbars plug-ins can extend; each name is the toolbar's key.
    /// </summary>
    public enum ApplicationToolbars
    {
        Standard,
        Window,
        View3D,
        Taskbar,
        SimplePlugin
    }

    /// <summary>
    /// The pages of the settings dialog (Application.Settings).
    /// </summary>
    public enum SectionIndex
    {
        Common = 0,
        Grid = 1,
        Visualisation = 2,
        Snap = 3
    }

    /// <summary>
    /// A document window.
    /// </summary>
    public interface IView
    {
        Guid ViewGuid { get; }

        bool IsGraphicView { get; }

        Document Document { get; }

        BFoil ActiveFoil { get; }

        IViewMap ViewMap { get; }

        string ViewName { get; set; }

        ICyPersistFormProps FormProps { get; }

        Timer FormTimer { get; }

        ViewMapHookDelegate ViewMapHook { set; }

        string GetViewTitle();
    }

    /// <summary>
    /// The main window, as the framework and the plug-ins use it.
    /// </summary>
    public interface IMDIParent
    {
        string StatusText { get; set; }

        string StatusCoord { get; set; }

        PrintDocument PrintDocument { get; }

        bool IsApplicationClosing { get; }

        void UpdateUI();

        void UpdateDocumentUI();

        void UpdateTitleBar();

        void AddToolboxItem(ToolboxItemData itemData);

        void ActivateToolboxItem(Control control);

        void RemoveToolboxItem(Control control);

        bool GetToolCheckedState(string toolKey);

        void SetToolCheckedState(string toolKey, bool checkedState);

        void CategoryAddTools(CategoryToolsData categoryToolData);

        void CategoryUpdateTool(ToolsData toolsData);

        void CategoryAddTool(Guid categoryID, Guid parentToolID, ImageList toolImages, ToolsData toolData);

        void CategoryEnableTool(Guid guid, bool enable);

        void AddTemporaryHowButton(ButtonDescriptor buttonDescriptor);

        void RemoveTemporaryHowButton(Guid guid);

        void UpdateModificationHowButtons(bool updateToolbarsManager);

        void SetSelectionMode(bool updateToolbarsManager);

        void AddPlugInMenuEntry(PlugInMenuEntry menuEntry);

        int AddPlugInMenuImage(Image menuImage, Color transparentColor);

        void PlugInMenubarRemoveEntry(Guid menuID, Guid menuEntryID);

        void PlugInMenubarEnableEntry(Guid menuID, Guid menuEntryID, bool enable);

        void TaskbarAddEntry(Guid entryGuid, string entryText, Image entryImage);

        void TaskbarRemoveEntry(Guid entryGuid);

        IView CreateView(Document document, ViewMan viewMan, BFoil activeFoil, bool fullscreen);

        IView RecreateView(Document document, ViewMan viewMan, Guid viewGuid, CyFormProps formProps, Guid activeFoilGuid, BView viewFoil);

        void CloseView(IView view);

        void AddCustomView(CyBaseChild childView);

        void RemoveCustomView(CyBaseChild childView);

        void AddToUndoListBox(string undoText);

        void AddToRedoListBox(string redoText);

        void RemoveFromUndoListBox(int index);

        void RemoveFromRedoListBox(int index);

        void ClearUndoListBox();

        void ClearRedoListBox();

        void EnableUndoButton(bool enabled);

        void EnableRedoButton(bool enabled);

        void UnPinDockManager();

        void ModificationToolbarAddTool(string categoryName, int categoryImageIndex, ImageList categoryImages, ToolsData tool);

        void ModificationToolbarSelectCategory(string categoryName);

        void ToolbarAddTools(ToolbarToolsData toolbarToolsData);

        void ToolbarSetVisibility(ApplicationToolbars toolbar, bool visible, bool checkUserSettings);

        void ToolbarAddTool(ApplicationToolbars toolBar, List<Image> toolImages, ToolsData toolDescriptor, int position);

        void ToolbarAddExistingTools(List<string> toolkeys, ApplicationToolbars toolbar);

        void ToolbarRemoveTool(ApplicationToolbars toolBar, Guid toolGuid);

        void ToolbarEnableTool(ApplicationToolbars toolBar, Guid toolGuid, bool enable);

        void InvokeToolClickEvent(string toolKey);

        void PlugInMenubarAddMenu(Guid menuID, string menuText, Image menuImage);

        void PlugInMenubarRemoveMenu(Guid menuID);

        void PlugInMenubarAddMenuEntries(Guid menuID, ImageList entryImages, MenuEntryList menuEntryList);
    }

    /// <summary>
    /// The application: its main window, open documents, active view, settings and plug-ins.
    /// There is no plug-in folder to load from, so the plug-in list stays empty; each start and
    /// stop step the program calls is recorded in Steps. The active document and foil are those
    /// of the active view. When documents come and go or another view is activated, the main
    /// window is told (UpdateUI, UpdateDocumentUI, UpdateTitleBar), as the framework does.
    /// </summary>
    public static class Application
    {
        private static readonly List<Document> docList = new List<Document>();
        private static readonly DocumentManager docManager = new DocumentManager();
        private static readonly ApplicationSettings settings = new ApplicationSettings();
        private static readonly VisuSettings visuSettings = new VisuSettings();
        private static readonly List<PlugInBase> plugIns = new List<PlugInBase>();
        private static readonly List<string> steps = new List<string>();
        private static IView activeView;

        /// <summary>
        /// The main window (set by the main window itself).
        /// </summary>
        public static IMDIParent MDIParent { get; set; }

        /// <summary>
        /// The main window as the owner of dialogs: the same object as MDIParent.
        /// </summary>
        public static IWin32Window MDIWindow
        {
            get { return MDIParent as IWin32Window; }
        }

        public static IDocumentManager DocManager
        {
            get { return docManager; }
        }

        /// <summary>
        /// The open documents, in the order they were opened.
        /// </summary>
        public static List<Document> DocList
        {
            get { return docList; }
        }

        public static IView ActiveView
        {
            get { return activeView; }
        }

        public static Document ActiveDocument
        {
            get { return activeView == null ? null : activeView.Document; }
        }

        public static BFoil ActiveFoil
        {
            get { return activeView == null ? null : activeView.ActiveFoil; }
        }

        public static ApplicationSettings Settings
        {
            get { return settings; }
        }

        public static VisuSettings VisuSettings
        {
            get { return visuSettings; }
        }

        /// <summary>
        /// The loaded plug-ins (none: there is nothing to load them from).
        /// </summary>
        public static IList<PlugInBase> PlugIns
        {
            get { return plugIns.AsReadOnly(); }
        }

        /// <summary>
        /// The start and stop steps called so far, by name, in order.
        /// </summary>
        public static IList<string> Steps
        {
            get { return steps.AsReadOnly(); }
        }

        public static void Initialize()
        {
            steps.Add("Initialize");
        }

        public static void CollectPlugIns()
        {
            steps.Add("CollectPlugIns");
        }

        public static void RegisterCoreBaseObjectTypes()
        {
            steps.Add("RegisterCoreBaseObjectTypes");
        }

        public static void RegisterCoreBaseProperties()
        {
            steps.Add("RegisterCoreBaseProperties");
        }

        public static void OnAppInitialized()
        {
            steps.Add("OnAppInitialized");
        }

        public static void InitializeCoreTools()
        {
            steps.Add("InitializeCoreTools");
        }

        public static void InitializePlugIns()
        {
            steps.Add("InitializePlugIns");
        }

        public static void ReadGlobalDefaults()
        {
            steps.Add("ReadGlobalDefaults");
        }

        /// <summary>
        /// Reports the plug-ins that failed to load: none were loaded, so there is nothing to report.
        /// </summary>
        public static void ReportPlugInsLoadErrors()
        {
            steps.Add("ReportPlugInsLoadErrors");
        }

        public static void ShowStartupPlugIns()
        {
            steps.Add("ShowStartupPlugIns");
        }

        /// <summary>
        /// Asks each plug-in whether the program may close; with none loaded, nothing cancels.
        /// </summary>
        public static void NotifyPlugInsApplicationClosing(CancelEventArgs e)
        {
            steps.Add("NotifyPlugInsApplicationClosing");
        }

        public static void OnMdiParentClosing(CancelEventArgs e)
        {
            steps.Add("OnMdiParentClosing");
        }

        public static void FinalizePlugIns()
        {
            steps.Add("FinalizePlugIns");
        }

        /// <summary>
        /// Makes view the active view (null: none) and tells the main window; when the active
        /// document changes, the main window's undo and redo lists show the new one's steps.
        /// </summary>
        public static void OnMdiChildActivate(IView view)
        {
            Document before = ActiveDocument;
            activeView = view;
            NotifyMainWindow(w => w.UpdateTitleBar());
            NotifyMainWindow(w => w.UpdateDocumentUI());
            if (ActiveDocument != before)
                NotifyMainWindow(w => UndoManager.Show(w, ActiveDocument));
        }

        /// <summary>
        /// A view may always close: documents keep no unsaved changes here.
        /// </summary>
        public static void OnMdiChildClosing(IView view, CancelEventArgs e)
        {
        }

        /// <summary>
        /// Takes the closed view out of its document; a document without views is closed. When the
        /// active view closed, the view the main window shows as active now (none after the last)
        /// becomes the active view.
        /// </summary>
        public static void OnMdiChildClosed(IView view)
        {
            if (view == null)
                return;
            if (ReferenceEquals(view, activeView))
            {
                // Mono activates the next window without raising MdiChildActivate, so the main
                // window does not report it.
                Form window = MDIParent as Form;
                IView next = window == null ? null : window.ActiveMdiChild as IView;
                OnMdiChildActivate(ReferenceEquals(next, view) ? null : next);
            }
            Document document = view.Document;
            if (document == null)
                return;
            document.RemoveView(view);
            if (document.Views.Count == 0 && docList.Remove(document))
                NotifyMainWindow(w => w.UpdateUI());
        }

        internal static void AddDocument(Document document)
        {
            docList.Add(document);
        }

        internal static void RemoveDocument(Document document)
        {
            docList.Remove(document);
        }

        /// <summary>
        /// Calls the main window unless there is none or it is closing; its errors are logged.
        /// </summary>
        internal static void NotifyMainWindow(Action<IMDIParent> call)
        {
            IMDIParent window = MDIParent;
            Control control = window as Control;
            if (window == null || window.IsApplicationClosing || (control != null && (control.IsDisposed || control.Disposing)))
                return;
            try
            {
                call(window);
            }
            catch (Exception exception)
            {
                Logging.Log(window, "NotifyMainWindow", exception, LoggingType.Error);
            }
        }
    }
}
