/*
 * The main MDI window of the application and the program entry point. Main deletes files queued in
 * the registry, then initializes configuration, version resources, the IO manager, the core
 * application and the update manager in a fixed order, and shows the splash screen. It then
 * registers a window message, collects plug-ins, and only then builds the MDIParent, starts its
 * viewer pipe and runs the message loop. If the loop dies with an exception, open documents are
 * emergency-saved; plug-ins are finalized either way. While the form runs, WndProc reacts to the
 * registered message by loading cyViewerFileName and pushing a placement tool onto the active
 * document's tool stack.
 */
#region --- using directives ---

using Brivelin.CyAEC;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyCore.Printing;
using Brivelin.CyCore.Tools;
using Brivelin.CyGUI.Base;
using Brivelin.CyUtil;
using Brivelin.CyUtil.IO;
using Brivelin.CyUtil.Update;
using Brivelin.CyUtil.Win32;
using Brivelin.CyVisu.Files;
using Brivelin.CyVisu.Public;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinTabbedMdi;
using Infragistics.Win.UltraWinToolbars;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Application = System.Windows.Forms.Application;
using Timer=System.Timers.Timer;
using ElapsedEventHandler=System.Timers.ElapsedEventHandler;
#endregion

namespace Brivelin.CyApp
{
    public partial class MDIParent : Form, IMDIParent
    {
        #region --- private members ---

        private readonly ArrayList toolsVisibleInHowTB;
        private readonly ArrayList visibleCategoryTools;
        private readonly ArrayList tempToolsInHowTB;
        private readonly Hashtable viewHashtable;
        private readonly Hashtable categoryHashtable;
        private readonly ArrayList customChildViews;
        private bool toolTipsEnabled = true;
        /// <summary>
        /// Created in the constructor, bound to this form with the MDIParent persistence type, the
        /// whole virtual screen as its bounds and the key "MainMDIParent".
        /// </summary>
        private ICyPersistFormProps persistentFormProps;

        private StringObjectDictionary fileMenuEntries;
        private StringObjectDictionary viewMenuEntries;
        private StringObjectDictionary settingsMenuEntries;
        private StringObjectDictionary outputMenuEntries;
        private StringObjectDictionary helpMenuEntries;
        private ImageList menuImages;

        private readonly ModificationCategoryToolsMap modificationCategoryToolsMap;

        /// <summary>
        /// Set once in Main by RegisterWindowMessage, before any MDIParent exists, so WndProc can
        /// compare every incoming message against it.
        /// </summary>
        private static int cyViewerInteropMessage;
        private ManagedPipe cyViewerPipe;
        private Thread cyViewerReceiveThread;
        /// <summary>
        /// Path that WndProc loads when the interop message arrives with WParam 1; nothing happens
        /// if the file does not exist at that moment.
        /// </summary>
        private string cyViewerFileName;

        private readonly PlugInMenubarMenuList plugInMenubarMenus;

        private readonly KeyToolsDataMap toolbarExtensionToolsMap;

        /// <summary>
        /// Created and started at the top of Main and fires every 2000 ms; a System.Timers.Timer
        /// without a SynchronizingObject raises Elapsed on a thread-pool thread, not the UI thread.
        /// </summary>
        private static Timer timer;
        private bool loadingMDIParent;
        /// <summary>
        /// True only while WndProc dispatches a WM_CLOSE to the base class, so code run from that
        /// dispatch can read IsApplicationClosing as true.
        /// </summary>
        private bool closingMDIParent;
        private bool layoutCalled;

        private string lastDroppedFile;
        private bool initalizingToolbars;

