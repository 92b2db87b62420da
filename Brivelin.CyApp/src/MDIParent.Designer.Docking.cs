using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using Brivelin.CyUtil;
using Brivelin.CyCore;

namespace Brivelin.CyApp
{
    public partial class MDIParent : System.Windows.Forms.Form, IMDIParent
    {
        #region Part 3
        private void InitializeComponentPart3()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MDIParent));
            Infragistics.Win.UltraWinDock.DockAreaPane dockableGroupPane1 = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.DockedLeft, new System.Guid("e4235d9f-07a2-4956-a83c-04cfbb2d928b"));
            Infragistics.Win.UltraWinDock.DockableControlPane dockableControlPane1 = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid("80869ff1-9544-4286-bb20-dabb48c28740"), new System.Guid("00000000-0000-0000-0000-000000000000"), -1, new System.Guid("e4235d9f-07a2-4956-a83c-04cfbb2d928b"), 0);
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinDock.DockableControlPane dockableControlPane2 = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid("e632f874-86c1-432d-8d89-559fc61490b5"), new System.Guid("00000000-0000-0000-0000-000000000000"), -1, new System.Guid("e4235d9f-07a2-4956-a83c-04cfbb2d928b"), 1);
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			
            // 
            // MainToolbarsManager
            // 
            this.MainToolbarsManager.BeforeToolbarListDropdown += new global::Infragistics.Win.UltraWinToolbars.BeforeToolbarListDropdownEventHandler(this.MainToolbarsManager_BeforeToolbarListDropdown);
            this.MainToolbarsManager.ToolClick += new global::Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.MainToolbarsManager_ToolClick);
            this.MainToolbarsManager.ToolDoubleClick += new global::Infragistics.Win.UltraWinToolbars.ToolEventHandler(this.MainToolbarsManager_ToolDoubleClick);
            this.MainToolbarsManager.ToolValueChanged += new global::Infragistics.Win.UltraWinToolbars.ToolEventHandler(this.MainToolbarsManager_ToolValueChanged);
			
            // 
            // ListViewToolbox
            //
            resources.ApplyResources(this.ListViewToolbox, "ListViewToolbox");
            this.ListViewToolbox.Name = "ListViewToolbox";
            this.ListViewToolbox.UseCompatibleStateImageBehavior = false;
			
            // 
            // StatusBar
            // 
            resources.ApplyResources(this.StatusBar, "StatusBar");
            this.StatusBar.Name = "StatusBar";
            this.StatusBar.ShowToolTips = false;
			
            // 
            // _CyMDIParent_Toolbars_Dock_Area_Left
            // 
            this._CyMDIParent_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CyMDIParent_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
            this._CyMDIParent_Toolbars_Dock_Area_Left.DockedPosition = global::Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._CyMDIParent_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._CyMDIParent_Toolbars_Dock_Area_Left, "_CyMDIParent_Toolbars_Dock_Area_Left");
            this._CyMDIParent_Toolbars_Dock_Area_Left.Name = "_CyMDIParent_Toolbars_Dock_Area_Left";
            this._CyMDIParent_Toolbars_Dock_Area_Left.ToolbarsManager = this.MainToolbarsManager;
			
            // 
            // _CyMDIParent_Toolbars_Dock_Area_Right
            // 
            this._CyMDIParent_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CyMDIParent_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
            this._CyMDIParent_Toolbars_Dock_Area_Right.DockedPosition = global::Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._CyMDIParent_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._CyMDIParent_Toolbars_Dock_Area_Right, "_CyMDIParent_Toolbars_Dock_Area_Right");
            this._CyMDIParent_Toolbars_Dock_Area_Right.Name = "_CyMDIParent_Toolbars_Dock_Area_Right";
            this._CyMDIParent_Toolbars_Dock_Area_Right.ToolbarsManager = this.MainToolbarsManager;
			
            // 
            // _CyMDIParent_Toolbars_Dock_Area_Top
            // 
            this._CyMDIParent_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CyMDIParent_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
            this._CyMDIParent_Toolbars_Dock_Area_Top.DockedPosition = global::Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._CyMDIParent_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._CyMDIParent_Toolbars_Dock_Area_Top, "_CyMDIParent_Toolbars_Dock_Area_Top");
            this._CyMDIParent_Toolbars_Dock_Area_Top.Name = "_CyMDIParent_Toolbars_Dock_Area_Top";
            this._CyMDIParent_Toolbars_Dock_Area_Top.ToolbarsManager = this.MainToolbarsManager;
			
            // 
            // _CyMDIParent_Toolbars_Dock_Area_Bottom
            // 
            this._CyMDIParent_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CyMDIParent_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
            this._CyMDIParent_Toolbars_Dock_Area_Bottom.DockedPosition = global::Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._CyMDIParent_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._CyMDIParent_Toolbars_Dock_Area_Bottom, "_CyMDIParent_Toolbars_Dock_Area_Bottom");
            this._CyMDIParent_Toolbars_Dock_Area_Bottom.Name = "_CyMDIParent_Toolbars_Dock_Area_Bottom";
            this._CyMDIParent_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.MainToolbarsManager;
			
			
            // 
            // TabbedMdiManager
            // 
            this.TabbedMdiManager.MdiParent = this;
			
            // 
            // dockableGroupPane1
            // 
            dockableGroupPane1.ChildPaneStyle = global::Infragistics.Win.UltraWinDock.ChildPaneStyle.TabGroup;
            dockableGroupPane1.DefaultPaneSettings.AllowClose = global::Infragistics.Win.DefaultableBoolean.False;
            dockableControlPane1.Control = this.catalog;
            dockableControlPane1.FlyoutSize = new global::System.Drawing.Size(195, -1);
            dockableControlPane1.Key = "ToolboxCatalog";
            dockableControlPane1.OriginalControlBounds = new global::System.Drawing.Rectangle(600, 232, 121, 97);
            appearance1.Image = 0;
            dockableControlPane1.Settings.Appearance = appearance1;
            dockableControlPane1.Size = new global::System.Drawing.Size(177, 455);
            resources.ApplyResources(dockableControlPane1, "dockableControlPane1");			
            
            dockableControlPane2.Control = this.docViewer;
            dockableControlPane2.FlyoutSize = new global::System.Drawing.Size(195, -1);
            dockableControlPane2.Key = "ToolboxDocumentViewer";
            dockableControlPane2.OriginalControlBounds = new global::System.Drawing.Rectangle(600, 232, 121, 97);
            appearance2.Image = 1;
            dockableControlPane2.Settings.Appearance = appearance2;
            dockableControlPane2.Size = new global::System.Drawing.Size(177, 455);
            resources.ApplyResources(dockableControlPane2, "dockableControlPane2");
            
			
            dockableGroupPane1.Panes.AddRange(new global::Infragistics.Win.UltraWinDock.DockablePaneBase[] { dockableControlPane1, dockableControlPane2});
            dockableGroupPane1.SelectedTabIndex = 1;
            dockableGroupPane1.Size = new global::System.Drawing.Size(239, 386);
			
            // 
            // dockManager
            // 
            this.dockManager.DockAreas.AddRange(new global::Infragistics.Win.UltraWinDock.DockAreaPane[] {dockableGroupPane1});
            this.dockManager.HostControl = this;
            this.dockManager.ImageList = this.dockImageList;
            this.dockManager.SettingsKey = "MDIParent.dockManager";
            this.dockManager.ShowCloseButton = false;
			
            // 
            // dockImageList
            // 
            this.dockImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("dockImageList.ImageStream")));
            this.dockImageList.TransparentColor = System.Drawing.Color.Magenta;
            this.dockImageList.Images.SetKeyName(0, "");
            this.dockImageList.Images.SetKeyName(1, "");
			
            // 
            // _CyMDIParentUnpinnedTabAreaLeft
            // 
            resources.ApplyResources(this._CyMDIParentUnpinnedTabAreaLeft, "_CyMDIParentUnpinnedTabAreaLeft");
            this._CyMDIParentUnpinnedTabAreaLeft.Name = "_CyMDIParentUnpinnedTabAreaLeft";
            this._CyMDIParentUnpinnedTabAreaLeft.Owner = this.dockManager;
			
            // 
            // _CyMDIParentUnpinnedTabAreaRight
            // 
            resources.ApplyResources(this._CyMDIParentUnpinnedTabAreaRight, "_CyMDIParentUnpinnedTabAreaRight");
            this._CyMDIParentUnpinnedTabAreaRight.Name = "_CyMDIParentUnpinnedTabAreaRight";
            this._CyMDIParentUnpinnedTabAreaRight.Owner = this.dockManager;
			
            // 
            // _CyMDIParentUnpinnedTabAreaTop
            // 
            resources.ApplyResources(this._CyMDIParentUnpinnedTabAreaTop, "_CyMDIParentUnpinnedTabAreaTop");
            this._CyMDIParentUnpinnedTabAreaTop.Name = "_CyMDIParentUnpinnedTabAreaTop";
            this._CyMDIParentUnpinnedTabAreaTop.Owner = this.dockManager;
			
            // 
            // _CyMDIParentUnpinnedTabAreaBottom
            // 
            resources.ApplyResources(this._CyMDIParentUnpinnedTabAreaBottom, "_CyMDIParentUnpinnedTabAreaBottom");
            this._CyMDIParentUnpinnedTabAreaBottom.Name = "_CyMDIParentUnpinnedTabAreaBottom";
            this._CyMDIParentUnpinnedTabAreaBottom.Owner = this.dockManager;
            // 
            // _CyMDIParentAutoHideControl
            // 
            resources.ApplyResources(this._CyMDIParentAutoHideControl, "_CyMDIParentAutoHideControl");
            this._CyMDIParentAutoHideControl.Name = "_CyMDIParentAutoHideControl";
            this._CyMDIParentAutoHideControl.Owner = this.dockManager;

            // 
            // dockableWindow1
            // 
            this.dockableWindow1.Controls.Add(this.catalog);
            resources.ApplyResources(this.dockableWindow1, "dockableWindow1");
            this.dockableWindow1.Name = "dockableWindow1";
            this.dockableWindow1.Owner = this.dockManager;

            // 
            // dockableWindow2
            // Contains the Document Viewer
            // 
            this.dockableWindow2.Controls.Add(this.docViewer);
            resources.ApplyResources(this.dockableWindow2, "dockableWindow2");
            this.dockableWindow2.Name = "dockableWindow2";
            this.dockableWindow2.Owner = this.dockManager;
            
            // 
            // windowDockingArea
            // Contains the Catalog and the Document Viewer
            // 
            this.windowDockingArea.Controls.Add(this.dockableWindow2);
            this.windowDockingArea.Controls.Add(this.dockableWindow1);
            resources.ApplyResources(this.windowDockingArea, "windowDockingArea");
            this.windowDockingArea.Name = "windowDockingArea";
            this.windowDockingArea.Owner = this.dockManager;
			
            // 
            // $this
            // 
            this.AllowDrop = true;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this._CyMDIParentAutoHideControl);
            this.Controls.Add(this.redoGroupBox);
            this.Controls.Add(this.undoGroupBox);
            this.Controls.Add(this.windowDockingArea);
            this.Controls.Add(this._CyMDIParentUnpinnedTabAreaTop);
            this.Controls.Add(this._CyMDIParentUnpinnedTabAreaBottom);
            this.Controls.Add(this._CyMDIParentUnpinnedTabAreaLeft);
            this.Controls.Add(this._CyMDIParentUnpinnedTabAreaRight);
            this.Controls.Add(this._CyMDIParent_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._CyMDIParent_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._CyMDIParent_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this.StatusBar);
            this.Controls.Add(this._CyMDIParent_Toolbars_Dock_Area_Top);
            this.IsMdiContainer = true;
            this.Name = "MDIParent";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.MDIParent_Closing);
            this.Closed += new System.EventHandler(this.MDIParent_Closed);
            this.Load += new System.EventHandler(this.MDIParent_Load);
            this.MdiChildActivate += new System.EventHandler(this.MDIParent_MdiChildActivate);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.MDIParent_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.MDIParent_DragEnter);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.MDIParent_Layout);
            ((System.ComponentModel.ISupportInitialize)(catalog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(docViewer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(undoGroupBox)).EndInit();
            this.undoGroupBox.ResumeLayout(false);
            this.undoGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(redoGroupBox)).EndInit();
            this.redoGroupBox.ResumeLayout(false);
            this.redoGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(MainToolbarsManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(StatusBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(TabbedMdiManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dockManager)).EndInit();
            this.dockableWindow1.ResumeLayout(false);
            this.dockableWindow2.ResumeLayout(false);
            this.windowDockingArea.ResumeLayout(false);
            this.ResumeLayout(false);			
        }
        #endregion
    }
}
