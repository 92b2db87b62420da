/*
 * Creates the main window's menus and toolbar tools, gives them icons, shortcuts and localized
 * text, and registers them with the toolbar manager.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Brivelin.CyDocMan;
using Brivelin.CyCore;

using Infragistics.Win;

namespace Brivelin.CyApp
{
    public partial class MDIParent : System.Windows.Forms.Form, IMDIParent
    {

        /// <summary>
        /// Menu entries added through Tools.AddRange are keyed instances; the same-keyed tools
        /// registered with MainToolbarsManager at the end carry their icons, shortcuts and enabled
        /// state.
        /// </summary>
        private void InitializeComponentPart2()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MDIParent));
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool15 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FileMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool55 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool56 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Open");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool57 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool58 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool59 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveAs");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool60 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveAll");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool16 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FileImport");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool61 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Licensing");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool62 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DocumentProperties");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool63 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool64 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PrinterSetup");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool65 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
            Infragistics.Win.UltraWinToolbars.ListTool listTool2 = new Infragistics.Win.UltraWinToolbars.ListTool("MRUFiles");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool66 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New");
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool67 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Open");
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool68 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save");
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool69 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool70 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool71 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool72 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool17 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("EditMenu");
            Infragistics.Win.UltraWinToolbars.PopupControlContainerTool popupControlContainerTool5 = new Infragistics.Win.UltraWinToolbars.PopupControlContainerTool("Undo");
            Infragistics.Win.UltraWinToolbars.PopupControlContainerTool popupControlContainerTool6 = new Infragistics.Win.UltraWinToolbars.PopupControlContainerTool("Redo");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool73 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool74 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool75 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool76 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool77 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool78 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool79 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveAs");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool80 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveAll");
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ListTool listTool3 = new Infragistics.Win.UltraWinToolbars.ListTool("MRUFiles");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool81 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool18 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ViewMenu");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool70 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("StatusBar", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool71 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ToolTips", "");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool19 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ZoomMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool82 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RefreshView");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool20 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ViewToolbars");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool72 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("StatusBar", "");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool21 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Tools");
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool73 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Select", "");
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool74 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Measuring", "");
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool75 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("MeasuringDistance", "");
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool76 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("MeasuringLinePoint", "");
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool22 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Guides");
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool77 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("GuideLine", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool78 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("GuideRange", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool79 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("GuideRect", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool80 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("GuideCircle", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool81 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("GuideEllipse", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool82 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("GuideLine3D", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool83 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("GuideLine", "");
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool84 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("GuideRange", "");
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool85 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("GuideRect", "");
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool86 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("GuideCircle", "");
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool87 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("GuideEllipse", "");
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool23 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Measurement");
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool88 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("SingleMeasurement", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool89 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("MultiMeasurement", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool90 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("MeasurementHeight1", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool91 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("MeasurementHeight2", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool92 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("CumulativeMeasurement", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool93 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("AngleMeasurement", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool94 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("SingleMeasurement", "");
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool95 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("MultiMeasurement", "");
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool96 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("MeasurementHeight1", "");
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool97 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("MeasurementHeight2", "");
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool98 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("GuideHow1", "");
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool99 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("GuideHow2", "");
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool100 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("GuideHow3", "");
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool101 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("GuideHow4", "");
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool102 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("GuideHow5", "");
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool103 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("GuideHow6", "");
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool104 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("GuideHow7", "");
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool105 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("GuideHow8", "");
            Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool106 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("SingleMeasurementHow1", "");
            Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool107 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("MultiMeasurementHow1", "");
            Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool108 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("GuideCircleHow1", "");
            Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool109 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("GuideCircleHow2", "");
            Infragistics.Win.Appearance appearance43 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool110 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("GuideCircleHow3", "");
            Infragistics.Win.Appearance appearance44 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool111 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("GuideCircleHow4", "");
            Infragistics.Win.Appearance appearance45 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool112 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("GuideCircleHow5", "");
            Infragistics.Win.Appearance appearance46 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool113 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("GuideCircleHow6", "");
            Infragistics.Win.Appearance appearance47 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool114 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("GuideEllipseHow1", "");
            Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool115 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("GuideEllipseHow2", "");
            Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool116 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("GuideEllipseHow3", "");
            Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool117 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("SelectHow1", "");
            Infragistics.Win.Appearance appearance51 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool118 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("TextHow1", "");
            Infragistics.Win.Appearance appearance52 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool119 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("MeasurementHeight1How1", "");
            Infragistics.Win.Appearance appearance53 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool120 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("MeasurementHeight2How1", "");
            Infragistics.Win.Appearance appearance54 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool83 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ZoomRect");
            Infragistics.Win.Appearance appearance55 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool84 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ZoomIn");
            Infragistics.Win.Appearance appearance56 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool85 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ZoomOut");
            Infragistics.Win.Appearance appearance57 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool86 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ZoomAll");
            Infragistics.Win.Appearance appearance58 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool87 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RefreshView");
            Infragistics.Win.Appearance appearance59 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool24 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ZoomMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool88 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ZoomRect");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool89 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ZoomIn");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool90 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ZoomOut");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool91 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ZoomAll");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool92 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New2DView");
            Infragistics.Win.Appearance appearance60 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool93 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New3DView");
            Infragistics.Win.Appearance appearance61 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool25 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("WindowMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool94 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New2DView");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool95 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New3DView");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool121 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("NewSectionView", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool122 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("TabbedMDI", "");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool96 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MDILayoutCascade");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool97 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MDILayoutHorizontalTile");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool98 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MDILayoutVerticalTile");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool99 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MDILayoutArrangeIcons");
            Infragistics.Win.UltraWinToolbars.MdiWindowListTool mdiWindowListTool2 = new Infragistics.Win.UltraWinToolbars.MdiWindowListTool("MDIWindowList");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool26 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("HelpMenu");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool27 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("PlugInHelp");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool100 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpContent");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool101 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpIndex");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool102 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpFind");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool103 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TrainingVideos");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool104 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpInfo");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool123 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("TabbedMDI", "");
            Infragistics.Win.Appearance appearance63 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool105 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MDILayoutCascade");
            Infragistics.Win.Appearance appearance64 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool106 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MDILayoutHorizontalTile");
            Infragistics.Win.Appearance appearance65 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool107 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MDILayoutVerticalTile");
            Infragistics.Win.Appearance appearance66 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool108 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MDILayoutArrangeIcons");
            Infragistics.Win.UltraWinToolbars.MdiWindowListTool mdiWindowListTool3 = new Infragistics.Win.UltraWinToolbars.MdiWindowListTool("MDIWindowList");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool28 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Settings");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool109 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CommonSettings");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool110 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AppSettings");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool111 = new Infragistics.Win.UltraWinToolbars.ButtonTool("VisuSettings");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool112 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Customize");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool29 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Language");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool113 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Customize");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool114 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CommonSettings");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool115 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpContent");
            Infragistics.Win.Appearance appearance67 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool116 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpIndex");
            Infragistics.Win.Appearance appearance68 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool117 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpFind");
            Infragistics.Win.Appearance appearance69 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool118 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpInfo");
            Infragistics.Win.UltraWinToolbars.PopupControlContainerTool popupControlContainerTool7 = new Infragistics.Win.UltraWinToolbars.PopupControlContainerTool("Undo");
            Infragistics.Win.Appearance appearance70 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupControlContainerTool popupControlContainerTool8 = new Infragistics.Win.UltraWinToolbars.PopupControlContainerTool("Redo");
            Infragistics.Win.Appearance appearance71 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool124 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("DispWire", "DisplayMode");
            Infragistics.Win.Appearance appearance72 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool125 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("DispGTex", "DisplayMode");
            Infragistics.Win.Appearance appearance73 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool126 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("DispHiddenLine", "DisplayMode");
            Infragistics.Win.Appearance appearance74 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool127 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ViewOrtho", "");
            Infragistics.Win.Appearance appearance75 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool128 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("BackPic", "BackgroundMode");
            Infragistics.Win.Appearance appearance76 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool129 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("BackPicTile", "BackgroundMode");
            Infragistics.Win.Appearance appearance77 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool130 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("BackPicCenter", "BackgroundMode");
            Infragistics.Win.Appearance appearance78 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool131 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("BackPicEnvironment", "BackgroundMode");
            Infragistics.Win.Appearance appearance79 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool132 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("BackColor", "BackgroundMode");
            Infragistics.Win.Appearance appearance80 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool133 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("BackGradient", "BackgroundMode");
            Infragistics.Win.Appearance appearance81 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool119 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ChooseColor");
            Infragistics.Win.Appearance appearance82 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool120 = new Infragistics.Win.UltraWinToolbars.ButtonTool("LoadImage");
            Infragistics.Win.Appearance appearance83 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool30 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("DisplayMode");
            Infragistics.Win.Appearance appearance84 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool134 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("DispGTex", "DisplayMode");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool135 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("DispWire", "DisplayMode");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool136 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("DispHiddenLine", "DisplayMode");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool137 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("DispInklined", "DisplayMode");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool138 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("DispFullFeatured", "DisplayMode");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool31 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("BackgroundMode");
            Infragistics.Win.Appearance appearance85 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool139 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("BackColor", "BackgroundMode");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool140 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("BackGradient", "BackgroundMode");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool141 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("BackPic", "BackgroundMode");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool142 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("BackPicTile", "BackgroundMode");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool143 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("BackPicCenter", "BackgroundMode");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool144 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("BackPicEnvironment", "BackgroundMode");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool121 = new Infragistics.Win.UltraWinToolbars.ButtonTool("VisuSettings");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool122 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Raytrace");
            Infragistics.Win.Appearance appearance86 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool123 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SavePicture");
            Infragistics.Win.Appearance appearance87 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool145 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("GuideRectHow1", "");
            Infragistics.Win.Appearance appearance88 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool146 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("MultiMeasurementHow2", "");
            Infragistics.Win.Appearance appearance89 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool147 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("NewSectionView", "");
            Infragistics.Win.Appearance appearance90 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool148 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("SectionViewHow1", "");
            Infragistics.Win.Appearance appearance91 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool149 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("SectionViewHow2", "");
            Infragistics.Win.Appearance appearance92 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool150 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("MoveSelection", "");
            Infragistics.Win.Appearance appearance93 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool2 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("ViewPointCombo");
            Infragistics.Win.ValueList valueList1 = new Infragistics.Win.ValueList(0);
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool124 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddViewpointButton");
            Infragistics.Win.Appearance appearance94 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool151 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("RotateSelectionXAxis", "");
            Infragistics.Win.Appearance appearance95 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool152 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("RotateSelectionYAxis", "");
            Infragistics.Win.Appearance appearance96 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool153 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("RotateSelectionZAxis", "");
            Infragistics.Win.Appearance appearance97 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool125 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FullscreenWalkthrough");
            Infragistics.Win.Appearance appearance98 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool154 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("InternalLights", "");
            Infragistics.Win.Appearance appearance99 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool126 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RotateSelectionXPointAxis");
            Infragistics.Win.Appearance appearance100 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool127 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RotateSelectionYPointAxis");
            Infragistics.Win.Appearance appearance101 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool128 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RotateSelectionZPointAxis");
            Infragistics.Win.Appearance appearance102 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool129 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveSelectionPoint");
            Infragistics.Win.Appearance appearance103 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool155 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("SingleMeasurementHow2", "");
            Infragistics.Win.Appearance appearance104 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool156 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("MultiMeasurementHow3", "");
            Infragistics.Win.Appearance appearance105 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool157 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("GuideLine3D", "");
            Infragistics.Win.Appearance appearance106 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool158 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Guide3DHow5", "");
            Infragistics.Win.Appearance appearance107 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool159 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Guide3DHow4", "");
            Infragistics.Win.Appearance appearance108 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool160 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Guide3DHow6", "");
            Infragistics.Win.Appearance appearance109 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool161 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("SingleMeasurementHow3", "");
            Infragistics.Win.Appearance appearance110 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool162 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Guide3DHow1", "");
            Infragistics.Win.Appearance appearance111 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool163 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Guide3DHow2", "");
            Infragistics.Win.Appearance appearance112 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool164 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Guide3DHow3", "");
            Infragistics.Win.Appearance appearance113 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool165 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Guide3DHow7", "");
            Infragistics.Win.Appearance appearance114 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool166 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Guide3DHow8", "");
            Infragistics.Win.Appearance appearance115 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool167 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Guide3DHow9", "");
            Infragistics.Win.Appearance appearance116 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool168 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Guide3DHow11", "");
            Infragistics.Win.Appearance appearance117 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool169 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Guide3DHow12", "");
            Infragistics.Win.Appearance appearance118 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool170 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Guide3DHow10", "");
            Infragistics.Win.Appearance appearance119 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool32 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("OutputMenu");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool33 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Reports");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool34 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("3DOutput");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool35 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("2DFormats");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool36 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("BatchOutput");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool37 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("CNC");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool38 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Reports");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool39 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Lists");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool40 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Roombook");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool41 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("PopupMenuTool1");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool42 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("3DOutput");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool43 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Lists");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool44 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Roombook");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool45 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("2DFormats");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool46 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("CNC");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool130 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ReplaceMaterial");
            Infragistics.Win.Appearance appearance120 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool131 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ReplaceTexture");
            Infragistics.Win.Appearance appearance121 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool132 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditMaterial");
            Infragistics.Win.Appearance appearance122 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool133 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DocumentProperties");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool134 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DrawingPriorityMax");
            Infragistics.Win.Appearance appearance123 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool135 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DrawingPriorityMin");
            Infragistics.Win.Appearance appearance124 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool136 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DrawingPriorityUp");
            Infragistics.Win.Appearance appearance125 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool137 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DrawingPriorityDown");
            Infragistics.Win.Appearance appearance126 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool138 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GroupObjects");
            Infragistics.Win.Appearance appearance127 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool139 = new Infragistics.Win.UltraWinToolbars.ButtonTool("UngroupObjects");
            Infragistics.Win.Appearance appearance128 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool140 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Licensing");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool141 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SetPointOfView");
            Infragistics.Win.Appearance appearance129 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool47 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ModificationCategories");
            Infragistics.Win.Appearance appearance130 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool142 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AssignProperties");
            Infragistics.Win.Appearance appearance131 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool48 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("PlugInHelp");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool49 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FileImport");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool50 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Language");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool171 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ToolTips", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool172 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("CumulativeMeasurement", "");
            Infragistics.Win.Appearance appearance132 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool173 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("CumulativeMeasurementHow1", "");
            Infragistics.Win.Appearance appearance133 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool174 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("CumulativeMeasurementHow2", "");
            Infragistics.Win.Appearance appearance134 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool175 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Grid", "");
            Infragistics.Win.Appearance appearance135 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool176 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Snap", "");
            Infragistics.Win.Appearance appearance136 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool177 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("TextTool", "");
            Infragistics.Win.Appearance appearance137 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool178 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("TextLabelTool", "");
            Infragistics.Win.Appearance appearance138 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool51 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Text");
            Infragistics.Win.Appearance appearance139 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool179 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("TextTool", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool180 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("TextLabelTool", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool181 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("TextLabelHowLine", "");
            Infragistics.Win.Appearance appearance140 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool182 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("DispInklined", "DisplayMode");
            Infragistics.Win.Appearance appearance141 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool183 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("DispFullFeatured", "DisplayMode");
            Infragistics.Win.Appearance appearance142 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool184 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("RotateSelectionViewPlane", "");
            Infragistics.Win.Appearance appearance143 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool185 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("RotateSelectionPointViewPlane", "");
            Infragistics.Win.Appearance appearance144 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool52 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("BatchOutput");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool143 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PrinterSetup");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool186 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ShowLineWidth", "");
            Infragistics.Win.Appearance appearance145 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool187 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ShowGuides", "");
            Infragistics.Win.Appearance appearance146 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool144 = new Infragistics.Win.UltraWinToolbars.ButtonTool("WalkthroughMode");
            Infragistics.Win.Appearance appearance147 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool145 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CopySelectionPoint");
            Infragistics.Win.Appearance appearance148 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool146 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MultiCopySelection");
            Infragistics.Win.Appearance appearance149 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool147 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RaytraceSection");
            Infragistics.Win.Appearance appearance150 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool148 = new Infragistics.Win.UltraWinToolbars.ButtonTool("TrainingVideos");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool149 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AppSettings");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool150 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShadowSim");
            Infragistics.Win.Appearance appearance151 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool188 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Copy of CumulativeMeasurement", "");
            Infragistics.Win.Appearance appearance152 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool189 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Copy of MeasuringDistance", "");
            Infragistics.Win.Appearance appearance153 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool190 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("MeasuringAngle", "");
            Infragistics.Win.Appearance appearance154 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool191 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("MeasuringDistancePolygon", "");
            Infragistics.Win.Appearance appearance155 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool192 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("AngleMeasurementHow1", "");
            Infragistics.Win.Appearance appearance156 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool193 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("AngleMeasurement", "");
            Infragistics.Win.Appearance appearance157 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool53 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ViewToolbars");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool151 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowAllToolbars");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool152 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HideAllToolbars");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool153 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ShowAllToolbars");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool154 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HideAllToolbars");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool155 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SimpleTools");
            // 
            // popupMenuTool15
            // 
            resources.ApplyResources(popupMenuTool15.SharedPropsInternal, "popupMenuTool15.SharedPropsInternal");
            // 
            // buttonTool58
            // 
            buttonTool58.InstanceProps.IsFirstInGroup = true;
            // 
            // popupMenuTool16
            // 
            popupMenuTool16.InstanceProps.IsFirstInGroup = true;
            // 
            // buttonTool61
            // 
            buttonTool61.InstanceProps.IsFirstInGroup = true;
            // 
            // buttonTool62
            // 
            buttonTool62.InstanceProps.IsFirstInGroup = true;
            // 
            // buttonTool63
            // 
            buttonTool63.InstanceProps.IsFirstInGroup = true;
            // 
            // buttonTool65
            // 
            buttonTool65.InstanceProps.IsFirstInGroup = true;
            // 
            // popupMenuTool15.Tools
            // 
            popupMenuTool15.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool55,
            buttonTool56,
            buttonTool57,
            buttonTool58,
            buttonTool59,
            buttonTool60,
            popupMenuTool16,
            buttonTool61,
            buttonTool62,
            buttonTool63,
            buttonTool64,
            buttonTool65,
            listTool2});
            popupMenuTool15.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool66
            // 
            appearance7.Image = 0;
            buttonTool66.SharedPropsInternal.AppearancesSmall.Appearance = appearance7;
            resources.ApplyResources(buttonTool66.SharedPropsInternal, "buttonTool55.SharedPropsInternal");
            buttonTool66.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
            buttonTool66.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool67
            // 
            appearance8.Image = 1;
            buttonTool67.SharedPropsInternal.AppearancesSmall.Appearance = appearance8;
            resources.ApplyResources(buttonTool67.SharedPropsInternal, "buttonTool56.SharedPropsInternal");
            buttonTool67.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
            buttonTool67.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool68
            // 
            appearance9.Image = 2;
            buttonTool68.SharedPropsInternal.AppearancesSmall.Appearance = appearance9;
            resources.ApplyResources(buttonTool68.SharedPropsInternal, "buttonTool57.SharedPropsInternal");
            buttonTool68.SharedPropsInternal.Enabled = false;
            buttonTool68.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
            buttonTool68.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool69
            // 
            appearance10.Image = 5;
            buttonTool69.SharedPropsInternal.AppearancesSmall.Appearance = appearance10;
            resources.ApplyResources(buttonTool69.SharedPropsInternal, "buttonTool58.SharedPropsInternal");
            buttonTool69.SharedPropsInternal.Enabled = false;
            buttonTool69.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
            buttonTool69.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool70
            // 
            appearance11.Image = 3;
            buttonTool70.SharedPropsInternal.AppearancesSmall.Appearance = appearance11;
            resources.ApplyResources(buttonTool70.SharedPropsInternal, "buttonTool59.SharedPropsInternal");
            buttonTool70.SharedPropsInternal.Enabled = false;
            buttonTool70.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
            buttonTool70.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool71
            // 
            appearance12.Image = 6;
            buttonTool71.SharedPropsInternal.AppearancesSmall.Appearance = appearance12;
            resources.ApplyResources(buttonTool71.SharedPropsInternal, "buttonTool60.SharedPropsInternal");
            buttonTool71.SharedPropsInternal.Enabled = false;
            buttonTool71.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
            buttonTool71.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool72
            // 
            appearance13.Image = 7;
            buttonTool72.SharedPropsInternal.AppearancesSmall.Appearance = appearance13;
            resources.ApplyResources(buttonTool72.SharedPropsInternal, "buttonTool61.SharedPropsInternal");
            buttonTool72.SharedPropsInternal.Enabled = false;
            buttonTool72.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
            buttonTool72.ForceApplyResources = "SharedPropsInternal";
            // 
            // popupMenuTool17
            // 
            resources.ApplyResources(popupMenuTool17.SharedPropsInternal, "popupMenuTool17.SharedPropsInternal");
            // 
            // buttonTool73
            // 
            buttonTool73.InstanceProps.IsFirstInGroup = true;
            // 
            // popupMenuTool17.Tools
            // 
            popupMenuTool17.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupControlContainerTool5,
            popupControlContainerTool6,
            buttonTool73,
            buttonTool74,
            buttonTool75,
            buttonTool76});
            popupMenuTool17.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool77
            // 
            appearance14.Image = 8;
            buttonTool77.SharedPropsInternal.AppearancesSmall.Appearance = appearance14;
            resources.ApplyResources(buttonTool77.SharedPropsInternal, "buttonTool66.SharedPropsInternal");
            buttonTool77.SharedPropsInternal.Enabled = false;
            buttonTool77.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.Del;
            buttonTool77.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool78
            // 
            resources.ApplyResources(buttonTool78.SharedPropsInternal, "buttonTool67.SharedPropsInternal");
            buttonTool78.SharedPropsInternal.Enabled = false;
            buttonTool78.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool79
            // 
            resources.ApplyResources(buttonTool79.SharedPropsInternal, "buttonTool68.SharedPropsInternal");
            buttonTool79.SharedPropsInternal.Enabled = false;
            buttonTool79.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool80
            // 
            appearance15.Image = 18;
            buttonTool80.SharedPropsInternal.AppearancesSmall.Appearance = appearance15;
            resources.ApplyResources(buttonTool80.SharedPropsInternal, "buttonTool69.SharedPropsInternal");
            buttonTool80.SharedPropsInternal.Enabled = false;
            buttonTool80.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftS;
            buttonTool80.ForceApplyResources = "SharedPropsInternal";
            // 
            // listTool3
            // 
            listTool3.DisplayCheckmark = false;
            listTool3.MaxItemsToDisplay = 6;
            resources.ApplyResources(listTool3.SharedPropsInternal, "listTool2.SharedPropsInternal");
            listTool3.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool81
            // 
            resources.ApplyResources(buttonTool81.SharedPropsInternal, "buttonTool70.SharedPropsInternal");
            buttonTool81.ForceApplyResources = "SharedPropsInternal";
            // 
            // popupMenuTool18
            // 
            resources.ApplyResources(popupMenuTool18.SharedPropsInternal, "popupMenuTool18.SharedPropsInternal");
            // 
            // stateButtonTool70
            // 
            stateButtonTool70.Checked = true;
            stateButtonTool70.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            // 
            // stateButtonTool71
            // 
            stateButtonTool71.Checked = true;
            stateButtonTool71.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            // 
            // popupMenuTool19
            // 
            popupMenuTool19.InstanceProps.IsFirstInGroup = true;
            // 
            // buttonTool82
            // 
            buttonTool82.InstanceProps.IsFirstInGroup = true;
            // 
            // popupMenuTool18.Tools
            // 
            popupMenuTool18.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            stateButtonTool70,
            stateButtonTool71,
            popupMenuTool19,
            buttonTool82,
            popupMenuTool20});
            popupMenuTool18.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool72
            // 
            stateButtonTool72.Checked = true;
            stateButtonTool72.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            resources.ApplyResources(stateButtonTool72.SharedPropsInternal, "stateButtonTool70.SharedPropsInternal");
            stateButtonTool72.ForceApplyResources = "SharedPropsInternal";
            // 
            // popupMenuTool21
            // 
            popupMenuTool21.DropDownArrowStyle = Infragistics.Win.UltraWinToolbars.DropDownArrowStyle.Segmented;
            appearance16.Image = 12;
            popupMenuTool21.SharedPropsInternal.AppearancesSmall.Appearance = appearance16;
            resources.ApplyResources(popupMenuTool21.SharedPropsInternal, "popupMenuTool21.SharedPropsInternal");
            popupMenuTool21.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool73
            // 
            appearance17.Image = 11;
            stateButtonTool73.SharedPropsInternal.AppearancesSmall.Appearance = appearance17;
            resources.ApplyResources(stateButtonTool73.SharedPropsInternal, "stateButtonTool71.SharedPropsInternal");
            stateButtonTool73.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool74
            // 
            appearance18.Image = 19;
            stateButtonTool74.SharedPropsInternal.AppearancesSmall.Appearance = appearance18;
            resources.ApplyResources(stateButtonTool74.SharedPropsInternal, "stateButtonTool72.SharedPropsInternal");
            stateButtonTool74.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool75
            // 
            stateButtonTool75.Checked = true;
            appearance19.Image = 20;
            stateButtonTool75.SharedPropsInternal.AppearancesSmall.Appearance = appearance19;
            resources.ApplyResources(stateButtonTool75.SharedPropsInternal, "stateButtonTool73.SharedPropsInternal");
            stateButtonTool75.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool76
            // 
            appearance20.Image = 21;
            stateButtonTool76.SharedPropsInternal.AppearancesSmall.Appearance = appearance20;
            resources.ApplyResources(stateButtonTool76.SharedPropsInternal, "stateButtonTool74.SharedPropsInternal");
            stateButtonTool76.ForceApplyResources = "SharedPropsInternal";
            // 
            // popupMenuTool22
            // 
            popupMenuTool22.DropDownArrowStyle = Infragistics.Win.UltraWinToolbars.DropDownArrowStyle.Segmented;
            appearance21.Image = 22;
            popupMenuTool22.SharedPropsInternal.AppearancesSmall.Appearance = appearance21;
            resources.ApplyResources(popupMenuTool22.SharedPropsInternal, "popupMenuTool22.SharedPropsInternal");
            // 
            // stateButtonTool77
            // 
            stateButtonTool77.Checked = true;
            // 
            // popupMenuTool22.Tools
            // 
            popupMenuTool22.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            stateButtonTool77,
            stateButtonTool78,
            stateButtonTool79,
            stateButtonTool80,
            stateButtonTool81,
            stateButtonTool82});
            popupMenuTool22.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool83
            // 
            stateButtonTool83.Checked = true;
            appearance22.Image = 22;
            stateButtonTool83.SharedPropsInternal.AppearancesSmall.Appearance = appearance22;
            resources.ApplyResources(stateButtonTool83.SharedPropsInternal, "stateButtonTool81.SharedPropsInternal");
            stateButtonTool83.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool84
            // 
            appearance23.Image = 23;
            stateButtonTool84.SharedPropsInternal.AppearancesSmall.Appearance = appearance23;
            resources.ApplyResources(stateButtonTool84.SharedPropsInternal, "stateButtonTool82.SharedPropsInternal");
            stateButtonTool84.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool85
            // 
            appearance24.Image = 24;
            stateButtonTool85.SharedPropsInternal.AppearancesSmall.Appearance = appearance24;
            resources.ApplyResources(stateButtonTool85.SharedPropsInternal, "stateButtonTool83.SharedPropsInternal");
            stateButtonTool85.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool86
            // 
            appearance25.Image = 25;
            stateButtonTool86.SharedPropsInternal.AppearancesSmall.Appearance = appearance25;
            resources.ApplyResources(stateButtonTool86.SharedPropsInternal, "stateButtonTool84.SharedPropsInternal");
            stateButtonTool86.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool87
            // 
            appearance26.Image = 26;
            stateButtonTool87.SharedPropsInternal.AppearancesSmall.Appearance = appearance26;
            resources.ApplyResources(stateButtonTool87.SharedPropsInternal, "stateButtonTool85.SharedPropsInternal");
            stateButtonTool87.ForceApplyResources = "SharedPropsInternal";
            // 
            // popupMenuTool23
            // 
            popupMenuTool23.DropDownArrowStyle = Infragistics.Win.UltraWinToolbars.DropDownArrowStyle.Segmented;
            appearance27.Image = 42;
            popupMenuTool23.SharedPropsInternal.AppearancesSmall.Appearance = appearance27;
            resources.ApplyResources(popupMenuTool23.SharedPropsInternal, "popupMenuTool23.SharedPropsInternal");
            // 
            // stateButtonTool88
            // 
            stateButtonTool88.Checked = true;
            // 
            // popupMenuTool23.Tools
            // 
            popupMenuTool23.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            stateButtonTool88,
            stateButtonTool89,
            stateButtonTool90,
            stateButtonTool91,
            stateButtonTool92,
            stateButtonTool93});
            popupMenuTool23.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool94
            // 
            stateButtonTool94.Checked = true;
            appearance28.Image = 84;
            stateButtonTool94.SharedPropsInternal.AppearancesSmall.Appearance = appearance28;
            resources.ApplyResources(stateButtonTool94.SharedPropsInternal, "stateButtonTool92.SharedPropsInternal");
            stateButtonTool94.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool95
            // 
            appearance29.Image = 86;
            stateButtonTool95.SharedPropsInternal.AppearancesSmall.Appearance = appearance29;
            resources.ApplyResources(stateButtonTool95.SharedPropsInternal, "stateButtonTool93.SharedPropsInternal");
            stateButtonTool95.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool96
            // 
            appearance30.Image = 48;
            stateButtonTool96.SharedPropsInternal.AppearancesSmall.Appearance = appearance30;
            resources.ApplyResources(stateButtonTool96.SharedPropsInternal, "stateButtonTool94.SharedPropsInternal");
            stateButtonTool96.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool97
            // 
            appearance31.Image = 49;
            stateButtonTool97.SharedPropsInternal.AppearancesSmall.Appearance = appearance31;
            resources.ApplyResources(stateButtonTool97.SharedPropsInternal, "stateButtonTool95.SharedPropsInternal");
            stateButtonTool97.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool98
            // 
            stateButtonTool98.Checked = true;
            appearance32.Image = 27;
            stateButtonTool98.SharedPropsInternal.AppearancesSmall.Appearance = appearance32;
            resources.ApplyResources(stateButtonTool98.SharedPropsInternal, "stateButtonTool96.SharedPropsInternal");
            stateButtonTool98.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool99
            // 
            appearance33.Image = 28;
            stateButtonTool99.SharedPropsInternal.AppearancesSmall.Appearance = appearance33;
            resources.ApplyResources(stateButtonTool99.SharedPropsInternal, "stateButtonTool97.SharedPropsInternal");
            stateButtonTool99.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool100
            // 
            appearance34.Image = 29;
            stateButtonTool100.SharedPropsInternal.AppearancesSmall.Appearance = appearance34;
            resources.ApplyResources(stateButtonTool100.SharedPropsInternal, "stateButtonTool98.SharedPropsInternal");
            stateButtonTool100.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool101
            // 
            appearance35.Image = 30;
            stateButtonTool101.SharedPropsInternal.AppearancesSmall.Appearance = appearance35;
            resources.ApplyResources(stateButtonTool101.SharedPropsInternal, "stateButtonTool99.SharedPropsInternal");
            stateButtonTool101.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool102
            // 
            appearance36.Image = 31;
            stateButtonTool102.SharedPropsInternal.AppearancesSmall.Appearance = appearance36;
            resources.ApplyResources(stateButtonTool102.SharedPropsInternal, "stateButtonTool100.SharedPropsInternal");
            stateButtonTool102.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool103
            // 
            appearance37.Image = 32;
            stateButtonTool103.SharedPropsInternal.AppearancesSmall.Appearance = appearance37;
            resources.ApplyResources(stateButtonTool103.SharedPropsInternal, "stateButtonTool101.SharedPropsInternal");
            stateButtonTool103.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool104
            // 
            appearance38.Image = 119;
            stateButtonTool104.SharedPropsInternal.AppearancesSmall.Appearance = appearance38;
            resources.ApplyResources(stateButtonTool104.SharedPropsInternal, "stateButtonTool102.SharedPropsInternal");
            stateButtonTool104.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool105
            // 
            appearance39.Image = 33;
            stateButtonTool105.SharedPropsInternal.AppearancesSmall.Appearance = appearance39;
            resources.ApplyResources(stateButtonTool105.SharedPropsInternal, "stateButtonTool103.SharedPropsInternal");
            stateButtonTool105.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool106
            // 
            stateButtonTool106.Checked = true;
            appearance40.Image = 85;
            stateButtonTool106.SharedPropsInternal.AppearancesSmall.Appearance = appearance40;
            resources.ApplyResources(stateButtonTool106.SharedPropsInternal, "stateButtonTool104.SharedPropsInternal");
            stateButtonTool106.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool107
            // 
            stateButtonTool107.Checked = true;
            appearance41.Image = 87;
            stateButtonTool107.SharedPropsInternal.AppearancesSmall.Appearance = appearance41;
            resources.ApplyResources(stateButtonTool107.SharedPropsInternal, "stateButtonTool105.SharedPropsInternal");
            stateButtonTool107.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool108
            // 
            stateButtonTool108.Checked = true;
            appearance42.Image = 25;
            stateButtonTool108.SharedPropsInternal.AppearancesSmall.Appearance = appearance42;
            resources.ApplyResources(stateButtonTool108.SharedPropsInternal, "stateButtonTool106.SharedPropsInternal");
            stateButtonTool108.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool109
            // 
            appearance43.Image = 35;
            stateButtonTool109.SharedPropsInternal.AppearancesSmall.Appearance = appearance43;
            resources.ApplyResources(stateButtonTool109.SharedPropsInternal, "stateButtonTool107.SharedPropsInternal");
            stateButtonTool109.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool110
            // 
            appearance44.Image = 36;
            stateButtonTool110.SharedPropsInternal.AppearancesSmall.Appearance = appearance44;
            resources.ApplyResources(stateButtonTool110.SharedPropsInternal, "stateButtonTool108.SharedPropsInternal");
            stateButtonTool110.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool111
            // 
            appearance45.Image = 37;
            stateButtonTool111.SharedPropsInternal.AppearancesSmall.Appearance = appearance45;
            resources.ApplyResources(stateButtonTool111.SharedPropsInternal, "stateButtonTool109.SharedPropsInternal");
            stateButtonTool111.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool112
            // 
            appearance46.Image = 38;
            stateButtonTool112.SharedPropsInternal.AppearancesSmall.Appearance = appearance46;
            resources.ApplyResources(stateButtonTool112.SharedPropsInternal, "stateButtonTool110.SharedPropsInternal");
            stateButtonTool112.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool113
            // 
            appearance47.Image = 39;
            stateButtonTool113.SharedPropsInternal.AppearancesSmall.Appearance = appearance47;
            resources.ApplyResources(stateButtonTool113.SharedPropsInternal, "stateButtonTool111.SharedPropsInternal");
            stateButtonTool113.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool114
            // 
            stateButtonTool114.Checked = true;
            appearance48.Image = 26;
            stateButtonTool114.SharedPropsInternal.AppearancesSmall.Appearance = appearance48;
            resources.ApplyResources(stateButtonTool114.SharedPropsInternal, "stateButtonTool112.SharedPropsInternal");
            stateButtonTool114.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool115
            // 
            appearance49.Image = 40;
            stateButtonTool115.SharedPropsInternal.AppearancesSmall.Appearance = appearance49;
            resources.ApplyResources(stateButtonTool115.SharedPropsInternal, "stateButtonTool113.SharedPropsInternal");
            stateButtonTool115.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool116
            // 
            appearance50.Image = 41;
            stateButtonTool116.SharedPropsInternal.AppearancesSmall.Appearance = appearance50;
            resources.ApplyResources(stateButtonTool116.SharedPropsInternal, "stateButtonTool114.SharedPropsInternal");
            stateButtonTool116.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool117
            // 
            stateButtonTool117.Checked = true;
            appearance51.Image = 11;
            stateButtonTool117.SharedPropsInternal.AppearancesSmall.Appearance = appearance51;
            resources.ApplyResources(stateButtonTool117.SharedPropsInternal, "stateButtonTool115.SharedPropsInternal");
            stateButtonTool117.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool118
            // 
            stateButtonTool118.Checked = true;
            appearance52.Image = 52;
            stateButtonTool118.SharedPropsInternal.AppearancesSmall.Appearance = appearance52;
            resources.ApplyResources(stateButtonTool118.SharedPropsInternal, "stateButtonTool116.SharedPropsInternal");
            stateButtonTool118.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool119
            // 
            stateButtonTool119.Checked = true;
            appearance53.Image = 48;
            stateButtonTool119.SharedPropsInternal.AppearancesSmall.Appearance = appearance53;
            resources.ApplyResources(stateButtonTool119.SharedPropsInternal, "stateButtonTool117.SharedPropsInternal");
            stateButtonTool119.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool120
            // 
            stateButtonTool120.Checked = true;
            appearance54.Image = 49;
            stateButtonTool120.SharedPropsInternal.AppearancesSmall.Appearance = appearance54;
            resources.ApplyResources(stateButtonTool120.SharedPropsInternal, "stateButtonTool118.SharedPropsInternal");
            stateButtonTool120.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool83
            // 
            appearance55.Image = 53;
            buttonTool83.SharedPropsInternal.AppearancesSmall.Appearance = appearance55;
            resources.ApplyResources(buttonTool83.SharedPropsInternal, "buttonTool72.SharedPropsInternal");
            buttonTool83.SharedPropsInternal.Enabled = false;
            buttonTool83.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool84
            // 
            appearance56.Image = 54;
            buttonTool84.SharedPropsInternal.AppearancesSmall.Appearance = appearance56;
            resources.ApplyResources(buttonTool84.SharedPropsInternal, "buttonTool73.SharedPropsInternal");
            buttonTool84.SharedPropsInternal.Enabled = false;
            buttonTool84.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool85
            // 
            appearance57.Image = 55;
            buttonTool85.SharedPropsInternal.AppearancesSmall.Appearance = appearance57;
            resources.ApplyResources(buttonTool85.SharedPropsInternal, "buttonTool74.SharedPropsInternal");
            buttonTool85.SharedPropsInternal.Enabled = false;
            buttonTool85.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool86
            // 
            appearance58.Image = 56;
            buttonTool86.SharedPropsInternal.AppearancesSmall.Appearance = appearance58;
            resources.ApplyResources(buttonTool86.SharedPropsInternal, "buttonTool75.SharedPropsInternal");
            buttonTool86.SharedPropsInternal.Enabled = false;
            buttonTool86.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool87
            // 
            appearance59.Image = 57;
            buttonTool87.SharedPropsInternal.AppearancesSmall.Appearance = appearance59;
            resources.ApplyResources(buttonTool87.SharedPropsInternal, "buttonTool76.SharedPropsInternal");
            buttonTool87.SharedPropsInternal.Enabled = false;
            buttonTool87.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.F5;
            buttonTool87.ForceApplyResources = "SharedPropsInternal";
            // 
            // popupMenuTool24
            // 
            resources.ApplyResources(popupMenuTool24.SharedPropsInternal, "popupMenuTool24.SharedPropsInternal");
            // 
            // popupMenuTool24.Tools
            // 
            popupMenuTool24.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool88,
            buttonTool89,
            buttonTool90,
            buttonTool91});
            popupMenuTool24.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool92
            // 
            appearance60.Image = 58;
            buttonTool92.SharedPropsInternal.AppearancesSmall.Appearance = appearance60;
            resources.ApplyResources(buttonTool92.SharedPropsInternal, "buttonTool81.SharedPropsInternal");
            buttonTool92.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool93
            // 
            appearance61.Image = 59;
            buttonTool93.SharedPropsInternal.AppearancesSmall.Appearance = appearance61;
            resources.ApplyResources(buttonTool93.SharedPropsInternal, "buttonTool82.SharedPropsInternal");
            buttonTool93.ForceApplyResources = "SharedPropsInternal";
            // 
            // popupMenuTool25
            // 
            resources.ApplyResources(popupMenuTool25.SharedPropsInternal, "popupMenuTool25.SharedPropsInternal");
            // 
            // stateButtonTool122
            // 
            stateButtonTool122.InstanceProps.IsFirstInGroup = true;
            // 
            // popupMenuTool25.Tools
            // 
            popupMenuTool25.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool94,
            buttonTool95,
            stateButtonTool121,
            stateButtonTool122,
            buttonTool96,
            buttonTool97,
            buttonTool98,
            buttonTool99,
            mdiWindowListTool2});
            popupMenuTool25.ForceApplyResources = "SharedPropsInternal";
            // 
            // popupMenuTool26
            // 
            resources.ApplyResources(popupMenuTool26.SharedPropsInternal, "popupMenuTool26.SharedPropsInternal");
            // 
            // popupMenuTool27
            // 
            popupMenuTool27.InstanceProps.IsFirstInGroup = true;
            // 
            // buttonTool100
            // 
            buttonTool100.InstanceProps.IsFirstInGroup = true;
            // 
            // buttonTool103
            // 
            buttonTool103.InstanceProps.IsFirstInGroup = true;
            // 
            // buttonTool104
            // 
            buttonTool104.InstanceProps.IsFirstInGroup = true;
            // 
            // popupMenuTool26.Tools
            // 
            popupMenuTool26.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool27,
            buttonTool100,
            buttonTool101,
            buttonTool102,
            buttonTool103,
            buttonTool104});
            popupMenuTool26.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool123
            // 
            appearance63.Image = 60;
            stateButtonTool123.SharedPropsInternal.AppearancesSmall.Appearance = appearance63;
            resources.ApplyResources(stateButtonTool123.SharedPropsInternal, "stateButtonTool121.SharedPropsInternal");
            stateButtonTool123.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool105
            // 
            appearance64.Image = 61;
            buttonTool105.SharedPropsInternal.AppearancesSmall.Appearance = appearance64;
            resources.ApplyResources(buttonTool105.SharedPropsInternal, "buttonTool94.SharedPropsInternal");
            buttonTool105.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool106
            // 
            appearance65.Image = 63;
            buttonTool106.SharedPropsInternal.AppearancesSmall.Appearance = appearance65;
            resources.ApplyResources(buttonTool106.SharedPropsInternal, "buttonTool95.SharedPropsInternal");
            buttonTool106.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool107
            // 
            appearance66.Image = 62;
            buttonTool107.SharedPropsInternal.AppearancesSmall.Appearance = appearance66;
            resources.ApplyResources(buttonTool107.SharedPropsInternal, "buttonTool96.SharedPropsInternal");
            buttonTool107.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool108
            // 
            resources.ApplyResources(buttonTool108.SharedPropsInternal, "buttonTool97.SharedPropsInternal");
            buttonTool108.ForceApplyResources = "SharedPropsInternal";
            // 
            // mdiWindowListTool3
            // 
            mdiWindowListTool3.DisplayArrangeIconsCommand = Infragistics.Win.UltraWinToolbars.MdiWindowListCommandDisplayStyle.Hide;
            mdiWindowListTool3.DisplayCascadeCommand = Infragistics.Win.UltraWinToolbars.MdiWindowListCommandDisplayStyle.Hide;
            mdiWindowListTool3.DisplayCloseWindowsCommand = Infragistics.Win.UltraWinToolbars.MdiWindowListCommandDisplayStyle.Hide;
            mdiWindowListTool3.DisplayMinimizeCommand = Infragistics.Win.UltraWinToolbars.MdiWindowListCommandDisplayStyle.Hide;
            mdiWindowListTool3.DisplayTileHorizontalCommand = Infragistics.Win.UltraWinToolbars.MdiWindowListCommandDisplayStyle.Hide;
            mdiWindowListTool3.DisplayTileVerticalCommand = Infragistics.Win.UltraWinToolbars.MdiWindowListCommandDisplayStyle.Hide;
            mdiWindowListTool3.MoreItemsText = "Weitere Fenster...";
            resources.ApplyResources(mdiWindowListTool3.SharedPropsInternal, "mdiWindowListTool2.SharedPropsInternal");
            mdiWindowListTool3.ForceApplyResources = "SharedPropsInternal";
            // 
            // popupMenuTool28
            // 
            resources.ApplyResources(popupMenuTool28.SharedPropsInternal, "popupMenuTool28.SharedPropsInternal");
            // 
            // buttonTool112
            // 
            buttonTool112.InstanceProps.IsFirstInGroup = true;
            // 
            // popupMenuTool28.Tools
            // 
            popupMenuTool28.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool109,
            buttonTool110,
            buttonTool111,
            buttonTool112,
            popupMenuTool29});
            popupMenuTool28.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool113
            // 
            resources.ApplyResources(buttonTool113.SharedPropsInternal, "buttonTool102.SharedPropsInternal");
            buttonTool113.SharedPropsInternal.Visible = false;
            buttonTool113.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool114
            // 
            resources.ApplyResources(buttonTool114.SharedPropsInternal, "buttonTool103.SharedPropsInternal");
            buttonTool114.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool115
            // 
            appearance67.Image = 64;
            buttonTool115.SharedPropsInternal.AppearancesSmall.Appearance = appearance67;
            resources.ApplyResources(buttonTool115.SharedPropsInternal, "buttonTool104.SharedPropsInternal");
            buttonTool115.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool115.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftF1;
            buttonTool115.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool116
            // 
            appearance68.Image = 65;
            buttonTool116.SharedPropsInternal.AppearancesSmall.Appearance = appearance68;
            resources.ApplyResources(buttonTool116.SharedPropsInternal, "buttonTool105.SharedPropsInternal");
            buttonTool116.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftF2;
            buttonTool116.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool117
            // 
            appearance69.Image = 66;
            buttonTool117.SharedPropsInternal.AppearancesSmall.Appearance = appearance69;
            resources.ApplyResources(buttonTool117.SharedPropsInternal, "buttonTool106.SharedPropsInternal");
            buttonTool117.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftF3;
            buttonTool117.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool118
            // 
            resources.ApplyResources(buttonTool118.SharedPropsInternal, "buttonTool107.SharedPropsInternal");
            buttonTool118.ForceApplyResources = "SharedPropsInternal";
            // 
            // popupControlContainerTool7
            // 
            popupControlContainerTool7.ControlName = "undoGroupBox";
            popupControlContainerTool7.DropDownArrowStyle = Infragistics.Win.UltraWinToolbars.DropDownArrowStyle.SegmentedStateButton;
            appearance70.Image = 9;
            popupControlContainerTool7.SharedPropsInternal.AppearancesSmall.Appearance = appearance70;
            resources.ApplyResources(popupControlContainerTool7.SharedPropsInternal, "popupControlContainerTool5.SharedPropsInternal");
            popupControlContainerTool7.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
            popupControlContainerTool7.SharedPropsInternal.Enabled = false;
            popupControlContainerTool7.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlZ;
            popupControlContainerTool7.ForceApplyResources = "SharedPropsInternal";
            // 
            // popupControlContainerTool8
            // 
            popupControlContainerTool8.ControlName = "redoGroupBox";
            popupControlContainerTool8.DropDownArrowStyle = Infragistics.Win.UltraWinToolbars.DropDownArrowStyle.SegmentedStateButton;
            appearance71.Image = 10;
            popupControlContainerTool8.SharedPropsInternal.AppearancesSmall.Appearance = appearance71;
            resources.ApplyResources(popupControlContainerTool8.SharedPropsInternal, "popupControlContainerTool6.SharedPropsInternal");
            popupControlContainerTool8.SharedPropsInternal.Enabled = false;
            popupControlContainerTool8.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.CtrlY;
            popupControlContainerTool8.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool124
            // 
            stateButtonTool124.OptionSetKey = "DisplayMode";
            appearance72.Image = 67;
            stateButtonTool124.SharedPropsInternal.AppearancesSmall.Appearance = appearance72;
            resources.ApplyResources(stateButtonTool124.SharedPropsInternal, "stateButtonTool122.SharedPropsInternal");
            stateButtonTool124.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool125
            // 
            stateButtonTool125.OptionSetKey = "DisplayMode";
            appearance73.Image = 70;
            stateButtonTool125.SharedPropsInternal.AppearancesSmall.Appearance = appearance73;
            resources.ApplyResources(stateButtonTool125.SharedPropsInternal, "stateButtonTool123.SharedPropsInternal");
            stateButtonTool125.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool126
            // 
            stateButtonTool126.OptionSetKey = "DisplayMode";
            appearance74.Image = 71;
            stateButtonTool126.SharedPropsInternal.AppearancesSmall.Appearance = appearance74;
            resources.ApplyResources(stateButtonTool126.SharedPropsInternal, "stateButtonTool124.SharedPropsInternal");
            stateButtonTool126.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool127
            // 
            appearance75.Image = 72;
            stateButtonTool127.SharedPropsInternal.AppearancesSmall.Appearance = appearance75;
            resources.ApplyResources(stateButtonTool127.SharedPropsInternal, "stateButtonTool125.SharedPropsInternal");
            stateButtonTool127.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool128
            // 
            stateButtonTool128.OptionSetKey = "BackgroundMode";
            appearance76.Image = 75;
            stateButtonTool128.SharedPropsInternal.AppearancesSmall.Appearance = appearance76;
            resources.ApplyResources(stateButtonTool128.SharedPropsInternal, "stateButtonTool126.SharedPropsInternal");
            stateButtonTool128.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool129
            // 
            stateButtonTool129.OptionSetKey = "BackgroundMode";
            appearance77.Image = 76;
            stateButtonTool129.SharedPropsInternal.AppearancesSmall.Appearance = appearance77;
            resources.ApplyResources(stateButtonTool129.SharedPropsInternal, "stateButtonTool127.SharedPropsInternal");
            stateButtonTool129.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool130
            // 
            stateButtonTool130.OptionSetKey = "BackgroundMode";
            appearance78.Image = 77;
            stateButtonTool130.SharedPropsInternal.AppearancesSmall.Appearance = appearance78;
            resources.ApplyResources(stateButtonTool130.SharedPropsInternal, "stateButtonTool128.SharedPropsInternal");
            stateButtonTool130.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool131
            // 
            stateButtonTool131.OptionSetKey = "BackgroundMode";
            appearance79.Image = 78;
            stateButtonTool131.SharedPropsInternal.AppearancesSmall.Appearance = appearance79;
            resources.ApplyResources(stateButtonTool131.SharedPropsInternal, "stateButtonTool129.SharedPropsInternal");
            stateButtonTool131.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool132
            // 
            stateButtonTool132.OptionSetKey = "BackgroundMode";
            appearance80.Image = 73;
            stateButtonTool132.SharedPropsInternal.AppearancesSmall.Appearance = appearance80;
            resources.ApplyResources(stateButtonTool132.SharedPropsInternal, "stateButtonTool130.SharedPropsInternal");
            stateButtonTool132.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool133
            // 
            stateButtonTool133.OptionSetKey = "BackgroundMode";
            appearance81.Image = 74;
            stateButtonTool133.SharedPropsInternal.AppearancesSmall.Appearance = appearance81;
            resources.ApplyResources(stateButtonTool133.SharedPropsInternal, "stateButtonTool131.SharedPropsInternal");
            stateButtonTool133.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool119
            // 
            appearance82.Image = 79;
            buttonTool119.SharedPropsInternal.AppearancesSmall.Appearance = appearance82;
            resources.ApplyResources(buttonTool119.SharedPropsInternal, "buttonTool108.SharedPropsInternal");
            buttonTool119.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool120
            // 
            appearance83.Image = 80;
            buttonTool120.SharedPropsInternal.AppearancesSmall.Appearance = appearance83;
            resources.ApplyResources(buttonTool120.SharedPropsInternal, "buttonTool109.SharedPropsInternal");
            buttonTool120.ForceApplyResources = "SharedPropsInternal";
            // 
            // popupMenuTool30
            // 
            popupMenuTool30.DropDownArrowStyle = Infragistics.Win.UltraWinToolbars.DropDownArrowStyle.Segmented;
            appearance84.Image = 67;
            popupMenuTool30.SharedPropsInternal.AppearancesSmall.Appearance = appearance84;
            resources.ApplyResources(popupMenuTool30.SharedPropsInternal, "popupMenuTool30.SharedPropsInternal");
            // 
            // popupMenuTool30.Tools
            // 
            popupMenuTool30.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            stateButtonTool134,
            stateButtonTool135,
            stateButtonTool136,
            stateButtonTool137,
            stateButtonTool138});
            popupMenuTool30.ForceApplyResources = "SharedPropsInternal";
            // 
            // popupMenuTool31
            // 
            popupMenuTool31.DropDownArrowStyle = Infragistics.Win.UltraWinToolbars.DropDownArrowStyle.Segmented;
            appearance85.Image = 73;
            popupMenuTool31.SharedPropsInternal.AppearancesSmall.Appearance = appearance85;
            resources.ApplyResources(popupMenuTool31.SharedPropsInternal, "popupMenuTool31.SharedPropsInternal");
            // 
            // popupMenuTool31.Tools
            // 
            popupMenuTool31.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            stateButtonTool139,
            stateButtonTool140,
            stateButtonTool141,
            stateButtonTool142,
            stateButtonTool143,
            stateButtonTool144});
            popupMenuTool31.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool121
            // 
            resources.ApplyResources(buttonTool121.SharedPropsInternal, "buttonTool110.SharedPropsInternal");
            buttonTool121.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool122
            // 
            appearance86.Image = 81;
            buttonTool122.SharedPropsInternal.AppearancesSmall.Appearance = appearance86;
            resources.ApplyResources(buttonTool122.SharedPropsInternal, "buttonTool111.SharedPropsInternal");
            buttonTool122.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool123
            // 
            appearance87.Image = 82;
            buttonTool123.SharedPropsInternal.AppearancesSmall.Appearance = appearance87;
            resources.ApplyResources(buttonTool123.SharedPropsInternal, "buttonTool112.SharedPropsInternal");
            buttonTool123.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool145
            // 
            appearance88.Image = 24;
            stateButtonTool145.SharedPropsInternal.AppearancesSmall.Appearance = appearance88;
            resources.ApplyResources(stateButtonTool145.SharedPropsInternal, "stateButtonTool143.SharedPropsInternal");
            stateButtonTool145.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool146
            // 
            appearance89.Image = 88;
            stateButtonTool146.SharedPropsInternal.AppearancesSmall.Appearance = appearance89;
            resources.ApplyResources(stateButtonTool146.SharedPropsInternal, "stateButtonTool144.SharedPropsInternal");
            stateButtonTool146.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool147
            // 
            appearance90.Image = 89;
            stateButtonTool147.SharedPropsInternal.AppearancesSmall.Appearance = appearance90;
            resources.ApplyResources(stateButtonTool147.SharedPropsInternal, "stateButtonTool145.SharedPropsInternal");
            stateButtonTool147.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool148
            // 
            stateButtonTool148.Checked = true;
            appearance91.Image = 90;
            stateButtonTool148.SharedPropsInternal.AppearancesSmall.Appearance = appearance91;
            resources.ApplyResources(stateButtonTool148.SharedPropsInternal, "stateButtonTool146.SharedPropsInternal");
            stateButtonTool148.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool149
            // 
            appearance92.Image = 91;
            stateButtonTool149.SharedPropsInternal.AppearancesSmall.Appearance = appearance92;
            resources.ApplyResources(stateButtonTool149.SharedPropsInternal, "stateButtonTool147.SharedPropsInternal");
            stateButtonTool149.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool150
            // 
            appearance93.Image = 92;
            stateButtonTool150.SharedPropsInternal.AppearancesSmall.Appearance = appearance93;
            resources.ApplyResources(stateButtonTool150.SharedPropsInternal, "stateButtonTool148.SharedPropsInternal");
            stateButtonTool150.ForceApplyResources = "SharedPropsInternal";
            // 
            // comboBoxTool2
            // 
            resources.ApplyResources(comboBoxTool2.SharedPropsInternal, "comboBoxTool2.SharedPropsInternal");
            comboBoxTool2.ValueList = valueList1;
            comboBoxTool2.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool124
            // 
            appearance94.Image = ((object)(resources.GetObject("appearance89.Image")));
            buttonTool124.SharedPropsInternal.AppearancesSmall.Appearance = appearance94;
            resources.ApplyResources(buttonTool124.SharedPropsInternal, "buttonTool113.SharedPropsInternal");
            buttonTool124.SharedPropsInternal.Enabled = false;
            buttonTool124.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool151
            // 
            appearance95.Image = 93;
            stateButtonTool151.SharedPropsInternal.AppearancesSmall.Appearance = appearance95;
            resources.ApplyResources(stateButtonTool151.SharedPropsInternal, "stateButtonTool149.SharedPropsInternal");
            stateButtonTool151.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool152
            // 
            appearance96.Image = 94;
            stateButtonTool152.SharedPropsInternal.AppearancesSmall.Appearance = appearance96;
            resources.ApplyResources(stateButtonTool152.SharedPropsInternal, "stateButtonTool150.SharedPropsInternal");
            stateButtonTool152.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool153
            // 
            appearance97.Image = 95;
            stateButtonTool153.SharedPropsInternal.AppearancesSmall.Appearance = appearance97;
            resources.ApplyResources(stateButtonTool153.SharedPropsInternal, "stateButtonTool151.SharedPropsInternal");
            stateButtonTool153.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool125
            // 
            appearance98.Image = 96;
            buttonTool125.SharedPropsInternal.AppearancesSmall.Appearance = appearance98;
            resources.ApplyResources(buttonTool125.SharedPropsInternal, "buttonTool114.SharedPropsInternal");
            buttonTool125.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool154
            // 
            appearance99.Image = 97;
            stateButtonTool154.SharedPropsInternal.AppearancesSmall.Appearance = appearance99;
            resources.ApplyResources(stateButtonTool154.SharedPropsInternal, "stateButtonTool152.SharedPropsInternal");
            stateButtonTool154.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool126
            // 
            appearance100.Image = 99;
            buttonTool126.SharedPropsInternal.AppearancesSmall.Appearance = appearance100;
            resources.ApplyResources(buttonTool126.SharedPropsInternal, "buttonTool115.SharedPropsInternal");
            buttonTool126.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool127
            // 
            appearance101.Image = 100;
            buttonTool127.SharedPropsInternal.AppearancesSmall.Appearance = appearance101;
            resources.ApplyResources(buttonTool127.SharedPropsInternal, "buttonTool116.SharedPropsInternal");
            buttonTool127.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool128
            // 
            appearance102.Image = 101;
            buttonTool128.SharedPropsInternal.AppearancesSmall.Appearance = appearance102;
            resources.ApplyResources(buttonTool128.SharedPropsInternal, "buttonTool117.SharedPropsInternal");
            buttonTool128.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool129
            // 
            appearance103.Image = 98;
            buttonTool129.SharedPropsInternal.AppearancesSmall.Appearance = appearance103;
            resources.ApplyResources(buttonTool129.SharedPropsInternal, "buttonTool118.SharedPropsInternal");
            buttonTool129.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool155
            // 
            appearance104.Image = 102;
            stateButtonTool155.SharedPropsInternal.AppearancesSmall.Appearance = appearance104;
            resources.ApplyResources(stateButtonTool155.SharedPropsInternal, "stateButtonTool153.SharedPropsInternal");
            stateButtonTool155.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool156
            // 
            appearance105.Image = 103;
            stateButtonTool156.SharedPropsInternal.AppearancesSmall.Appearance = appearance105;
            resources.ApplyResources(stateButtonTool156.SharedPropsInternal, "stateButtonTool154.SharedPropsInternal");
            stateButtonTool156.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool157
            // 
            appearance106.Image = 104;
            stateButtonTool157.SharedPropsInternal.AppearancesSmall.Appearance = appearance106;
            resources.ApplyResources(stateButtonTool157.SharedPropsInternal, "stateButtonTool155.SharedPropsInternal");
            stateButtonTool157.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool158
            // 
            stateButtonTool158.Checked = true;
            appearance107.Image = 22;
            stateButtonTool158.SharedPropsInternal.AppearancesSmall.Appearance = appearance107;
            resources.ApplyResources(stateButtonTool158.SharedPropsInternal, "stateButtonTool156.SharedPropsInternal");
            stateButtonTool158.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool159
            // 
            appearance108.Image = 23;
            stateButtonTool159.SharedPropsInternal.AppearancesSmall.Appearance = appearance108;
            resources.ApplyResources(stateButtonTool159.SharedPropsInternal, "stateButtonTool157.SharedPropsInternal");
            stateButtonTool159.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool160
            // 
            appearance109.Image = 105;
            stateButtonTool160.SharedPropsInternal.AppearancesSmall.Appearance = appearance109;
            resources.ApplyResources(stateButtonTool160.SharedPropsInternal, "stateButtonTool158.SharedPropsInternal");
            stateButtonTool160.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool161
            // 
            appearance110.Image = 105;
            stateButtonTool161.SharedPropsInternal.AppearancesSmall.Appearance = appearance110;
            resources.ApplyResources(stateButtonTool161.SharedPropsInternal, "stateButtonTool159.SharedPropsInternal");
            stateButtonTool161.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool162
            // 
            appearance111.Image = 106;
            stateButtonTool162.SharedPropsInternal.AppearancesSmall.Appearance = appearance111;
            resources.ApplyResources(stateButtonTool162.SharedPropsInternal, "stateButtonTool160.SharedPropsInternal");
            stateButtonTool162.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool163
            // 
            appearance112.Image = 107;
            stateButtonTool163.SharedPropsInternal.AppearancesSmall.Appearance = appearance112;
            resources.ApplyResources(stateButtonTool163.SharedPropsInternal, "stateButtonTool161.SharedPropsInternal");
            stateButtonTool163.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool164
            // 
            appearance113.Image = 108;
            stateButtonTool164.SharedPropsInternal.AppearancesSmall.Appearance = appearance113;
            resources.ApplyResources(stateButtonTool164.SharedPropsInternal, "stateButtonTool162.SharedPropsInternal");
            stateButtonTool164.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool165
            // 
            appearance114.Image = 32;
            stateButtonTool165.SharedPropsInternal.AppearancesSmall.Appearance = appearance114;
            resources.ApplyResources(stateButtonTool165.SharedPropsInternal, "stateButtonTool163.SharedPropsInternal");
            stateButtonTool165.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool166
            // 
            appearance115.Image = 33;
            stateButtonTool166.SharedPropsInternal.AppearancesSmall.Appearance = appearance115;
            resources.ApplyResources(stateButtonTool166.SharedPropsInternal, "stateButtonTool164.SharedPropsInternal");
            stateButtonTool166.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool167
            // 
            appearance116.Image = 24;
            stateButtonTool167.SharedPropsInternal.AppearancesSmall.Appearance = appearance116;
            resources.ApplyResources(stateButtonTool167.SharedPropsInternal, "stateButtonTool165.SharedPropsInternal");
            stateButtonTool167.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool168
            // 
            appearance117.Image = 27;
            stateButtonTool168.SharedPropsInternal.AppearancesSmall.Appearance = appearance117;
            resources.ApplyResources(stateButtonTool168.SharedPropsInternal, "stateButtonTool166.SharedPropsInternal");
            stateButtonTool168.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool169
            // 
            appearance118.Image = 28;
            stateButtonTool169.SharedPropsInternal.AppearancesSmall.Appearance = appearance118;
            resources.ApplyResources(stateButtonTool169.SharedPropsInternal, "stateButtonTool167.SharedPropsInternal");
            stateButtonTool169.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool170
            // 
            appearance119.Image = 30;
            stateButtonTool170.SharedPropsInternal.AppearancesSmall.Appearance = appearance119;
            resources.ApplyResources(stateButtonTool170.SharedPropsInternal, "stateButtonTool168.SharedPropsInternal");
            stateButtonTool170.ForceApplyResources = "SharedPropsInternal";
            // 
            // popupMenuTool32
            // 
            resources.ApplyResources(popupMenuTool32.SharedPropsInternal, "popupMenuTool32.SharedPropsInternal");
            // 
            // popupMenuTool34
            // 
            popupMenuTool34.InstanceProps.IsFirstInGroup = true;
            // 
            // popupMenuTool36
            // 
            popupMenuTool36.InstanceProps.IsFirstInGroup = true;
            // 
            // popupMenuTool37
            // 
            popupMenuTool37.InstanceProps.IsFirstInGroup = true;
            // 
            // popupMenuTool32.Tools
            // 
            popupMenuTool32.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool33,
            popupMenuTool34,
            popupMenuTool35,
            popupMenuTool36,
            popupMenuTool37});
            popupMenuTool32.ForceApplyResources = "SharedPropsInternal";
            // 
            // popupMenuTool38
            // 
            resources.ApplyResources(popupMenuTool38.SharedPropsInternal, "popupMenuTool38.SharedPropsInternal");
            // 
            // popupMenuTool38.Tools
            // 
            popupMenuTool38.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool39,
            popupMenuTool40});
            popupMenuTool38.ForceApplyResources = "SharedPropsInternal";
            // 
            // popupMenuTool41
            // 
            resources.ApplyResources(popupMenuTool41.SharedPropsInternal, "popupMenuTool41.SharedPropsInternal");
            popupMenuTool41.ForceApplyResources = "SharedPropsInternal";
            // 
            // popupMenuTool42
            // 
            resources.ApplyResources(popupMenuTool42.SharedPropsInternal, "popupMenuTool42.SharedPropsInternal");
            popupMenuTool42.SharedPropsInternal.Enabled = false;
            popupMenuTool42.ForceApplyResources = "SharedPropsInternal";
            // 
            // popupMenuTool43
            // 
            resources.ApplyResources(popupMenuTool43.SharedPropsInternal, "popupMenuTool43.SharedPropsInternal");
            popupMenuTool43.SharedPropsInternal.Enabled = false;
            popupMenuTool43.ForceApplyResources = "SharedPropsInternal";
            // 
            // popupMenuTool44
            // 
            resources.ApplyResources(popupMenuTool44.SharedPropsInternal, "popupMenuTool44.SharedPropsInternal");
            popupMenuTool44.SharedPropsInternal.Enabled = false;
            popupMenuTool44.ForceApplyResources = "SharedPropsInternal";
            // 
            // popupMenuTool45
            // 
            resources.ApplyResources(popupMenuTool45.SharedPropsInternal, "popupMenuTool45.SharedPropsInternal");
            popupMenuTool45.SharedPropsInternal.Enabled = false;
            popupMenuTool45.ForceApplyResources = "SharedPropsInternal";
            // 
            // popupMenuTool46
            // 
            resources.ApplyResources(popupMenuTool46.SharedPropsInternal, "popupMenuTool46.SharedPropsInternal");
            popupMenuTool46.SharedPropsInternal.Enabled = false;
            popupMenuTool46.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool130
            // 
            appearance120.Image = 111;
            buttonTool130.SharedPropsInternal.AppearancesSmall.Appearance = appearance120;
            resources.ApplyResources(buttonTool130.SharedPropsInternal, "buttonTool119.SharedPropsInternal");
            buttonTool130.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool131
            // 
            appearance121.Image = 109;
            buttonTool131.SharedPropsInternal.AppearancesSmall.Appearance = appearance121;
            resources.ApplyResources(buttonTool131.SharedPropsInternal, "buttonTool120.SharedPropsInternal");
            buttonTool131.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool132
            // 
            appearance122.Image = 110;
            buttonTool132.SharedPropsInternal.AppearancesSmall.Appearance = appearance122;
            resources.ApplyResources(buttonTool132.SharedPropsInternal, "buttonTool121.SharedPropsInternal");
            buttonTool132.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool133
            // 
            resources.ApplyResources(buttonTool133.SharedPropsInternal, "buttonTool122.SharedPropsInternal");
            buttonTool133.SharedPropsInternal.Enabled = false;
            buttonTool133.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool134
            // 
            appearance123.Image = 114;
            buttonTool134.SharedPropsInternal.AppearancesSmall.Appearance = appearance123;
            resources.ApplyResources(buttonTool134.SharedPropsInternal, "buttonTool123.SharedPropsInternal");
            buttonTool134.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool135
            // 
            appearance124.Image = 115;
            buttonTool135.SharedPropsInternal.AppearancesSmall.Appearance = appearance124;
            resources.ApplyResources(buttonTool135.SharedPropsInternal, "buttonTool124.SharedPropsInternal");
            buttonTool135.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool136
            // 
            appearance125.Image = 116;
            buttonTool136.SharedPropsInternal.AppearancesSmall.Appearance = appearance125;
            resources.ApplyResources(buttonTool136.SharedPropsInternal, "buttonTool125.SharedPropsInternal");
            buttonTool136.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool137
            // 
            appearance126.Image = 113;
            buttonTool137.SharedPropsInternal.AppearancesSmall.Appearance = appearance126;
            resources.ApplyResources(buttonTool137.SharedPropsInternal, "buttonTool126.SharedPropsInternal");
            buttonTool137.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool138
            // 
            appearance127.Image = 117;
            buttonTool138.SharedPropsInternal.AppearancesSmall.Appearance = appearance127;
            resources.ApplyResources(buttonTool138.SharedPropsInternal, "buttonTool127.SharedPropsInternal");
            buttonTool138.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool139
            // 
            appearance128.Image = 112;
            buttonTool139.SharedPropsInternal.AppearancesSmall.Appearance = appearance128;
            resources.ApplyResources(buttonTool139.SharedPropsInternal, "buttonTool128.SharedPropsInternal");
            buttonTool139.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool140
            // 
            resources.ApplyResources(buttonTool140.SharedPropsInternal, "buttonTool129.SharedPropsInternal");
            buttonTool140.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool141
            // 
            appearance129.Image = 118;
            buttonTool141.SharedPropsInternal.AppearancesSmall.Appearance = appearance129;
            resources.ApplyResources(buttonTool141.SharedPropsInternal, "buttonTool130.SharedPropsInternal");
            buttonTool141.SharedPropsInternal.Enabled = false;
            buttonTool141.ForceApplyResources = "SharedPropsInternal";
            // 
            // popupMenuTool47
            // 
            popupMenuTool47.DropDownArrowStyle = Infragistics.Win.UltraWinToolbars.DropDownArrowStyle.Segmented;
            appearance130.Image = 17;
            popupMenuTool47.SharedPropsInternal.AppearancesSmall.Appearance = appearance130;
            resources.ApplyResources(popupMenuTool47.SharedPropsInternal, "popupMenuTool47.SharedPropsInternal");
            popupMenuTool47.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool142
            // 
            appearance131.Image = 120;
            buttonTool142.SharedPropsInternal.AppearancesSmall.Appearance = appearance131;
            resources.ApplyResources(buttonTool142.SharedPropsInternal, "buttonTool131.SharedPropsInternal");
            buttonTool142.ForceApplyResources = "SharedPropsInternal";
            // 
            // popupMenuTool48
            // 
            resources.ApplyResources(popupMenuTool48.SharedPropsInternal, "popupMenuTool48.SharedPropsInternal");
            popupMenuTool48.SharedPropsInternal.Enabled = false;
            popupMenuTool48.ForceApplyResources = "SharedPropsInternal";
            // 
            // popupMenuTool49
            // 
            resources.ApplyResources(popupMenuTool49.SharedPropsInternal, "popupMenuTool49.SharedPropsInternal");
            popupMenuTool49.SharedPropsInternal.Enabled = false;
            popupMenuTool49.ForceApplyResources = "SharedPropsInternal";
            // 
            // popupMenuTool50
            // 
            resources.ApplyResources(popupMenuTool50.SharedPropsInternal, "popupMenuTool50.SharedPropsInternal");
            popupMenuTool50.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool171
            // 
            stateButtonTool171.Checked = true;
            stateButtonTool171.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            resources.ApplyResources(stateButtonTool171.SharedPropsInternal, "stateButtonTool169.SharedPropsInternal");
            stateButtonTool171.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool172
            // 
            appearance132.Image = 121;
            stateButtonTool172.SharedPropsInternal.AppearancesSmall.Appearance = appearance132;
            resources.ApplyResources(stateButtonTool172.SharedPropsInternal, "stateButtonTool170.SharedPropsInternal");
            stateButtonTool172.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool173
            // 
            stateButtonTool173.Checked = true;
            appearance133.Image = 122;
            stateButtonTool173.SharedPropsInternal.AppearancesSmall.Appearance = appearance133;
            resources.ApplyResources(stateButtonTool173.SharedPropsInternal, "stateButtonTool171.SharedPropsInternal");
            stateButtonTool173.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool174
            // 
            appearance134.Image = 123;
            stateButtonTool174.SharedPropsInternal.AppearancesSmall.Appearance = appearance134;
            resources.ApplyResources(stateButtonTool174.SharedPropsInternal, "stateButtonTool172.SharedPropsInternal");
            stateButtonTool174.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool175
            // 
            appearance135.Image = 124;
            stateButtonTool175.SharedPropsInternal.AppearancesSmall.Appearance = appearance135;
            resources.ApplyResources(stateButtonTool175.SharedPropsInternal, "stateButtonTool173.SharedPropsInternal");
            stateButtonTool175.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool176
            // 
            appearance136.Image = 125;
            stateButtonTool176.SharedPropsInternal.AppearancesSmall.Appearance = appearance136;
            resources.ApplyResources(stateButtonTool176.SharedPropsInternal, "stateButtonTool174.SharedPropsInternal");
            stateButtonTool176.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool177
            // 
            stateButtonTool177.Checked = true;
            appearance137.Image = 52;
            stateButtonTool177.SharedPropsInternal.AppearancesSmall.Appearance = appearance137;
            resources.ApplyResources(stateButtonTool177.SharedPropsInternal, "stateButtonTool175.SharedPropsInternal");
            stateButtonTool177.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool178
            // 
            appearance138.Image = 126;
            stateButtonTool178.SharedPropsInternal.AppearancesSmall.Appearance = appearance138;
            resources.ApplyResources(stateButtonTool178.SharedPropsInternal, "stateButtonTool176.SharedPropsInternal");
            stateButtonTool178.ForceApplyResources = "SharedPropsInternal";
            // 
            // popupMenuTool51
            // 
            popupMenuTool51.DropDownArrowStyle = Infragistics.Win.UltraWinToolbars.DropDownArrowStyle.Segmented;
            appearance139.Image = 52;
            popupMenuTool51.SharedPropsInternal.AppearancesSmall.Appearance = appearance139;
            resources.ApplyResources(popupMenuTool51.SharedPropsInternal, "popupMenuTool51.SharedPropsInternal");
            // 
            // stateButtonTool179
            // 
            stateButtonTool179.Checked = true;
            // 
            // popupMenuTool51.Tools
            // 
            popupMenuTool51.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            stateButtonTool179,
            stateButtonTool180});
            popupMenuTool51.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool181
            // 
            stateButtonTool181.Checked = true;
            appearance140.Image = 127;
            stateButtonTool181.SharedPropsInternal.AppearancesSmall.Appearance = appearance140;
            resources.ApplyResources(stateButtonTool181.SharedPropsInternal, "stateButtonTool179.SharedPropsInternal");
            stateButtonTool181.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool182
            // 
            stateButtonTool182.OptionSetKey = "DisplayMode";
            appearance141.Image = 68;
            stateButtonTool182.SharedPropsInternal.AppearancesSmall.Appearance = appearance141;
            resources.ApplyResources(stateButtonTool182.SharedPropsInternal, "stateButtonTool180.SharedPropsInternal");
            stateButtonTool182.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool183
            // 
            stateButtonTool183.OptionSetKey = "DisplayMode";
            appearance142.Image = 128;
            stateButtonTool183.SharedPropsInternal.AppearancesSmall.Appearance = appearance142;
            resources.ApplyResources(stateButtonTool183.SharedPropsInternal, "stateButtonTool181.SharedPropsInternal");
            stateButtonTool183.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool184
            // 
            appearance143.Image = 129;
            stateButtonTool184.SharedPropsInternal.AppearancesSmall.Appearance = appearance143;
            resources.ApplyResources(stateButtonTool184.SharedPropsInternal, "stateButtonTool182.SharedPropsInternal");
            stateButtonTool184.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool185
            // 
            appearance144.Image = 130;
            stateButtonTool185.SharedPropsInternal.AppearancesSmall.Appearance = appearance144;
            resources.ApplyResources(stateButtonTool185.SharedPropsInternal, "stateButtonTool183.SharedPropsInternal");
            stateButtonTool185.ForceApplyResources = "SharedPropsInternal";
            // 
            // popupMenuTool52
            // 
            resources.ApplyResources(popupMenuTool52.SharedPropsInternal, "popupMenuTool52.SharedPropsInternal");
            popupMenuTool52.SharedPropsInternal.Enabled = false;
            popupMenuTool52.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool143
            // 
            resources.ApplyResources(buttonTool143.SharedPropsInternal, "buttonTool132.SharedPropsInternal");
            buttonTool143.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool186
            // 
            appearance145.Image = 132;
            stateButtonTool186.SharedPropsInternal.AppearancesSmall.Appearance = appearance145;
            resources.ApplyResources(stateButtonTool186.SharedPropsInternal, "stateButtonTool184.SharedPropsInternal");
            stateButtonTool186.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool187
            // 
            appearance146.Image = 131;
            stateButtonTool187.SharedPropsInternal.AppearancesSmall.Appearance = appearance146;
            resources.ApplyResources(stateButtonTool187.SharedPropsInternal, "stateButtonTool185.SharedPropsInternal");
            stateButtonTool187.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool144
            // 
            appearance147.Image = 133;
            buttonTool144.SharedPropsInternal.AppearancesSmall.Appearance = appearance147;
            resources.ApplyResources(buttonTool144.SharedPropsInternal, "buttonTool133.SharedPropsInternal");
            buttonTool144.SharedPropsInternal.Shortcut = System.Windows.Forms.Shortcut.F2;
            buttonTool144.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool145
            // 
            appearance148.Image = 134;
            buttonTool145.SharedPropsInternal.AppearancesSmall.Appearance = appearance148;
            resources.ApplyResources(buttonTool145.SharedPropsInternal, "buttonTool134.SharedPropsInternal");
            buttonTool145.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool146
            // 
            appearance149.Image = 135;
            buttonTool146.SharedPropsInternal.AppearancesSmall.Appearance = appearance149;
            resources.ApplyResources(buttonTool146.SharedPropsInternal, "buttonTool135.SharedPropsInternal");
            buttonTool146.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool147
            // 
            appearance150.Image = 136;
            buttonTool147.SharedPropsInternal.AppearancesSmall.Appearance = appearance150;
            resources.ApplyResources(buttonTool147.SharedPropsInternal, "buttonTool136.SharedPropsInternal");
            buttonTool147.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool148
            // 
            resources.ApplyResources(buttonTool148.SharedPropsInternal, "buttonTool137.SharedPropsInternal");
            buttonTool148.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool149
            // 
            resources.ApplyResources(buttonTool149.SharedPropsInternal, "buttonTool138.SharedPropsInternal");
            buttonTool149.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool150
            // 
            appearance151.Image = 137;
            buttonTool150.SharedPropsInternal.AppearancesSmall.Appearance = appearance151;
            resources.ApplyResources(buttonTool150.SharedPropsInternal, "buttonTool139.SharedPropsInternal");
            buttonTool150.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool188
            // 
            appearance152.Image = 121;
            stateButtonTool188.SharedPropsInternal.AppearancesSmall.Appearance = appearance152;
            resources.ApplyResources(stateButtonTool188.SharedPropsInternal, "stateButtonTool186.SharedPropsInternal");
            stateButtonTool188.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool189
            // 
            stateButtonTool189.Checked = true;
            appearance153.Image = 20;
            stateButtonTool189.SharedPropsInternal.AppearancesSmall.Appearance = appearance153;
            resources.ApplyResources(stateButtonTool189.SharedPropsInternal, "stateButtonTool187.SharedPropsInternal");
            stateButtonTool189.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool190
            // 
            appearance154.Image = "MeasuringHow4.bmp";
            stateButtonTool190.SharedPropsInternal.AppearancesSmall.Appearance = appearance154;
            resources.ApplyResources(stateButtonTool190.SharedPropsInternal, "stateButtonTool188.SharedPropsInternal");
            stateButtonTool190.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool191
            // 
            appearance155.Image = "MeasuringHow3.bmp";
            stateButtonTool191.SharedPropsInternal.AppearancesSmall.Appearance = appearance155;
            resources.ApplyResources(stateButtonTool191.SharedPropsInternal, "stateButtonTool189.SharedPropsInternal");
            stateButtonTool191.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool192
            // 
            stateButtonTool192.Checked = true;
            appearance156.Image = "MeasuringHow4.bmp";
            stateButtonTool192.SharedPropsInternal.AppearancesSmall.Appearance = appearance156;
            resources.ApplyResources(stateButtonTool192.SharedPropsInternal, "stateButtonTool190.SharedPropsInternal");
            stateButtonTool192.ForceApplyResources = "SharedPropsInternal";
            // 
            // stateButtonTool193
            // 
            appearance157.Image = "MeasuringHow4.bmp";
            stateButtonTool193.SharedPropsInternal.AppearancesSmall.Appearance = appearance157;
            resources.ApplyResources(stateButtonTool193.SharedPropsInternal, "stateButtonTool191.SharedPropsInternal");
            stateButtonTool193.ForceApplyResources = "SharedPropsInternal";
            // 
            // popupMenuTool53
            // 
            resources.ApplyResources(popupMenuTool53.SharedPropsInternal, "popupMenuTool53.SharedPropsInternal");
            // 
            // popupMenuTool53.Tools
            // 
            popupMenuTool53.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool151,
            buttonTool152});
            popupMenuTool53.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool153
            // 
            resources.ApplyResources(buttonTool153.SharedPropsInternal, "buttonTool142.SharedPropsInternal");
            buttonTool153.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool154
            // 
            resources.ApplyResources(buttonTool154.SharedPropsInternal, "buttonTool143.SharedPropsInternal");
            buttonTool154.ForceApplyResources = "SharedPropsInternal";
            // 
            // buttonTool155
            // 
            resources.ApplyResources(buttonTool155.SharedPropsInternal, "buttonTool144.SharedPropsInternal");
            buttonTool155.ForceApplyResources = "SharedPropsInternal";
            // 
            // MainToolbarsManager
            // 
            this.MainToolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool15,
            buttonTool66,
            buttonTool67,
            buttonTool68,
            buttonTool69,
            buttonTool70,
            buttonTool71,
            buttonTool72,
            popupMenuTool17,
            buttonTool77,
            buttonTool78,
            buttonTool79,
            buttonTool80,
            listTool3,
            buttonTool81,
            popupMenuTool18,
            stateButtonTool72,
            popupMenuTool21,
            stateButtonTool73,
            stateButtonTool74,
            stateButtonTool75,
            stateButtonTool76,
            popupMenuTool22,
            stateButtonTool83,
            stateButtonTool84,
            stateButtonTool85,
            stateButtonTool86,
            stateButtonTool87,
            popupMenuTool23,
            stateButtonTool94,
            stateButtonTool95,
            stateButtonTool96,
            stateButtonTool97,
            stateButtonTool98,
            stateButtonTool99,
            stateButtonTool100,
            stateButtonTool101,
            stateButtonTool102,
            stateButtonTool103,
            stateButtonTool104,
            stateButtonTool105,
            stateButtonTool106,
            stateButtonTool107,
            stateButtonTool108,
            stateButtonTool109,
            stateButtonTool110,
            stateButtonTool111,
            stateButtonTool112,
            stateButtonTool113,
            stateButtonTool114,
            stateButtonTool115,
            stateButtonTool116,
            stateButtonTool117,
            stateButtonTool118,
            stateButtonTool119,
            stateButtonTool120,
            buttonTool83,
            buttonTool84,
            buttonTool85,
            buttonTool86,
            buttonTool87,
            popupMenuTool24,
            buttonTool92,
            buttonTool93,
            popupMenuTool25,
            popupMenuTool26,
            stateButtonTool123,
            buttonTool105,
            buttonTool106,
            buttonTool107,
            buttonTool108,
            mdiWindowListTool3,
            popupMenuTool28,
            buttonTool113,
            buttonTool114,
            buttonTool115,
            buttonTool116,
            buttonTool117,
            buttonTool118,
            popupControlContainerTool7,
            popupControlContainerTool8,
            stateButtonTool124,
            stateButtonTool125,
            stateButtonTool126,
            stateButtonTool127,
            stateButtonTool128,
            stateButtonTool129,
            stateButtonTool130,
            stateButtonTool131,
            stateButtonTool132,
            stateButtonTool133,
            buttonTool119,
            buttonTool120,
            popupMenuTool30,
            popupMenuTool31,
            buttonTool121,
            buttonTool122,
            buttonTool123,
            stateButtonTool145,
            stateButtonTool146,
            stateButtonTool147,
            stateButtonTool148,
            stateButtonTool149,
            stateButtonTool150,
            comboBoxTool2,
            buttonTool124,
            stateButtonTool151,
            stateButtonTool152,
            stateButtonTool153,
            buttonTool125,
            stateButtonTool154,
            buttonTool126,
            buttonTool127,
            buttonTool128,
            buttonTool129,
            stateButtonTool155,
            stateButtonTool156,
            stateButtonTool157,
            stateButtonTool158,
            stateButtonTool159,
            stateButtonTool160,
            stateButtonTool161,
            stateButtonTool162,
            stateButtonTool163,
            stateButtonTool164,
            stateButtonTool165,
            stateButtonTool166,
            stateButtonTool167,
            stateButtonTool168,
            stateButtonTool169,
            stateButtonTool170,
            popupMenuTool32,
            popupMenuTool38,
            popupMenuTool41,
            popupMenuTool42,
            popupMenuTool43,
            popupMenuTool44,
            popupMenuTool45,
            popupMenuTool46,
            buttonTool130,
            buttonTool131,
            buttonTool132,
            buttonTool133,
            buttonTool134,
            buttonTool135,
            buttonTool136,
            buttonTool137,
            buttonTool138,
            buttonTool139,
            buttonTool140,
            buttonTool141,
            popupMenuTool47,
            buttonTool142,
            popupMenuTool48,
            popupMenuTool49,
            popupMenuTool50,
            stateButtonTool171,
            stateButtonTool172,
            stateButtonTool173,
            stateButtonTool174,
            stateButtonTool175,
            stateButtonTool176,
            stateButtonTool177,
            stateButtonTool178,
            popupMenuTool51,
            stateButtonTool181,
            stateButtonTool182,
            stateButtonTool183,
            stateButtonTool184,
            stateButtonTool185,
            popupMenuTool52,
            buttonTool143,
            stateButtonTool186,
            stateButtonTool187,
            buttonTool144,
            buttonTool145,
            buttonTool146,
            buttonTool147,
            buttonTool148,
            buttonTool149,
            buttonTool150,
            stateButtonTool188,
            stateButtonTool189,
            stateButtonTool190,
            stateButtonTool191,
            stateButtonTool192,
            stateButtonTool193,
            popupMenuTool53,
            buttonTool153,
            buttonTool154,
            buttonTool155});
        }
    }
}