        private IContainer components;
        protected UltraToolbarsManager MainToolbarsManager;
        internal UltraStatusBar StatusBar;
        private UltraToolbarsDockArea _CyMDIParent_Toolbars_Dock_Area_Left;
        private UltraToolbarsDockArea _CyMDIParent_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _CyMDIParent_Toolbars_Dock_Area_Top;
        private UltraToolbarsDockArea _CyMDIParent_Toolbars_Dock_Area_Bottom;
        private UltraToolbar MainMenubar;
        private UltraToolbar StandardToolbar;
        private UltraToolbar WindowToolbar;
        private UltraToolbar View3DToolbar;
        private UltraToolbar WhatToolbar;
        private UltraToolbar HowToolbar;
        private UltraToolbar PlugInToolbar;
        private UltraToolbar ModificationToolbar;
        private UltraToolbar PlugInMenubar;
        private StateButtonTool SelectTool;
        private PopupMenuTool CategoryTool;
        private PopupMenuTool ModificationCategoryTool;
        private UltraStatusPanel StatusPanelText;
        private UltraStatusPanel statusPanelCoordX;
        private UltraStatusPanel statusPanelCoordY;
        private UltraStatusPanel statusPanelCoordZ;
        private ComboBoxTool ViewPointCombo;
        private ImageList MainImageList;
        private UltraTabbedMdiManager TabbedMdiManager;
        private UltraDockManager dockManager;
        private UnpinnedTabArea _CyMDIParentUnpinnedTabAreaLeft;
        private UnpinnedTabArea _CyMDIParentUnpinnedTabAreaRight;
        private UnpinnedTabArea _CyMDIParentUnpinnedTabAreaTop;
        private UnpinnedTabArea _CyMDIParentUnpinnedTabAreaBottom;
        private AutoHideControl _CyMDIParentAutoHideControl;
        private WindowDockingArea windowDockingArea;
        private DockableWindow dockableWindow1;
        private DockableWindow dockableWindow2;
        private ListView ListViewToolbox;
        private Brivelin.CyCatalog.Catalog catalog;
        private Brivelin.CyDocMan.DocumentViewer docViewer;
        private ImageList dockImageList;
        private ListBox undoListBox;
        private TextBox undoTextBox;
        private UltraGroupBox undoGroupBox;
        private UltraGroupBox redoGroupBox;
        private ListBox redoListBox;
        private TextBox redoTextBox;

        #endregion --- private members ---
        #region --- public and protected members ---

        public readonly string MDIParentPath = "MDIParent";

        private string parentKey = string.Empty;

        // Print Document
        private readonly PrintDocument printDocument = new PrintDocument();

        /// <summary>
        /// Reads and writes the text status panel directly, with no formatting.
        /// </summary>
        public string StatusText
        {
            get { return StatusPanelText.Text; }
            set { StatusPanelText.Text = value; }
        }

        /// <summary>
        /// The getter joins the X, Y and Z panels with tabs. The setter accepts that same
        /// tab-separated form, so reading and writing back round-trips unless a panel text itself
        /// contains a tab.
        /// </summary>
        public string StatusCoord
        {
            get { return string.Format("{0}\t{1}\t{2}", statusPanelCoordX.Text, statusPanelCoordY.Text, statusPanelCoordZ.Text); }
            set
            {
                // Null or empty clears all three coordinate panels at once.
                if (string.IsNullOrEmpty(value))
                {
                    statusPanelCoordX.Text = string.Empty;
                    statusPanelCoordY.Text = string.Empty;
                    statusPanelCoordZ.Text = string.Empty;
                }
                else
                {
                    // Example: "1.5\t2\t-3" splits into three parts and fills X, Y and Z. "12.0"
                    // or "a\tb" does not give exactly three parts, so the whole string goes into X
                    // and the Y and Z panels keep their previous text.
                    string[] strArray = value.Split('\t');
                    if (strArray.Length == 3)
                    {
                        statusPanelCoordX.Text = strArray[0];
                        statusPanelCoordY.Text = strArray[1];
                        statusPanelCoordZ.Text = strArray[2];
                    }
                    else
                        statusPanelCoordX.Text = value;
                }
            }
        }

        public PrintDocument PrintDocument => printDocument;

        public bool IsApplicationClosing => closingMDIParent;

        internal bool ToolTipsEnabled => toolTipsEnabled;

        #endregion --- public and protected members ---

        #region --- Constructors, destructors, and that which surrounds them ---

        /// <summary>
        /// The designer controls must exist before anything below reads MainToolbarsManager, so
        /// InitializeComponent runs first. The collections are created here because they are
        /// readonly.
        /// </summary>
        public MDIParent()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            SetVersionResources();
            InitializeGlobalData();

