namespace Brivelin.CyApp 
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    using Brivelin.CyAEC;
    using Brivelin.CyCatalog;
    using Brivelin.CyCore;
    using Brivelin.CyDocMan;
    using Brivelin.Cy3DLibrary;
    using Brivelin.CyVisu;

    public partial class MDIParent : System.Windows.Forms.Form, Brivelin.CyCore.IMDIParent
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MDIParent));
            Infragistics.Win.UltraWinToolbars.OptionSet optionSet1 = new Infragistics.Win.UltraWinToolbars.OptionSet("DisplayMode");
            Infragistics.Win.UltraWinToolbars.OptionSet optionSet2 = new Infragistics.Win.UltraWinToolbars.OptionSet("BackgroundMode");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("MainMenubar");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool FileMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FileMenu");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool EditMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("EditMenu");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool ViewMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ViewMenu");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool Settings = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Settings");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool WindowMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("WindowMenu");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool OutputMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("OutputMenu");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool HelpMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("HelpMenu");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar2 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Standard");
            Infragistics.Win.UltraWinToolbars.ButtonTool New = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
            Infragistics.Win.UltraWinToolbars.ButtonTool Open = new Infragistics.Win.UltraWinToolbars.ButtonTool("Open");
            Infragistics.Win.UltraWinToolbars.ButtonTool Save = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save");
            Infragistics.Win.UltraWinToolbars.ButtonTool SaveAll = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveAll");
            Infragistics.Win.UltraWinToolbars.ButtonTool Print = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
            Infragistics.Win.UltraWinToolbars.ButtonTool Cut = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
            Infragistics.Win.UltraWinToolbars.ButtonTool Copy = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
            Infragistics.Win.UltraWinToolbars.ButtonTool Paste = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
            Infragistics.Win.UltraWinToolbars.ButtonTool Delete = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
            Infragistics.Win.UltraWinToolbars.PopupControlContainerTool Undo = new Infragistics.Win.UltraWinToolbars.PopupControlContainerTool("Undo");
            Infragistics.Win.UltraWinToolbars.PopupControlContainerTool Redo = new Infragistics.Win.UltraWinToolbars.PopupControlContainerTool("Redo");
            Infragistics.Win.UltraWinToolbars.ButtonTool ZoomRect = new Infragistics.Win.UltraWinToolbars.ButtonTool("ZoomRect");
            Infragistics.Win.UltraWinToolbars.ButtonTool ZoomIn = new Infragistics.Win.UltraWinToolbars.ButtonTool("ZoomIn");
            Infragistics.Win.UltraWinToolbars.ButtonTool ZoomOut = new Infragistics.Win.UltraWinToolbars.ButtonTool("ZoomOut");
            Infragistics.Win.UltraWinToolbars.ButtonTool ZoomAll = new Infragistics.Win.UltraWinToolbars.ButtonTool("ZoomAll");
            Infragistics.Win.UltraWinToolbars.ButtonTool RefreshView = new Infragistics.Win.UltraWinToolbars.ButtonTool("RefreshView");
            Infragistics.Win.UltraWinToolbars.StateButtonTool Grid = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Grid", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool Snap = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Snap", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool ShowLineWidth = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ShowLineWidth", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool ShowGuides = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ShowGuides", "");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar3 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("What");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool Tools = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Tools");
            Infragistics.Win.UltraWinToolbars.StateButtonTool Select = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Select", "");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool Guides = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Guides");
            Infragistics.Win.UltraWinToolbars.StateButtonTool Measuring = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Measuring", "");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool Measurement = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Measurement");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool Text = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Text");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar4 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("How");
            Infragistics.Win.UltraWinToolbars.StateButtonTool SelectHow1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("SelectHow1", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool GuideHow1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("GuideHow1", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool GuideEllipseHow1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("GuideEllipseHow1", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool GuideHow2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("GuideHow2", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool GuideHow3 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("GuideHow3", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool GuideHow4 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("GuideHow4", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool GuideHow5 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("GuideHow5", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool GuideHow6 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("GuideHow6", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool StateButtonTool1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("SelectHow1", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool GuideHow7 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("GuideHow7", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool GuideHow8 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("GuideHow8", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool GuideRectHow1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("GuideRectHow1", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool GuideCircleHow2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("GuideCircleHow2", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool StateButtonTool3 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("GuideCircleHow1", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool GuideCircleHow3 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("GuideCircleHow3", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool GuideCircleHow4 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("GuideCircleHow4", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool GuideCircleHow5 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("GuideCircleHow5", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool GuideCircleHow6 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("GuideCircleHow6", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool Guide3DHow1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Guide3DHow1", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool Guide3DHow2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Guide3DHow2", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool Guide3DHow3 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Guide3DHow3", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool Guide3DHow4 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Guide3DHow4", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool Guide3DHow5 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Guide3DHow5", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool Guide3DHow6 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Guide3DHow6", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool Guide3DHow7 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Guide3DHow7", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool Guide3DHow8 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Guide3DHow8", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool Guide3DHow9 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Guide3DHow9", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool Guide3DHow10 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Guide3DHow10", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool Guide3DHow11 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Guide3DHow11", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool Guide3DHow12 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Guide3DHow12", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool GuideEllipseHow2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("GuideEllipseHow2", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool GuideEllipseHow3 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("GuideEllipseHow3", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool MeasuringDistance = new Infragistics.Win.UltraWinToolbars.StateButtonTool("MeasuringDistance", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool MeasuringLinePoint = new Infragistics.Win.UltraWinToolbars.StateButtonTool("MeasuringLinePoint", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool SingleMeasurementHow1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("SingleMeasurementHow1", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool SingleMeasurementHow2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("SingleMeasurementHow2", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool SingleMeasurementHow3 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("SingleMeasurementHow3", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool MultiMeasurementHow1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("MultiMeasurementHow1", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool MultiMeasurementHow2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("MultiMeasurementHow2", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool MultiMeasurementHow3 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("MultiMeasurementHow3", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool MeasurementHeight1How1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("MeasurementHeight1How1", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool MeasurementHeight2How1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("MeasurementHeight2How1", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool CumulativeMeasurementHow1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("CumulativeMeasurementHow1", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool CumulativeMeasurementHow2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("CumulativeMeasurementHow2", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool AngleMeasurementHow1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("AngleMeasurementHow1", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool TextHow1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("TextHow1", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool SectionViewHow1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("SectionViewHow1", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool MeasuringDistancePolygon = new Infragistics.Win.UltraWinToolbars.StateButtonTool("MeasuringDistancePolygon", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool MeasuringAngle = new Infragistics.Win.UltraWinToolbars.StateButtonTool("MeasuringAngle", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool SectionViewHow2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("SectionViewHow2", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool MoveSelection = new Infragistics.Win.UltraWinToolbars.StateButtonTool("MoveSelection", "");
            Infragistics.Win.UltraWinToolbars.ButtonTool MoveSelectionPoint = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveSelectionPoint");
            Infragistics.Win.UltraWinToolbars.StateButtonTool RotateSelectionViewPlane = new Infragistics.Win.UltraWinToolbars.StateButtonTool("RotateSelectionViewPlane", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool RotateSelectionPointViewPlane = new Infragistics.Win.UltraWinToolbars.StateButtonTool("RotateSelectionPointViewPlane", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool RotateSelectionZAxis = new Infragistics.Win.UltraWinToolbars.StateButtonTool("RotateSelectionZAxis", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool RotateSelectionXAxis = new Infragistics.Win.UltraWinToolbars.StateButtonTool("RotateSelectionXAxis", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool RotateSelectionYAxis = new Infragistics.Win.UltraWinToolbars.StateButtonTool("RotateSelectionYAxis", "");
            Infragistics.Win.UltraWinToolbars.ButtonTool RotateSelectionZPointAxis = new Infragistics.Win.UltraWinToolbars.ButtonTool("RotateSelectionZPointAxis");
            Infragistics.Win.UltraWinToolbars.ButtonTool RotateSelectionXPointAxis = new Infragistics.Win.UltraWinToolbars.ButtonTool("RotateSelectionXPointAxis");
            Infragistics.Win.UltraWinToolbars.ButtonTool RotateSelectionYPointAxis = new Infragistics.Win.UltraWinToolbars.ButtonTool("RotateSelectionYPointAxis");
            Infragistics.Win.UltraWinToolbars.ButtonTool MultiCopySelection = new Infragistics.Win.UltraWinToolbars.ButtonTool("MultiCopySelection");
            Infragistics.Win.UltraWinToolbars.ButtonTool CopySelectionPoint = new Infragistics.Win.UltraWinToolbars.ButtonTool("CopySelectionPoint");
            Infragistics.Win.UltraWinToolbars.ButtonTool AssignProperties = new Infragistics.Win.UltraWinToolbars.ButtonTool("AssignProperties");
            Infragistics.Win.UltraWinToolbars.ButtonTool DrawingPriorityMax = new Infragistics.Win.UltraWinToolbars.ButtonTool("DrawingPriorityMax");
            Infragistics.Win.UltraWinToolbars.ButtonTool DrawingPriorityMin = new Infragistics.Win.UltraWinToolbars.ButtonTool("DrawingPriorityMin");
            Infragistics.Win.UltraWinToolbars.ButtonTool DrawingPriorityUp = new Infragistics.Win.UltraWinToolbars.ButtonTool("DrawingPriorityUp");
            Infragistics.Win.UltraWinToolbars.ButtonTool DrawingPriorityDown = new Infragistics.Win.UltraWinToolbars.ButtonTool("DrawingPriorityDown");
            Infragistics.Win.UltraWinToolbars.ButtonTool GroupObjects = new Infragistics.Win.UltraWinToolbars.ButtonTool("GroupObjects");
            Infragistics.Win.UltraWinToolbars.ButtonTool UngroupObjects = new Infragistics.Win.UltraWinToolbars.ButtonTool("UngroupObjects");
            Infragistics.Win.UltraWinToolbars.StateButtonTool TextLabelHowLine = new Infragistics.Win.UltraWinToolbars.StateButtonTool("TextLabelHowLine", "");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar5 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Window");
            Infragistics.Win.UltraWinToolbars.ButtonTool New2DView = new Infragistics.Win.UltraWinToolbars.ButtonTool("New2DView");
            Infragistics.Win.UltraWinToolbars.ButtonTool New3DView = new Infragistics.Win.UltraWinToolbars.ButtonTool("New3DView");
            Infragistics.Win.UltraWinToolbars.StateButtonTool NewSectionView = new Infragistics.Win.UltraWinToolbars.StateButtonTool("NewSectionView", "");
            Infragistics.Win.UltraWinToolbars.ButtonTool FullscreenWalkthrough = new Infragistics.Win.UltraWinToolbars.ButtonTool("FullscreenWalkthrough");
            Infragistics.Win.UltraWinToolbars.StateButtonTool TabbedMDI = new Infragistics.Win.UltraWinToolbars.StateButtonTool("TabbedMDI", "");
            Infragistics.Win.UltraWinToolbars.ButtonTool MDILayoutCascade = new Infragistics.Win.UltraWinToolbars.ButtonTool("MDILayoutCascade");
            Infragistics.Win.UltraWinToolbars.ButtonTool MDILayoutHorizontalTile = new Infragistics.Win.UltraWinToolbars.ButtonTool("MDILayoutHorizontalTile");
            Infragistics.Win.UltraWinToolbars.ButtonTool MDILayoutVerticalTile = new Infragistics.Win.UltraWinToolbars.ButtonTool("MDILayoutVerticalTile");
            Infragistics.Win.UltraWinToolbars.ButtonTool SavePicture = new Infragistics.Win.UltraWinToolbars.ButtonTool("SavePicture");
            Infragistics.Win.UltraWinToolbars.ButtonTool SetPointOfView = new Infragistics.Win.UltraWinToolbars.ButtonTool("SetPointOfView");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar6 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("PlugIn");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar7 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("View3D");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool DisplayMode = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("DisplayMode");
            Infragistics.Win.UltraWinToolbars.StateButtonTool InternalLights = new Infragistics.Win.UltraWinToolbars.StateButtonTool("InternalLights", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool ViewOrtho = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewOrtho", "");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool BackgroundMode = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("BackgroundMode");
            Infragistics.Win.UltraWinToolbars.ButtonTool ReplaceMaterial = new Infragistics.Win.UltraWinToolbars.ButtonTool("ReplaceMaterial");
            Infragistics.Win.UltraWinToolbars.ButtonTool ReplaceTexture = new Infragistics.Win.UltraWinToolbars.ButtonTool("ReplaceTexture");
            Infragistics.Win.UltraWinToolbars.ButtonTool SavePicture1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SavePicture");
            Infragistics.Win.UltraWinToolbars.ButtonTool EditMaterial = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditMaterial");
            Infragistics.Win.UltraWinToolbars.ButtonTool Raytrace = new Infragistics.Win.UltraWinToolbars.ButtonTool("Raytrace");
            Infragistics.Win.UltraWinToolbars.ButtonTool RaytraceSection = new Infragistics.Win.UltraWinToolbars.ButtonTool("RaytraceSection");
            Infragistics.Win.UltraWinToolbars.ButtonTool WalkthroughMode = new Infragistics.Win.UltraWinToolbars.ButtonTool("WalkthroughMode");
            Infragistics.Win.UltraWinToolbars.ButtonTool ShadowSim = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShadowSim");
            Infragistics.Win.UltraWinToolbars.ComboBoxTool ViewPointCombo = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("ViewPointCombo");
            Infragistics.Win.UltraWinToolbars.ButtonTool AddViewpointButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddViewpointButton");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar8 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Modification");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool ModificationCategories = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ModificationCategories");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar9 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("PlugInMenubar");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar10 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Taskbar");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar11 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("SimplePlugin");
            this.catalog = new Brivelin.CyCatalog.Catalog();
            this.docViewer = new Brivelin.CyDocMan.DocumentViewer();
            this.undoGroupBox = new Infragistics.Win.Misc.UltraGroupBox();
            this.undoTextBox = new System.Windows.Forms.TextBox();
            this.undoListBox = new System.Windows.Forms.ListBox();
            this.redoGroupBox = new Infragistics.Win.Misc.UltraGroupBox();
            this.redoTextBox = new System.Windows.Forms.TextBox();
            this.redoListBox = new System.Windows.Forms.ListBox();
            this.MainImageList = new System.Windows.Forms.ImageList(this.components);
            this.MainToolbarsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this.ListViewToolbox = new System.Windows.Forms.ListView();
            this.StatusBar = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
            this._CyMDIParent_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._CyMDIParent_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._CyMDIParent_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._CyMDIParent_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.TabbedMdiManager = new Infragistics.Win.UltraWinTabbedMdi.UltraTabbedMdiManager(this.components);
            this.dockManager = new Infragistics.Win.UltraWinDock.UltraDockManager(this.components);
            this.dockImageList = new System.Windows.Forms.ImageList(this.components);
            this._CyMDIParentUnpinnedTabAreaLeft = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._CyMDIParentUnpinnedTabAreaRight = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._CyMDIParentUnpinnedTabAreaTop = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._CyMDIParentUnpinnedTabAreaBottom = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._CyMDIParentAutoHideControl = new Infragistics.Win.UltraWinDock.AutoHideControl();
            this.dockableWindow1 = new Infragistics.Win.UltraWinDock.DockableWindow();
            this.dockableWindow2 = new Infragistics.Win.UltraWinDock.DockableWindow();
            this.windowDockingArea = new Infragistics.Win.UltraWinDock.WindowDockingArea();
            ((System.ComponentModel.ISupportInitialize)(this.catalog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.docViewer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.undoGroupBox)).BeginInit();
            this.undoGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.redoGroupBox)).BeginInit();
            this.redoGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MainToolbarsManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.StatusBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TabbedMdiManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager)).BeginInit();
            this.dockableWindow1.SuspendLayout();
            this.dockableWindow2.SuspendLayout();
            this.windowDockingArea.SuspendLayout();
            this.SuspendLayout();
            // 
            // catalog
            // 
            this.catalog.AllowDrop = true;
            resources.ApplyResources(this.catalog, "catalog");
            this.catalog.Cursor = System.Windows.Forms.Cursors.Default;
            this.catalog.Name = "catalog";
            // 
            // docViewer
            // 
            this.docViewer.AllowDrop = true;
            resources.ApplyResources(this.docViewer, "docViewer");
            this.docViewer.Cursor = System.Windows.Forms.Cursors.Default;
            this.docViewer.Name = "docViewer";
            // 
            // undoGroupBox
            // 
            this.undoGroupBox.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rounded4;
            this.undoGroupBox.Controls.Add(this.undoTextBox);
            this.undoGroupBox.Controls.Add(this.undoListBox);
            resources.ApplyResources(this.undoGroupBox, "undoGroupBox");
            this.undoGroupBox.Name = "undoGroupBox";
            this.undoGroupBox.Enter += new System.EventHandler(this.undoGroupBox_Enter);
            // 
            // undoTextBox
            // 
            this.undoTextBox.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.undoTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.undoTextBox, "undoTextBox");
            this.undoTextBox.Name = "undoTextBox";
            // 
            // undoListBox
            // 
            this.undoListBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.undoListBox, "undoListBox");
            this.undoListBox.Name = "undoListBox";
            this.undoListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.undoListBox.Leave += new System.EventHandler(this.undoListBox_Leave);
            this.undoListBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.undoListBox_MouseDown);
            this.undoListBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.undoListBox_MouseMove);
            // 
            // redoGroupBox
            // 
            this.redoGroupBox.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rounded4;
            this.redoGroupBox.Controls.Add(this.redoTextBox);
            this.redoGroupBox.Controls.Add(this.redoListBox);
            resources.ApplyResources(this.redoGroupBox, "redoGroupBox");
            this.redoGroupBox.Name = "redoGroupBox";
            this.redoGroupBox.Enter += new System.EventHandler(this.redoGroupBox_Enter);
            // 
            // redoTextBox
            // 
            this.redoTextBox.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.redoTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.redoTextBox, "redoTextBox");
            this.redoTextBox.Name = "redoTextBox";
            // 
            // redoListBox
            // 
            this.redoListBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.redoListBox, "redoListBox");
            this.redoListBox.Name = "redoListBox";
            this.redoListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.redoListBox.Leave += new System.EventHandler(this.redoListBox_Leave);
            this.redoListBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.redoListBox_MouseDown);
            this.redoListBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.redoListBox_MouseMove);
            // 
            // MainImageList
            // 
            this.MainImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("MainImageList.ImageStream")));
            this.MainImageList.TransparentColor = System.Drawing.Color.Magenta;
            this.MainImageList.Images.SetKeyName(0, "");
            this.MainImageList.Images.SetKeyName(1, "");
            this.MainImageList.Images.SetKeyName(2, "");
            this.MainImageList.Images.SetKeyName(3, "");
            this.MainImageList.Images.SetKeyName(4, "");
            this.MainImageList.Images.SetKeyName(5, "");
            this.MainImageList.Images.SetKeyName(6, "");
            this.MainImageList.Images.SetKeyName(7, "");
            this.MainImageList.Images.SetKeyName(8, "");
            this.MainImageList.Images.SetKeyName(9, "");
            this.MainImageList.Images.SetKeyName(10, "");
            this.MainImageList.Images.SetKeyName(11, "");
            this.MainImageList.Images.SetKeyName(12, "");
            this.MainImageList.Images.SetKeyName(13, "");
            this.MainImageList.Images.SetKeyName(14, "");
            this.MainImageList.Images.SetKeyName(15, "");
            this.MainImageList.Images.SetKeyName(16, "");
            this.MainImageList.Images.SetKeyName(17, "");
            this.MainImageList.Images.SetKeyName(18, "");
            this.MainImageList.Images.SetKeyName(19, "");
            this.MainImageList.Images.SetKeyName(20, "");
            this.MainImageList.Images.SetKeyName(21, "");
            this.MainImageList.Images.SetKeyName(22, "");
            this.MainImageList.Images.SetKeyName(23, "");
            this.MainImageList.Images.SetKeyName(24, "");
            this.MainImageList.Images.SetKeyName(25, "");
            this.MainImageList.Images.SetKeyName(26, "");
            this.MainImageList.Images.SetKeyName(27, "");
            this.MainImageList.Images.SetKeyName(28, "");
            this.MainImageList.Images.SetKeyName(29, "");
            this.MainImageList.Images.SetKeyName(30, "");
            this.MainImageList.Images.SetKeyName(31, "");
            this.MainImageList.Images.SetKeyName(32, "");
            this.MainImageList.Images.SetKeyName(33, "");
            this.MainImageList.Images.SetKeyName(34, "");
            this.MainImageList.Images.SetKeyName(35, "");
            this.MainImageList.Images.SetKeyName(36, "");
            this.MainImageList.Images.SetKeyName(37, "");
            this.MainImageList.Images.SetKeyName(38, "");
            this.MainImageList.Images.SetKeyName(39, "");
            this.MainImageList.Images.SetKeyName(40, "");
            this.MainImageList.Images.SetKeyName(41, "");
            this.MainImageList.Images.SetKeyName(42, "");
            this.MainImageList.Images.SetKeyName(43, "");
            this.MainImageList.Images.SetKeyName(44, "");
            this.MainImageList.Images.SetKeyName(45, "");
            this.MainImageList.Images.SetKeyName(46, "");
            this.MainImageList.Images.SetKeyName(47, "");
            this.MainImageList.Images.SetKeyName(48, "");
            this.MainImageList.Images.SetKeyName(49, "");
            this.MainImageList.Images.SetKeyName(50, "");
            this.MainImageList.Images.SetKeyName(51, "");
            this.MainImageList.Images.SetKeyName(52, "");
            this.MainImageList.Images.SetKeyName(53, "");
            this.MainImageList.Images.SetKeyName(54, "");
            this.MainImageList.Images.SetKeyName(55, "");
            this.MainImageList.Images.SetKeyName(56, "");
            this.MainImageList.Images.SetKeyName(57, "");
            this.MainImageList.Images.SetKeyName(58, "");
            this.MainImageList.Images.SetKeyName(59, "");
            this.MainImageList.Images.SetKeyName(60, "");
            this.MainImageList.Images.SetKeyName(61, "");
            this.MainImageList.Images.SetKeyName(62, "");
            this.MainImageList.Images.SetKeyName(63, "");
            this.MainImageList.Images.SetKeyName(64, "");
            this.MainImageList.Images.SetKeyName(65, "");
            this.MainImageList.Images.SetKeyName(66, "");
            this.MainImageList.Images.SetKeyName(67, "");
            this.MainImageList.Images.SetKeyName(68, "");
            this.MainImageList.Images.SetKeyName(69, "");
            this.MainImageList.Images.SetKeyName(70, "");
            this.MainImageList.Images.SetKeyName(71, "");
            this.MainImageList.Images.SetKeyName(72, "");
            this.MainImageList.Images.SetKeyName(73, "");
            this.MainImageList.Images.SetKeyName(74, "");
            this.MainImageList.Images.SetKeyName(75, "");
            this.MainImageList.Images.SetKeyName(76, "");
            this.MainImageList.Images.SetKeyName(77, "");
            this.MainImageList.Images.SetKeyName(78, "");
            this.MainImageList.Images.SetKeyName(79, "");
            this.MainImageList.Images.SetKeyName(80, "");
            this.MainImageList.Images.SetKeyName(81, "");
            this.MainImageList.Images.SetKeyName(82, "");
            this.MainImageList.Images.SetKeyName(83, "");
            this.MainImageList.Images.SetKeyName(84, "");
            this.MainImageList.Images.SetKeyName(85, "");
            this.MainImageList.Images.SetKeyName(86, "");
            this.MainImageList.Images.SetKeyName(87, "");
            this.MainImageList.Images.SetKeyName(88, "");
            this.MainImageList.Images.SetKeyName(89, "");
            this.MainImageList.Images.SetKeyName(90, "");
            this.MainImageList.Images.SetKeyName(91, "");
            this.MainImageList.Images.SetKeyName(92, "");
            this.MainImageList.Images.SetKeyName(93, "");
            this.MainImageList.Images.SetKeyName(94, "");
            this.MainImageList.Images.SetKeyName(95, "");
            this.MainImageList.Images.SetKeyName(96, "");
            this.MainImageList.Images.SetKeyName(97, "");
            this.MainImageList.Images.SetKeyName(98, "");
            this.MainImageList.Images.SetKeyName(99, "");
            this.MainImageList.Images.SetKeyName(100, "");
            this.MainImageList.Images.SetKeyName(101, "");
            this.MainImageList.Images.SetKeyName(102, "");
            this.MainImageList.Images.SetKeyName(103, "");
            this.MainImageList.Images.SetKeyName(104, "");
            this.MainImageList.Images.SetKeyName(105, "");
            this.MainImageList.Images.SetKeyName(106, "");
            this.MainImageList.Images.SetKeyName(107, "");
            this.MainImageList.Images.SetKeyName(108, "");
            this.MainImageList.Images.SetKeyName(109, "ReplaceTexture.png");
            this.MainImageList.Images.SetKeyName(110, "PickMaterial.png");
            this.MainImageList.Images.SetKeyName(111, "ReplaceMaterial.png");
            this.MainImageList.Images.SetKeyName(112, "Ungroup.png");
            this.MainImageList.Images.SetKeyName(113, "DrawPriorityDown.png");
            this.MainImageList.Images.SetKeyName(114, "DrawPriorityMax.png");
            this.MainImageList.Images.SetKeyName(115, "DrawPriorityMin.png");
            this.MainImageList.Images.SetKeyName(116, "DrawPriorityUp.png");
            this.MainImageList.Images.SetKeyName(117, "Group.png");
            this.MainImageList.Images.SetKeyName(118, "SetViewpoint.png");
            this.MainImageList.Images.SetKeyName(119, "GuideHow8.bmp");
            this.MainImageList.Images.SetKeyName(120, "AssignProperties.png");
            this.MainImageList.Images.SetKeyName(121, "CumulativeMeasurement.bmp");
            this.MainImageList.Images.SetKeyName(122, "CumulativeMeasurementHow1.bmp");
            this.MainImageList.Images.SetKeyName(123, "CumulativeMeasurementHow2.bmp");
            this.MainImageList.Images.SetKeyName(124, "GridSettingsPage16.png");
            this.MainImageList.Images.SetKeyName(125, "SnapSettingsPage16.png");
            this.MainImageList.Images.SetKeyName(126, "TextLabel.png");
            this.MainImageList.Images.SetKeyName(127, "TextLabelHowLine.bmp");
            this.MainImageList.Images.SetKeyName(128, "Visu_FF16.png");
            this.MainImageList.Images.SetKeyName(129, "RotateInViewPlane.bmp");
            this.MainImageList.Images.SetKeyName(130, "RotatePointInViewPlane.bmp");
            this.MainImageList.Images.SetKeyName(131, "ShowGuides.png");
            this.MainImageList.Images.SetKeyName(132, "ShowLineWidth.png");
            this.MainImageList.Images.SetKeyName(133, "walking16.png");
            this.MainImageList.Images.SetKeyName(134, "CopyTo");
            this.MainImageList.Images.SetKeyName(135, "MultiCopy");
            this.MainImageList.Images.SetKeyName(136, "RaytraceSection16.png");
            this.MainImageList.Images.SetKeyName(137, "ShadowSim.png");
            this.MainImageList.Images.SetKeyName(138, "MeasuringHow4.bmp");
            this.MainImageList.Images.SetKeyName(139, "MeasuringHow3.bmp");
            // 
            // MainToolbarsManager
            // 
            this.MainToolbarsManager.DesignerFlags = 1;
            this.MainToolbarsManager.DockWithinContainer = this;
            this.MainToolbarsManager.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
            this.MainToolbarsManager.ImageListSmall = this.MainImageList;
            this.MainToolbarsManager.OptionSets.Add(optionSet1);
            this.MainToolbarsManager.OptionSets.Add(optionSet2);
            this.MainToolbarsManager.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.AllowImageEditing;
            this.MainToolbarsManager.ShowFullMenusDelay = 500;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            ultraToolbar1.IsMainMenuBar = true;
            ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            FileMenu,
            EditMenu,
            ViewMenu,
            Settings,
            WindowMenu,
            OutputMenu,
            HelpMenu});
            resources.ApplyResources(ultraToolbar1, "ultraToolbar1");
            // 
            // ultraToolbar2
            // 
            ultraToolbar2.DockedColumn = 0;
            ultraToolbar2.DockedRow = 1;
            Print.InstanceProps.IsFirstInGroup = true;
            Cut.InstanceProps.IsFirstInGroup = true;
            Undo.InstanceProps.IsFirstInGroup = true;
            ZoomRect.InstanceProps.IsFirstInGroup = true;
            RefreshView.InstanceProps.IsFirstInGroup = true;
            Grid.InstanceProps.IsFirstInGroup = true;
            ultraToolbar2.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            New,
            Open,
            Save,
            SaveAll,
            Print,
            Cut,
            Copy,
            Paste,
            Delete,
            Undo,
            Redo,
            ZoomRect,
            ZoomIn,
            ZoomOut,
            ZoomAll,
            RefreshView,
            Grid,
            Snap,
            ShowLineWidth,
            ShowGuides});
            resources.ApplyResources(ultraToolbar2, "ultraToolbar2");
            // 
            // ultraToolbar3
            // 
            ultraToolbar3.DockedColumn = 0;
            ultraToolbar3.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            ultraToolbar3.DockedRow = 1;
            ultraToolbar3.FloatingLocation = new System.Drawing.Point(1214, 216);
            ultraToolbar3.FloatingSize = new System.Drawing.Size(145, 72);
            Select.InstanceProps.IsFirstInGroup = true;
            ultraToolbar3.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            Tools,
            Select,
            Guides,
            Measuring,
            Measurement,
            Text});
            resources.ApplyResources(ultraToolbar3, "ultraToolbar3");
            // 
            // ultraToolbar4
            // 
            ultraToolbar4.DockedColumn = 0;
            ultraToolbar4.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            ultraToolbar4.DockedRow = 2;
            ultraToolbar4.FloatingSize = new System.Drawing.Size(650, 78);
            SelectHow1.Checked = true;
            SelectHow1.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            GuideHow1.Checked = true;
            GuideHow1.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            GuideEllipseHow1.Checked = true;
            GuideEllipseHow1.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            GuideHow2.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            GuideHow3.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            GuideHow4.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            GuideHow5.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            GuideHow6.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            StateButtonTool1.Checked = true;
            GuideHow7.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            GuideHow8.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            GuideRectHow1.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            GuideCircleHow2.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            StateButtonTool3.Checked = true;
            StateButtonTool3.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            GuideCircleHow3.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            GuideCircleHow4.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            GuideCircleHow5.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            GuideCircleHow6.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            Guide3DHow1.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            Guide3DHow2.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            Guide3DHow3.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            Guide3DHow4.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            Guide3DHow5.Checked = true;
            Guide3DHow5.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            Guide3DHow6.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            Guide3DHow7.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            Guide3DHow8.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            Guide3DHow9.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            Guide3DHow10.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            Guide3DHow11.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            Guide3DHow12.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            GuideEllipseHow2.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            GuideEllipseHow3.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            MeasuringDistance.Checked = true;
            MeasuringDistance.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            MeasuringLinePoint.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            SingleMeasurementHow1.Checked = true;
            SingleMeasurementHow1.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            SingleMeasurementHow2.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            SingleMeasurementHow3.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            MultiMeasurementHow1.Checked = true;
            MultiMeasurementHow1.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            MultiMeasurementHow2.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            MultiMeasurementHow3.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            MeasurementHeight1How1.Checked = true;
            MeasurementHeight1How1.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            MeasurementHeight2How1.Checked = true;
            MeasurementHeight2How1.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            CumulativeMeasurementHow1.Checked = true;
            CumulativeMeasurementHow1.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            CumulativeMeasurementHow2.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            AngleMeasurementHow1.Checked = true;
            TextHow1.Checked = true;
            TextHow1.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            SectionViewHow1.Checked = true;
            SectionViewHow1.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            SectionViewHow2.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            MoveSelection.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            RotateSelectionViewPlane.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            RotateSelectionPointViewPlane.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            RotateSelectionZAxis.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            RotateSelectionXAxis.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            RotateSelectionYAxis.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            TextLabelHowLine.Checked = true;
            TextLabelHowLine.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar4.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            SelectHow1,
            GuideHow1,
            GuideEllipseHow1,
            GuideHow2,
            GuideHow3,
            GuideHow4,
            GuideHow5,
            GuideHow6,
            StateButtonTool1,
            GuideHow7,
            GuideHow8,
            GuideRectHow1,
            GuideCircleHow2,
            StateButtonTool3,
            GuideCircleHow3,
            GuideCircleHow4,
            GuideCircleHow5,
            GuideCircleHow6,
            Guide3DHow1,
            Guide3DHow2,
            Guide3DHow3,
            Guide3DHow4,
            Guide3DHow5,
            Guide3DHow6,
            Guide3DHow7,
            Guide3DHow8,
            Guide3DHow9,
            Guide3DHow10,
            Guide3DHow11,
            Guide3DHow12,
            GuideEllipseHow2,
            GuideEllipseHow3,
            MeasuringDistance,
            MeasuringLinePoint,
            SingleMeasurementHow1,
            SingleMeasurementHow2,
            SingleMeasurementHow3,
            MultiMeasurementHow1,
            MultiMeasurementHow2,
            MultiMeasurementHow3,
            MeasurementHeight1How1,
            MeasurementHeight2How1,
            CumulativeMeasurementHow1,
            CumulativeMeasurementHow2,
            AngleMeasurementHow1,
            TextHow1,
            SectionViewHow1,
            MeasuringDistancePolygon,
            MeasuringAngle,
            SectionViewHow2,
            MoveSelection,
            MoveSelectionPoint,
            RotateSelectionViewPlane,
            RotateSelectionPointViewPlane,
            RotateSelectionZAxis,
            RotateSelectionXAxis,
            RotateSelectionYAxis,
            RotateSelectionZPointAxis,
            RotateSelectionXPointAxis,
            RotateSelectionYPointAxis,
            MultiCopySelection,
            CopySelectionPoint,
            AssignProperties,
            DrawingPriorityMax,
            DrawingPriorityMin,
            DrawingPriorityUp,
            DrawingPriorityDown,
            GroupObjects,
            UngroupObjects,
            TextLabelHowLine});
            resources.ApplyResources(ultraToolbar4, "ultraToolbar4");
            // 
            // ultraToolbar5
            // 
            ultraToolbar5.DockedColumn = 0;
            ultraToolbar5.DockedRow = 2;
            TabbedMDI.InstanceProps.IsFirstInGroup = true;
            SavePicture.InstanceProps.IsFirstInGroup = true;
            ultraToolbar5.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            New2DView,
            New3DView,
            NewSectionView,
            FullscreenWalkthrough,
            TabbedMDI,
            MDILayoutCascade,
            MDILayoutHorizontalTile,
            MDILayoutVerticalTile,
            SavePicture,
            SetPointOfView});
            resources.ApplyResources(ultraToolbar5, "ultraToolbar5");
            // 
            // ultraToolbar6
            // 
            ultraToolbar6.DockedColumn = 0;
            ultraToolbar6.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            ultraToolbar6.DockedRow = 0;
            ultraToolbar6.FloatingSize = new System.Drawing.Size(107, 24);
            resources.ApplyResources(ultraToolbar6, "ultraToolbar6");
            // 
            // ultraToolbar7
            // 
            ultraToolbar7.DockedColumn = 1;
            ultraToolbar7.DockedRow = 2;
            ViewOrtho.InstanceProps.IsFirstInGroup = true;
            BackgroundMode.InstanceProps.IsFirstInGroup = true;
            ReplaceMaterial.InstanceProps.IsFirstInGroup = true;
            Raytrace.InstanceProps.IsFirstInGroup = true;
            ViewPointCombo.InstanceProps.IsFirstInGroup = true;
            ultraToolbar7.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            DisplayMode,
            InternalLights,
            ViewOrtho,
            BackgroundMode,
            ReplaceMaterial,
            ReplaceTexture,
            SavePicture1,
            EditMaterial,
            Raytrace,
            RaytraceSection,
            WalkthroughMode,
            ShadowSim,
            ViewPointCombo,
            AddViewpointButton});
            resources.ApplyResources(ultraToolbar7, "ultraToolbar7");
            // 
            // ultraToolbar8
            // 
            ultraToolbar8.DockedColumn = 1;
            ultraToolbar8.DockedRow = 3;
            ultraToolbar8.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            ModificationCategories});
            resources.ApplyResources(ultraToolbar8, "ultraToolbar8");
            // 
            // ultraToolbar9
            // 
            ultraToolbar9.DockedColumn = 2;
            ultraToolbar9.DockedRow = 3;
            resources.ApplyResources(ultraToolbar9, "ultraToolbar9");
            // 
            // ultraToolbar10
            // 
            ultraToolbar10.DockedColumn = 0;
            ultraToolbar10.DockedRow = 4;
            resources.ApplyResources(ultraToolbar10, "ultraToolbar10");
            // 
            // ultraToolbar11
            // 
            ultraToolbar11.DockedColumn = 0;
            ultraToolbar11.DockedRow = 3;
            ultraToolbar11.ShowInToolbarList = false;
            resources.ApplyResources(ultraToolbar11, "ultraToolbar11");
            // 
            // Toolbars
            // 
            this.MainToolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1,
            ultraToolbar2,
            ultraToolbar3,
            ultraToolbar4,
            ultraToolbar5,
            ultraToolbar6,
            ultraToolbar7,
            ultraToolbar8,
            ultraToolbar9,
            ultraToolbar10,
            ultraToolbar11});
            this.MainToolbarsManager.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            this.InitializeComponentPart2();
            this.InitializeComponentPart3();
        }

        #endregion
    }
}