            // Persist form props
            persistentFormProps = new CyPersistFormProps(this, CyPersistFormProps.PersistType.MDIParentProps, null, SystemInformation.VirtualScreen, true, "MainMDIParent");

            toolsVisibleInHowTB = new ArrayList();
            visibleCategoryTools = new ArrayList();
            tempToolsInHowTB = new ArrayList();
            viewHashtable = new Hashtable();
            categoryHashtable = new Hashtable();
            customChildViews = new ArrayList();
            modificationCategoryToolsMap = new ModificationCategoryToolsMap();
            plugInMenubarMenus = new PlugInMenubarMenuList();
            toolbarExtensionToolsMap = new KeyToolsDataMap();

            // Nail the toolbar references
            foreach (UltraToolbar toolbar in MainToolbarsManager.Toolbars)
            {
                // Toolbar fields are bound by key. A key missing from the manager leaves its field
                // null, and toolbars with other keys are ignored.
                if (toolbar.Key == "MainMenubar")
                    MainMenubar = toolbar;
                else if (toolbar.Key == "Standard")
                    StandardToolbar = toolbar;
                else if (toolbar.Key == "Window")
                    WindowToolbar = toolbar;
                else if (toolbar.Key == "What")
                {
                    WhatToolbar = toolbar;
                    // The as casts give null rather than throwing when the tool has a different
                    // type.
                    SelectTool = WhatToolbar.Tools["Select"] as StateButtonTool;
                    CategoryTool = WhatToolbar.Tools["Tools"] as PopupMenuTool;
                }
                else if (toolbar.Key == "How")
                    HowToolbar = toolbar;
                else if (toolbar.Key == "View3D")
                {
                    View3DToolbar = toolbar;
                    // Pre-set the View3D tools to disabled to prevent flicker on activation
                    foreach (ToolBase tool in View3DToolbar.Tools)
                    {
                        // The loop stops at ViewPointCombo. Only the tools that come before it in
                        // the collection, and the combo itself, are disabled here.
                        tool.SharedProps.Enabled = false;
                        if (tool.Key == "ViewPointCombo")
                        {
                            ViewPointCombo = (ComboBoxTool)tool;
                            if (ViewPointCombo == null)
                                break;
                            // Gives the combo a new empty value list that view-point entries can
                            // be added to later.
                            ViewPointCombo.ValueList = new Infragistics.Win.ValueList();
                            break;
                        }
                    }
                }
                else if (toolbar.Key == "PlugIn")
                    PlugInToolbar = toolbar;
                else if (toolbar.Key == "Modification")
                {
                    ModificationToolbar = toolbar;
                    ModificationCategoryTool = ModificationToolbar.Tools["ModificationCategories"] as PopupMenuTool;
                }
                else if (toolbar.Key == "PlugInMenubar")
                    PlugInMenubar = toolbar;
            }

            // Hide menu bar qualified tools

            if (MainToolbarsManager.Tools.IndexOf("MeasuringAngle") >= 0)
            {
                // InstanceProps changes only the instances on the How toolbar. Instances of the
                // same tools elsewhere, such as in the menu bar, keep their own visibility.
                HowToolbar.Tools["MeasuringDistancePolygon"].InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
                HowToolbar.Tools["MeasuringAngle"].InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
                HowToolbar.Tools["AngleMeasurementHow1"].InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            }

            InitializeLanguagesMenu();
            // Remove the tutorials menu entry if necessary
            if (VersionResources.TrainingVideosUrl == null)
            {
                // Without a training videos URL the menu tool is removed. IndexOf returns -1 when
                // the tool is absent, so removal is skipped in that case.
                int viIndex = MainToolbarsManager.Tools.IndexOf("TrainingVideos");
                if (viIndex >= 0)
                    MainToolbarsManager.Tools.RemoveAt(viIndex);
            }
            else
            {
                // The caption is read from the version resources, with the current caption as the
                // fallback value. ReadOpen and ReadClose bracket the read.
                VersionResources.ReadOpen();
                string caption = VersionResources.ReadValue("strWizardMenuBarVideos", MainToolbarsManager.Tools["TrainingVideos"].SharedProps.Caption);
                MainToolbarsManager.Tools["TrainingVideos"].SharedProps.Caption = caption;
                VersionResources.ReadClose();
            }
        }

        #endregion --- Constructors, destructors, and that which surrounds them ---

        #region --- Application control ---

        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread for features such as
        /// the clipboard, drag and drop and common dialogs.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            timer = new Timer();
            timer.Interval = 2000;
            timer.Elapsed += new ElapsedEventHandler(Collect);
            timer.Start();


            try
            {
                // The value is a semicolon-separated list of file paths, with an empty string as
                // the default. Example: "A;B" deletes A, then B, then removes the key. File.Delete
                // does not throw for a path that no longer exists. If any delete throws, the rest
                // of the list is skipped, the key stays, and the list is tried again on the next
                // start.
                var removeList = RegistryAccess.GetStringRegistryValue("RemoveExpiredPlugIns", string.Empty);

                if (!string.IsNullOrEmpty(removeList))
                {
                    try
                    {
                        var removeFiles = removeList.Split(';');
                        
                        foreach (string file in removeFiles)
                        {
                            System.IO.File.Delete(file);
                        }

                        RegistryAccess.RemoveRegistryKey("RemoveExpiredPlugIns");
                    }
                    catch (Exception ex)
                    {
                        Logging.Log(null, ex);
                    }
                }

                // Attempts to handle thread exceptions
                ApplicationExceptionHandler handler = new ApplicationExceptionHandler();
                // ThreadException only receives exceptions thrown on the Windows Forms UI thread
                // during the message loop. Exceptions on other threads, such as the timer's, are
                // not routed here.
                Application.ThreadException += new ThreadExceptionEventHandler(handler.OnThreadException);

                //Do this as soon as possible - Before ANYTHING else that uses GlobalConfig
                GlobalConfig.Initialize();
                // Version resources are initialized right after GlobalConfig. The constructor's
                // SetVersionResources and the training videos check rely on them later.
                VersionResources.Initialize();


                // On failure Main returns without a message. It also skips FinalizePlugIns,
                // because that finally belongs only to the second try block.
                if (!AshInet2Api.Initialize())
                    return;

                // Initialize IO manager first, so plug-ins can be handled while splash screen is showing
                IOManager.Initialize();

                // Runs after IOManager.Initialize, matching the comment above about handling
                // plug-ins early.
                GlobalConfig.ReadExeConfigFile();

                Brivelin.CyCore.Application.Initialize();


                UpdateManager.Initialize();

                // The update settings are added only when an update manager is available. Either a
                // full check with a startup display or a local-only check follows, as the options
                // choose.
                if (UpdateManager.IsAvailable)
                {
                    Brivelin.CyCore.Application.Settings.AppendUpdateSettings();

                    if (UpdateManager.Options.ShouldCheckForUpdates)
                    {
                        UpdateManager.CheckForUpdates(true);
                        Brivelin.CyCore.Update.Updater.ShowUpdatesOnStartup();
                    }
                    else
                    {
                        UpdateManager.CheckLocally(true);
                    }

                    // The update step can ask for shutdown. No form has been created yet, so
                    // returning here ends Main before the message loop starts.
                    if (UpdateManager.ShutDownApp)
                    {
                        Application.Exit();
                        return;
                    }
                }

                    
                SplashScreen.ShowSplashScreen();

                // RegisterWindowMessage returns the same message number to every process that
                // registers the same string, so other processes can post this message to the main
                // window.
                cyViewerInteropMessage = User32Api.RegisterWindowMessage("BriveLinCyViewerInterop");

                // Plug-ins are collected before core object types, properties and the scene
                // manager are registered. OnAppInitialized is raised only after all of these.
                Brivelin.CyCore.Application.CollectPlugIns();
                Brivelin.CyCore.Application.RegisterCoreBaseObjectTypes();
                Brivelin.CyCore.Application.RegisterCoreBaseProperties();
                SceneManager.StartupInitialize();

                Brivelin.CyCore.Application.OnAppInitialized();
            }
            catch (Exception exc)
            {
                Logging.Log(null, "Main", exc, LoggingType.eDebug);

                // A BaseUserException supplies its own localized text. Any other exception gets
                // the generic fatal error string. Either way the application exits before any main
                // window is built.
                BaseUserException be = exc as BaseUserException;
                string message;
                if (be != null)
                    message = be.LocalizedUserMessage;
                else
                    message = ResourceHelper.GetString("strFatalErrorApplicationExit");

                MessageBox.Show(message,
                  ResourceHelper.GetString("strFatalErrorTitle"),
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Error);
                Application.Exit();
                return;
            }

            try
            {
                // Visual styles are enabled just before the first form is created. DoEvents
                // processes window messages that have queued up during startup.
                Application.EnableVisualStyles();
                
                Application.DoEvents();

                var mainDlg = new MDIParent();
                // The pipe is started before Application.Run, so it is in place by the time the
                // message loop begins.
                mainDlg.StartCyViewerPipe();

                Application.Run(mainDlg);
            }
            catch (Exception e)
            {
                // An exception escaping Run is logged twice, once with its stack trace at debug
                // level and once as a displayed message, before the emergency save.
                Logging.Log(null, e.Message + e.StackTrace, LoggingType.eDebug);
                Logging.Log(null, "MDIParent.Main", "Fatal Error - Closing Application", LoggingType.eDisplay);
                PostMortemSave(e);
            }
            finally
            {
                // Runs whether Run returns normally or through the catch above, so plug-ins are
                // finalized on both paths.
                Brivelin.CyCore.Application.FinalizePlugIns();
            }
        }

        /// <summary>
        /// Asks the document manager to emergency-save all documents and reports the result in a
        /// single warning box. If there is no document manager, nothing is saved and no box is
        /// shown.
        /// </summary>
        private static void PostMortemSave(Exception e)
        {
            IDocumentManager doc_man = Brivelin.CyCore.Application.DocManager;

            if (doc_man != null)
            {
                List<string> postSaves = doc_man.EmergencySaveAllDocuments();

                // saveString starts as null, and += on a null string acts like concatenation onto
                // an empty one. Example: returned names "A", "", "B" give "A\nB\n"; empty entries
                // are dropped.
                string saveString = null;
                foreach (string ps in postSaves)
                {
                    if (!string.IsNullOrEmpty(ps))
                        saveString += ps + "\n";
                }
                // The caption and the message header both use the strPostMortemMessage resource.
                string caption = ResourceHelper.GetString("strPostMortemMessage");
                string message = ResourceHelper.GetString("strPostMortemMessage");
                message += "\n\n";
                // The saved-documents part appears only when at least one non-empty name came
                // back. The exception line is always appended.
                if (!string.IsNullOrEmpty(saveString))
                {
                    message += ResourceHelper.GetString("strPostMortemSaveMessage");
                    message += saveString;
                }
                message += "\n" + ResourceHelper.GetString("strPostMortemExceptionMessage");

                MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        #endregion --- Application control ---

        #region --- Windows Form Designer generated code ---

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit Dispose, not when called with
            // disposing false.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);

        }

        #endregion Windows Form Designer generated code

        #region --- Windows message pump ---

        protected override void WndProc(ref Message m)
        {
            try
            {
                // The flag is set before base.WndProc so that close handlers invoked during the
                // base dispatch see it. The finally below resets it even if the dispatch throws.
                closingMDIParent = m.Msg == WMessage.WM_CLOSE;

                base.WndProc(ref m);

                switch (m.Msg)
                {
                    // Display and desktop composition changes are forwarded only after the base
                    // class has processed the message.
                    case WMessage.WM_DISPLAYCHANGE:
                        SystemConfig.OnDisplayChanged(this);
                        break;

                    case WMessage.WM_DWMCOMPOSITIONCHANGED:
                        SystemConfig.OnDwmCompositionChanged();
                        break;
                }

                // Only WParam 1 triggers an action; other values of the registered message are
                // ignored. Any missing active view, document, active foil or file ends the
                // handling silently.
                if (m.Msg == cyViewerInteropMessage)
                {
                    if (m.WParam.ToInt32() == 1)
                    {
                        IView activeView = Brivelin.CyCore.Application.ActiveView;

                        if (activeView == null || activeView.Document == null || activeView.ActiveFoil == null)
                            return;

                        if (!File.Exists(cyViewerFileName))
                            return;

                        try
                        {
                            // Running tools are aborted first, so the new placement tool is the
                            // only one being driven by the mouse.
                            activeView.Document.ToolStack.AbortAllTools();
                            // ToolPlaceObject stays the type unless an info chunk is decoded
                            // below. If there are several info chunks, the last decoded one
                            // decides.
                            Type specificToolType = typeof(ToolPlaceObject);

                            ISceneNode sceneNode = SceneManager.LoadSceneNode(cyViewerFileName);
                            if (sceneNode == null)
                                throw new BaseInvalidOperationException(string.Format("Failed to load {0}!", cyViewerFileName));

                            foreach (FileChunk fc in sceneNode.NonVisualChunks)
                            {
                                if (fc.ChunkID == BrivelinChunkIDs.CYG_CHUNK_ID_INFO)
                                {
                                    CygFileInfo cfi = CygFile.DecodeInfoChunk(fc);
                                    if (cfi != null)
                                    {
                                        // Object types not listed in the switch keep the
                                        // Unspecified category, and that category is still looked
                                        // up in SpecializedToolTypes.
                                        IFileTypeCategory objtype = FileTypeCategory.Unspecified;
                                        switch (cfi.ObjectType)
                                        {
                                            case CygObjectType.Plan:
                                                objtype = IOManager.IOCategories[AECCategoryType.Plan];
                                                break;
                                            case CygObjectType.Panel:
                                                objtype = IOManager.IOCategories[AECCategoryType.PanelPlusPatch];
                                                break;
                                            case CygObjectType.Patch:
                                                objtype = IOManager.IOCategories[AECCategoryType.Patch];
                                                break;
                                            case CygObjectType.Transform:
                                                objtype = IOManager.IOCategories[AECCategoryType.Transform];
                                                break;
                                        }

                                        specificToolType = ToolPlaceObject.SpecializedToolTypes[objtype];
                                    }
                                }
                            }

                            // The generic mesh placement is used when no specialized tool was
                            // found, or when Control is held at the moment the message is handled.
                            // Example: a Plan file dropped with Ctrl held is placed as a plain
                            // mesh object.
                            if (specificToolType == typeof(ToolPlaceObject) || (ModifierKeys & Keys.Control) != 0)
                            {
                                var sceneObj = new BMeshObject(activeView.Document, cyViewerFileName);
                                var bmeshTool = new ToolPlaceObject(sceneObj, activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strMeshObjectSingular"), Tool.ExclusiveMode.OnLeftButton);
                                activeView.Document.ToolStack.Push(bmeshTool, true);
                            }
                            else
                            {
                                // The specialized tool type must have a constructor taking the
                                // document and the active foil. If the created object is not a
                                // Tool, nothing is pushed.
                                var specificTool = Activator.CreateInstance(specificToolType, new object[]{ activeView.Document, activeView.ActiveFoil }) as Tool;
                                var fileBasedTool = specificTool as IFileBasedTool;
                                // Tools that work from a file receive the path before being
                                // pushed, so it is available once the tool becomes active.
                                if (fileBasedTool != null)
                                    fileBasedTool.Initialize(cyViewerFileName);

                                if (specificTool != null)
                                    activeView.Document.ToolStack.Push(specificTool, true);
                            }

                            // Turning TopMost on and then off again raises the window above the
                            // windows of other applications without leaving it permanently on top.
                            this.TopMost = true;
                            this.BringToFront();
                            this.TopMost = false;
                        }
                        catch (Exception exc)
                        {
                            // Failures while loading or placing are only logged at debug level;
                            // the user sees no message.
                            Logging.Log(this, "WndProc - cyViewerInteropMessage", exc.Message, LoggingType.eDebug);
                        }
                    }
                }
            }
            finally
            {
                // Resetting here limits IsApplicationClosing to the span of one WM_CLOSE dispatch.
                closingMDIParent = false;
            }
        }
        #endregion --- Windows message pump ---
    }
}
