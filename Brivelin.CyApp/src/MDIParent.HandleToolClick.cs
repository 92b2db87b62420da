/*
 * Routes each click on a toolbar or menu tool of the main MDI window to its action, chosen by the
 * tool's Key string in one large switch. Most actions run only on a left click; many also open a
 * settings dialog on a right click, and others ignore it. Group tools (measuring, guides,
 * measurements, text) work in three steps. They rebuild the HowToolbar between
 * InitializeToolbarUpdate and FinalizeToolbarUpdate, record the shown sub-tools in
 * toolsVisibleInHowTB, and then use goto case to jump to the sub-tool that is checked. The field
 * parentKey carries the group key into those sub-tool cases, both during this click and on later
 * clicks of the How buttons. Keys that no case names go through a chain of fallback handlers in a
 * fixed order.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;


using Brivelin.CyCore;
using Brivelin.CyCore.Settings;
using Brivelin.CyCore.Measurement;
using Brivelin.CyCore.Measuring;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Text;
using Brivelin.CyCore.Guides;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Editing.AssignProperties;
using Brivelin.CyCore.Tools.MultiCopy;
using Brivelin.CyCore.Sections;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyCore.Licensing;
using Brivelin.CyGUI.Base;
using Brivelin.CyUtil;
using Brivelin.CyMath;
using Brivelin.CyVisu.Public;

using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinDock;

using Application = Brivelin.CyCore.Application;


namespace Brivelin.CyApp
{
	public partial class MDIParent : System.Windows.Forms.Form, IMDIParent
	{
		/// <summary>
		/// Event handler for the ToolClick event of the UIManager Control.
		/// Performs all UI manager click events to hadndle the menu selection
		/// </summary>
		/// <param name="eventTool">ToolBase instance</param>
		/// <param name="button">MouseButtons of the mouse</param>
		private void HandleToolClick(ToolBase eventTool, System.Windows.Forms.MouseButtons button )
		{
			// Get the key of the tool
			string toolKey = eventTool.Key;

			// Set local variables
			IView											pView		= ActiveMdiChild as IView;
			// pDocument is null whenever the active MDI child is not an IView, for example when no
			// child window is open; cases that need a document test this before using it.
			Document										pDocument	= pView == null ? null : pView.Document;
			// Declared at method scope, but it is only assigned and shown in the Licensing case.
			Brivelin.CyCore.Licensing.LicensingDialog		pLicensingDialog;
			
			// Handle the tool Click
			switch ( toolKey )
			{
				#region File / View / DocumentData

				// ---------------- File -------------------

				case "New":
				{
					// File commands act only on a left click; with any other button the case
					// reaches its break without doing anything.
					if ( button == System.Windows.Forms.MouseButtons.Left )
						CmdNew();
					break;
				}
				
				// Open has no view or document check, so it works even when no child window is
				// active.
				case "Open":
				{
					if ( button == System.Windows.Forms.MouseButtons.Left )
						CmdOpen();
					break;
				}
				
				// CmdSave(false) is the plain save; SaveAs below calls the same method with true.
				case "Save":
				{
					if ( button == System.Windows.Forms.MouseButtons.Left )
						CmdSave(false);
					break;
				}
				
				case "Close":
				{
					if ( button == System.Windows.Forms.MouseButtons.Left )
						CmdClose();
					break;
				}

				// Same CmdSave call as Save, but with true as the argument, so both commands share
				// one save path that differs only in this flag.
				case "SaveAs":
				{
					if ( button == System.Windows.Forms.MouseButtons.Left )
						CmdSave(true);
					break;
				}

				// Saving all documents is handled entirely by CmdSaveAll; this case only filters
				// the button.
				case "SaveAll":
				{
					if ( button == System.Windows.Forms.MouseButtons.Left )
						CmdSaveAll();
					break;
				}

				// There is no button check here, so a left or a right click alike opens a new
				// licensing dialog, modal and owned by this form.
				case "Licensing":
				{
					pLicensingDialog = new Brivelin.CyCore.Licensing.LicensingDialog();
					pLicensingDialog.ShowDialog( this );
					break;
				}
				
				// Needs an active IView; the document's own properties dialog is shown, owned by
				// this form, and only on a left click.
				case "DocumentProperties":
				{
					if ( pView != null )
					{
						if ( button == System.Windows.Forms.MouseButtons.Left )
							pView.Document.ShowDialog(this);
					}

					break;
				}
				
				// Printing goes through the view's IViewMap, so a view without a view map ignores
				// the command instead of failing.
				case "Print":
				{
					if ( pView != null )
					{
						if ( button == System.Windows.Forms.MouseButtons.Left )
						{
							IViewMap pViewMap = pView.ViewMap;
							if (pViewMap != null)
								pViewMap.Print();
						}
					}
					
					break;
				}
				
				// An active view is required even though only the printDocument field is used for
				// the dialog; a null printDocument makes the click do nothing.
				case "PrinterSetup":
				{
					if ( pView != null )
					{
						if ( button == System.Windows.Forms.MouseButtons.Left )
						{
							if (printDocument != null)
								printDocument.ShowPrintDialog();
						}
					}

					break;
				}		
								
				// Close is called on the main form with no button check, so a right click on Exit
				// also starts closing the application window.
				case "Exit":
				{
					Close();
					break;
				}
				
				// The most-recently-used list keeps each file path as the Key of its ListToolItem,
				// so the selected item's key is the file to open.
				case "MRUFiles":
				{
					ListTool	pListTool		= eventTool as ListTool;
					if (pListTool == null)
						break;
					ListToolItem pListToolItem	= pListTool.SelectedItem;
					if (pListToolItem == null)
						break;
					// A click with no item selected, or an item whose key is null or of length
					// zero, opens nothing; any other key is handed to the document manager as a
					// path.
					string sFileName			= pListToolItem.Key;
					if (sFileName != null && sFileName.Length > 0)
						Application.DocManager.OpenDocument(sFileName);
					break;
				}

				// ---------------- Edit -------------------
				
				case "Undo":
				{
					// Undo and Redo use the undo manager of the active view's document, so they
					// change only that document and never other open windows.
					if ( pView != null )
					{
						if ( button == System.Windows.Forms.MouseButtons.Left )
							pView.Document.DocUndoManager.Undo();
					}

					break;
				}
				
				// Mirrors Undo: a left click with an active view redoes on that view's document,
				// and anything else is ignored.
				case "Redo":
				{
					if ( pView != null )
					{
						if ( button == System.Windows.Forms.MouseButtons.Left )
							pView.Document.DocUndoManager.Redo();
					}
					break;
				}
				
				// Cut, Copy and Paste all act on the active view's document; Paste passes the view
				// and false, while CopySelectionPoint further down passes true.
				case "Cut":
				{
					if ( pView != null )
					{
						if ( button == System.Windows.Forms.MouseButtons.Left )
							pView.Document.CutSelection();
					}

					break;
				}
				
				case "Copy":
				{
					if ( pView != null )
					{
						if ( button == System.Windows.Forms.MouseButtons.Left )
							pView.Document.CopySelection();
					}
					break;
				}
				
				// The view is passed to Paste so the document knows where the pasted objects
				// belong.
				case "Paste":
				{
					if ( pView != null )
					{
						if ( button == System.Windows.Forms.MouseButtons.Left )
							pView.Document.Paste(pView, false);
					}

					break;
				}

				// Delete is suppressed whenever focus is inside a tool options window or a docked
				// pane, because otherwise it would remove the selected drawing objects while the
				// user works in that other control.
				case "Delete":
				{
					// If a ToolOptionsWindow is focused, do not delete anything
					bool bFocusedInToolOptionsWindow = false;
					// Only forms owned by this MDI parent are searched; ContainsFocus is true when
					// the form itself or any of its child controls has the focus.
					foreach (Form form in OwnedForms)
					{
						if (form is ToolOptionsWindow && form.ContainsFocus)
						{
							bFocusedInToolOptionsWindow = true;
							break;
						}
					}

					// If a dockable control pane is focused, do not delete anything
					bool bFocusedInDockablePane = false;
					// Only the first dock area of the dock manager and the panes inside it are
					// inspected for focus.
					DockableGroupPane pPane = dockManager.DockAreas[0];
					if (pPane != null)
					{
						foreach (DockableControlPane item in pPane.Panes)
						{
							// Panes that host no control are skipped; the first pane holding the
							// focus is enough and ends the loop.
							if (item != null && item.Control != null && item.Control.ContainsFocus)
							{
								bFocusedInDockablePane = true;
								break;
							}
						}
					}

					// The active pane is not a graphical pane if it inherits from CyBaseChild
					bool bActivePaneIsNonGraphicalPane = ActiveMdiChild is CyBaseChild;

					// Execute the action
					if ( bFocusedInToolOptionsWindow || bFocusedInDockablePane )
						break;					// Ignore the delete command
					else if (bActivePaneIsNonGraphicalPane)
						return;					// Do not handle the delete command here
					else if (pView == null)	// If no document is available, do not delete anything
						break;
					else if (button == System.Windows.Forms.MouseButtons.Left)
						pView.Document.DeleteSelectedObjects();
					// The checks above run in a fixed order. A focused options window or docked
					// pane wins over everything. A CyBaseChild pane leaves the method through
					// return, and since nothing follows the switch this ends handling just as
					// break would. A missing view does nothing. Only then does a left click delete
					// the selected objects.
					break;
				}

								
				// ---------------- View -------------------
				#endregion
	
				#region Tools
				
				case "StatusBar":
				{
					// The status bar's visibility follows the clicked button's current Checked
					// state; tools that are not state buttons are ignored.
					StateButtonTool btn = eventTool as StateButtonTool;
					if (btn == null)
						break;

					// Left Mouse Button
					if (button == System.Windows.Forms.MouseButtons.Left)
						this.StatusBar.Visible = btn.Checked;

					break;
				}

				case "ToolTips":
				{
					// Copies the state button's Checked value into the toolTipsEnabled field on a
					// left click; other tool types leave the field untouched.
					StateButtonTool btn = eventTool as StateButtonTool;
					if (btn == null)
						break;

					// Left Mouse Button
					if (button == System.Windows.Forms.MouseButtons.Left)
						toolTipsEnabled = btn.Checked;

					break;
				}

				// Starts an interactive rectangle zoom: a ToolRectZoom bound to the view's active
				// foil is pushed onto the document's tool stack with true as its second argument,
				// and this needs both a view and a document.
				case "ZoomRect":
				{
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						if (pView == null || pDocument == null)
							break;
						ToolRectZoom pTool = new ToolRectZoom(pDocument, pView.ActiveFoil);
						pDocument.ToolStack.Push(pTool, true);
					}

					break;
				}

				case "ZoomIn":
				{
					if ( pView != null )
					{
						// Only view maps that implement IViewMapGeo can zoom; this break, although
						// it sits inside the nested if, leaves the whole switch case.
						IViewMapGeo pViewMap = pView.ViewMap as IViewMapGeo;
						if (pViewMap == null)
							break;
						
						if ( button == System.Windows.Forms.MouseButtons.Left )
							pViewMap.ZoomIn();
					}

					break;
				}
				// Same guard as ZoomIn, then ZoomOut on the geo view map for a left click.
				case "ZoomOut":
				{
					if ( pView != null )
					{
						IViewMapGeo pViewMap = pView.ViewMap as IViewMapGeo;
						if (pViewMap == null)
							break;
						
						if ( button == System.Windows.Forms.MouseButtons.Left )
							pViewMap.ZoomOut();
					}

					break;
				}
				// Same guard again; ZoomAll is left to the view map, which decides the extent
				// itself.
				case "ZoomAll":
				{
					if ( pView != null )
					{
						IViewMapGeo pViewMap = pView.ViewMap as IViewMapGeo;
						if (pViewMap == null)
							break;
						
						if ( button == System.Windows.Forms.MouseButtons.Left )
							pViewMap.ZoomAll();
					}

					break;
				}
				
				// Uses Application.ActiveView rather than the local pView taken from
				// ActiveMdiChild, and asks that view's map to redraw with MapChanged as the
				// reason, for any mouse button.
				case "RefreshView":
				{
					// Get the active view
					IView	pActiveView	= Application.ActiveView;
					if ( pActiveView == null || pActiveView.ViewMap == null )
						break;

					// Update the view
					pActiveView.ViewMap.UpdateView(ViewUpdateReason.MapChanged, null);

					break;
				}
				
				// -------------Settings ------------
				
				case "CommonSettings":
				{
					// ShowCommon is set on the shared Settings object before its dialog opens, so
					// one dialog object serves both the common and the application settings
					// depending on this flag.
					if( button == System.Windows.Forms.MouseButtons.Left )
					{
						// Show the settings dialog
						Application.Settings.ShowCommon = true;	// Show the common settings dialog
						// The dialog gets default and cancel buttons; UpdateStateButtonTools runs
						// afterwards to bring the toolbar's state buttons back in line with the
						// possibly changed settings.
						Application.Settings.ShowDialog(this, DialogCreateFlags.AddDefaultButton | DialogCreateFlags.AddCancelButton);

						// Update the tools
						UpdateStateButtonTools();
					}
					break;
				}

				case "AppSettings":
				{
					// Same dialog as CommonSettings, with ShowCommon cleared first so the common
					// part is not shown.
					if( button == System.Windows.Forms.MouseButtons.Left )
					{
						// Show the settings dialog
						Application.Settings.ShowCommon = false;	// DO NOT Show the common settings dialog
						Application.Settings.ShowDialog(this, DialogCreateFlags.AddDefaultButton | DialogCreateFlags.AddCancelButton);

						// Update the tools
						UpdateStateButtonTools();
					}
					break;
				}

				case "VisuSettings":
				{
					// Visualization settings are a separate settings object, and no state buttons
					// are refreshed after this dialog closes.
					if( button == System.Windows.Forms.MouseButtons.Left )
					{
						// Show the visualization settings
						Application.VisuSettings.ShowDialog(this, DialogCreateFlags.AddDefaultButton | DialogCreateFlags.AddCancelButton);
					}
					break;
				}

				// A left click toggles the grid directly, and a right click opens the common
				// settings dialog instead of toggling.
				case "Grid":
				{
					// Left Mouse Button
					if( button == System.Windows.Forms.MouseButtons.Left )
					{
						// Set the enabled state and update the associated objects
						Application.Settings.Grid.Enabled = !Application.Settings.Grid.Enabled;
						// Raising DataChanged on the grid settings, with the whole Settings object
						// as source, notifies whatever listens to them of the new value.
						Application.Settings.Grid.InvokeEvent(DialogDataEventType.DataChanged, Application.Settings, null);
						
						// Update the tool
						StateButtonTool pToolItem = StandardToolbar.Tools["Grid"] as StateButtonTool;
						// The standard toolbar's Grid button is set from the setting itself rather
						// than from the clicked tool, so that button matches the setting whichever
						// tool with this key was clicked; if the button is missing, only the
						// setting changes.
						if (pToolItem == null)
							break;

						pToolItem.Checked = Application.Settings.Grid.Enabled;

					}
					// Right Mouse Button
					else if ( button == System.Windows.Forms.MouseButtons.Right )
					{
						// Show the common settings dialog
						Application.Settings.ShowCommon = true;
						// Passes 1 as the third argument of ShowDialog, where the Snap case passes
						// 3, after forcing ShowCommon on.
						Application.Settings.ShowDialog(this, DialogCreateFlags.AddDefaultButton | DialogCreateFlags.AddCancelButton, 1);

						// Update the tools
						UpdateStateButtonTools();
					}
					break;
				}

				// Follows the Grid pattern on Settings.Snap: a left click toggles it and re-syncs
				// the standard toolbar's Snap button, and a right click opens the common settings.
				case "Snap":
				{
					// Left Mouse Button
					if( button == System.Windows.Forms.MouseButtons.Left )
					{
						// Change the menu state
						Application.Settings.Snap.Enabled = !Application.Settings.Snap.Enabled;
						
						// Update the tool
						StateButtonTool pToolItem = StandardToolbar.Tools["Snap"] as StateButtonTool;
						if (pToolItem == null)
							break;

						pToolItem.Checked = Application.Settings.Snap.Enabled;
					}
					// Right Mouse Button
					else if ( button == System.Windows.Forms.MouseButtons.Right )
					{
						// Show the common settings dialog
						Application.Settings.ShowCommon = true;
						// The same common settings dialog as the Grid case, with 3 as the third
						// argument.
						Application.Settings.ShowDialog(this, DialogCreateFlags.AddDefaultButton | DialogCreateFlags.AddCancelButton, 3);

						// Update the tools
						UpdateStateButtonTools();
					}
					break;
				}

				// Toggles a common setting, raises DataChanged on Settings.Common with
				// Settings.Common itself as source, and re-syncs the standard toolbar button;
				// right clicks are ignored.
				case "ShowLineWidth":
				{
					// Left Mouse Button
					if( button == System.Windows.Forms.MouseButtons.Left )
					{
						Application.Settings.Common.ShowLineWidth = !Application.Settings.Common.ShowLineWidth;
						// The event is raised after the flag has changed, so listeners read the
						// new value.
						Application.Settings.Common.InvokeEvent(DialogDataEventType.DataChanged, Application.Settings.Common, null);

						// Update the tool
						StateButtonTool pToolItem = StandardToolbar.Tools["ShowLineWidth"] as StateButtonTool;
						if (pToolItem == null)
							break;

						pToolItem.Checked = Application.Settings.Common.ShowLineWidth;
					}
					break;
				}

				// Same toggle, event and re-sync sequence as ShowLineWidth, applied to ShowGuides.
				case "ShowGuides":
				{
					// Left Mouse Button
					if( button == System.Windows.Forms.MouseButtons.Left )
					{
						Application.Settings.Common.ShowGuides = !Application.Settings.Common.ShowGuides;
						Application.Settings.Common.InvokeEvent(DialogDataEventType.DataChanged, Application.Settings.Common, null);

						// Update the tool
						StateButtonTool pToolItem = StandardToolbar.Tools["ShowGuides"] as StateButtonTool;
						if (pToolItem == null)
							break;

						pToolItem.Checked = Application.Settings.Common.ShowGuides;
					}
					break;
				}

				// Opening a new 2D view is delegated to CmdNew2DView.
				case "New2DView":
				{
					// Handle only Left button 
					if ( button == System.Windows.Forms.MouseButtons.Left )
						CmdNew2DView();
					break;
				}

				// Opening a new 3D view is delegated to CmdNew3DView.
				case "New3DView":
				{
					// Handle only Left button 
					if ( button == System.Windows.Forms.MouseButtons.Left )
						CmdNew3DView();
					break;
				}

				// A left click shows only the SectionViewHow1 button in the HowToolbar and, if
				// that button is enabled, starts a straight section tool on the active view. A
				// right click opens the section dialog instead.
				case "NewSectionView":
				{
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						// Update UI
						bool bToolbarUpdateFlag = true;
						// The flag starts as true so FinalizeToolbarUpdate still receives a value
						// if InitializeToolbarUpdate throws; otherwise whatever
						// InitializeToolbarUpdate returned is handed back in the finally block.
						try
						{
							bToolbarUpdateFlag = this.InitializeToolbarUpdate();

							// Set the buttons visible
							ClearHowToolbar();
							foreach (ToolBase tool in HowToolbar.Tools)
							{
								if (tool.Key == "SectionViewHow1")
								{
									tool.InstanceProps.Visible = DefaultableBoolean.True;
									// Each tool made visible is also added to toolsVisibleInHowTB,
									// which records which How buttons this group shows.
									toolsVisibleInHowTB.Add(tool);
								}
							}
						}
						catch (Exception exception)
						{
							// Errors while rebuilding the toolbar are logged with this form as
							// sender and then swallowed, so the code below still runs.
							Logging.Log(this, exception);
						}
						finally
						{
							FinalizeToolbarUpdate( bToolbarUpdateFlag );
						}

						// Start a new straight section tool if the tool is enabled
						ToolBase toSectionHow1 = HowToolbar.Tools["SectionViewHow1"];
						// The button looked up here is the one just made visible; if it is
						// disabled, the click only changes the toolbar and starts no tool.
						if (!toSectionHow1.SharedProps.Enabled)
							break;
						// ActiveMdiChild is cast to IView again here; the cast yields null when
						// the active child is not a view.
						Sections.StartStraightSectionTool(ActiveMdiChild as IView);
					}

					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						Sections.ShowSectionDialog(this);
					}

					break;
				}

				// Clicking the How button itself skips both the toolbar rebuild and the enabled
				// check, and directly starts the section tool or opens the dialog.
				case "SectionViewHow1":
				{
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						Sections.StartStraightSectionTool(ActiveMdiChild as IView);
					}

					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						Sections.ShowSectionDialog(this);
					}

					break;
				}

				// A left click opens a full-screen 3D walkthrough view; a right click does
				// nothing.
				case "FullscreenWalkthrough":
				{
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						CmdNew3DFullscreenView();
					}

					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						break;
					}

					break;
				}

				// Reads the clicked state button's Checked value and passes it to CmdTabbedMdi; a
				// tool that is not a state button is ignored.
				case "TabbedMDI":
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						StateButtonTool	param = eventTool as StateButtonTool;
						if( param == null )
							break;

						// The Checked value is taken from the clicked tool, so the tabbed mode
						// follows whatever state the button now shows.
						CmdTabbedMdi( param.Checked ); 
					}

					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
						break;

					break;
				
				// The four MDI layout keys map to the standard Form.LayoutMdi arrangements on a
				// left click; their right-click branches only leave the case.
				case "MDILayoutArrangeIcons":
					if ( button == System.Windows.Forms.MouseButtons.Left )
						LayoutMdi( System.Windows.Forms.MdiLayout.ArrangeIcons ); 

					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
						break;

					break;
				
				case "MDILayoutCascade":
					if ( button == System.Windows.Forms.MouseButtons.Left )
						LayoutMdi( System.Windows.Forms.MdiLayout.Cascade ); 

					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
						break;

					break;
				
				case "MDILayoutHorizontalTile":
					if ( button == System.Windows.Forms.MouseButtons.Left )
						LayoutMdi( System.Windows.Forms.MdiLayout.TileHorizontal ); 

					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
						break;

					break;
				
				case "MDILayoutVerticalTile":
					if ( button == System.Windows.Forms.MouseButtons.Left )
						LayoutMdi( System.Windows.Forms.MdiLayout.TileVertical ); 

					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
						break;

					break;
									
				// ---------------- Help ------------------
	
				case "HelpContent":
				{
					// Opens the help file at GlobalConfig.HelpFilePath on its table of contents;
					// HelpIndex and HelpFind open the same file with the Index and Find
					// navigators.
					if ( button == System.Windows.Forms.MouseButtons.Left )
						Help.ShowHelp(this, GlobalConfig.HelpFilePath, HelpNavigator.TableOfContents);
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
						break;

					break;
				}

				case "HelpIndex":
				{
					if ( button == System.Windows.Forms.MouseButtons.Left )
						Help.ShowHelp(this, GlobalConfig.HelpFilePath, HelpNavigator.Index); 

					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
						break;

					break;
				}

				case "HelpFind":
				{
					// The Find navigator is opened on the same help file with an extra string
					// parameter.
					if ( button == System.Windows.Forms.MouseButtons.Left )
						Help.ShowHelp(this, GlobalConfig.HelpFilePath, HelpNavigator.Find, ""); 
					
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
						break;

					break;
				}

				// Starts a process whose file name is the TrainingVideosUrl resource; no button
				// check is made, so any click tries to open it.
				case "TrainingVideos":
				{
					try
					{
						Process videosBrowser = new Process();
						videosBrowser.StartInfo.FileName = VersionResources.TrainingVideosUrl;
						videosBrowser.Start();
					}
					catch (Exception exception)
					{
						// A failure to start the process is logged with a null sender and
						// otherwise ignored, so the click leaves no error for the user.
						Logging.Log(null, exception);
					}
					break;
				}

				// The about box is created on each left click and shown modally, owned by this
				// form.
				case "HelpInfo":
				{
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						AboutBoxData dlgAboutBox = new AboutBoxData();
						dlgAboutBox.ShowDialog(this);
					}
					
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
						break;
					
					break;
				}

				#endregion

				#region Select

				// A left click first aborts every running tool, then rebuilds the HowToolbar with
				// SelectHow1 visible, enabled and checked. The select tool itself only runs when
				// SelectHow1 is clicked and CmdSelect is called.
				case "Select":
				{
					// Left Mouse Button
					if( button == System.Windows.Forms.MouseButtons.Left )
					{
						// Update UI
						bool bToolbarUpdateFlag = true;
						try
						{
							// If AbortAllTools throws, InitializeToolbarUpdate is never reached,
							// yet FinalizeToolbarUpdate still runs in the finally block with the
							// initial value true.
							AbortAllTools();

							bToolbarUpdateFlag = this.InitializeToolbarUpdate();

							// Set the buttons visible, check the default
							ClearHowToolbar();
							foreach (ToolBase tool in HowToolbar.Tools)
							{
								if ( tool.Key == "SelectHow1")
								{
									// Unlike other groups, this case also forces the button to be
									// enabled, and the loop stops at the first tool with the
									// SelectHow1 key.
									tool.InstanceProps.Visible		= DefaultableBoolean.True;
									tool.SharedProps.Enabled		= true;
									toolsVisibleInHowTB.Add(tool);

									// Do the check on the SelectTool
									((StateButtonTool) tool).Checked	= true;
									
									break;
								}
							}
						}
						catch (Exception exception)
						{
							Logging.Log(this, exception);
						}
						finally
						{
							FinalizeToolbarUpdate( bToolbarUpdateFlag );
						}
					}

					// Right button: Nothing

					break;
				}
				#endregion
				
				// Clicking SelectHow1 runs the select command on a left click; right clicks are
				// ignored.
				case "SelectHow1":
				{
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						// CmdSelect is the only place in this switch where selection mode is
						// actually entered.
						CmdSelect();
					}
					// Right button: Nothing

					break;
				}

				#region Measuring

				// A left click shows the four measuring How buttons and then jumps to the first of
				// them whose Checked state is set; if none is checked, no tool starts. A right
				// click passes the view to the measuring right-click handler.
				case "Measuring":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						// Update UI
						bool bToolbarUpdateFlag = true;
						try
						{
							bToolbarUpdateFlag = this.InitializeToolbarUpdate();

							// Set the toolbox visible
							ClearHowToolbar();
							foreach (ToolBase tool in HowToolbar.Tools)
							{
								// Exactly these four keys are shown; any other tool in the
								// HowToolbar keeps the state ClearHowToolbar left it in.
								if ( tool.Key == "MeasuringDistance"
									|| tool.Key == "MeasuringLinePoint"
									|| tool.Key == "MeasuringDistancePolygon"
									|| tool.Key == "MeasuringAngle" )
								{
									tool.InstanceProps.Visible	= DefaultableBoolean.True;
									toolsVisibleInHowTB.Add(tool);
								}
							}
						}
						catch (Exception exception)
						{
							Logging.Log(this, exception);
						}
						finally
						{
							FinalizeToolbarUpdate( bToolbarUpdateFlag );
						}

						// Start the checked measuring tool
						foreach (object visibleTool in toolsVisibleInHowTB)
						{
							// Entries that are not state buttons, or that are unchecked, are
							// skipped. For example, if MeasuringAngle is the only checked button,
							// the loop jumps to that case, which calls OnMeasuringHow4Click
							// because button is still Left.
							StateButtonTool toolBtn = visibleTool as StateButtonTool;
							if (toolBtn == null || !toolBtn.Checked)
								continue;

							if (toolBtn.Key == "MeasuringDistance")
								goto case "MeasuringDistance";
							else if (toolBtn.Key == "MeasuringLinePoint")
								goto case "MeasuringLinePoint";
							else if (toolBtn.Key == "MeasuringDistancePolygon")
								goto case "MeasuringDistancePolygon";
							else if (toolBtn.Key == "MeasuringAngle")
								goto case "MeasuringAngle";
						}
					}
						
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						// On a right click the group button itself does not change the HowToolbar.
						Measuring.OnMeasuringRightClick(pView);
					}

					break;
				}

				// Each measuring How button maps to a numbered handler: Distance to How1,
				// LinePoint to How2, DistancePolygon to How3 and Angle to How4, and all four share
				// one right-click handler.
				case "MeasuringDistance":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						// The view is passed as it stands, so the handler receives null when no
						// view is active.
						Measuring.OnMeasuringHow1Click(pView); 
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						Measuring.OnMeasuringRightClick(pView);
					}

					break;
				}

				case "MeasuringLinePoint":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						Measuring.OnMeasuringHow2Click(pView); 
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						Measuring.OnMeasuringRightClick(pView);
					}

					break;
				}

				case "MeasuringDistancePolygon":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						Measuring.OnMeasuringHow3Click(pView); 
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						Measuring.OnMeasuringRightClick(pView);
					}

					break;
				}

				case "MeasuringAngle":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						Measuring.OnMeasuringHow4Click(pView); 
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						Measuring.OnMeasuringRightClick(pView);
					}

					break;
				}


				#endregion
	
				#region Guides

				// The Guides popup dispatches to its checked entry. On a left click the first
				// checked StateButtonTool wins and control jumps to its case. On a right click the
				// loop continues, so OnGuidesRightClick runs once for every checked entry, with
				// that entry's key.
				case "Guides":
				{
					PopupMenuTool pMenuTool = eventTool as PopupMenuTool;
					if (pMenuTool == null)
						break;

					foreach (ToolBase tool in pMenuTool.Tools)
					{
						// Entries that are not state buttons, or are not checked, are passed over.
						if (tool is StateButtonTool && ((StateButtonTool) tool).Checked)
						{
							// Left button
							if ( button == System.Windows.Forms.MouseButtons.Left )
							{
								// The guide cases take the group's key from eventTool.
								eventTool = tool;
								// Keys outside the six guide groups match no branch, and the loop
								// goes on to the next checked entry.
								if (tool.Key == "GuideLine")
								{
									goto case "GuideLine";
								}
								else if (tool.Key == "GuideRange")
								{
									goto case "GuideRange";
								}
								else if (tool.Key == "GuideRect")
								{
									goto case "GuideRect";
								}
								else if (tool.Key == "GuideCircle")
								{
									goto case "GuideCircle";
								}
								else if (tool.Key == "GuideEllipse")
								{
									goto case "GuideEllipse";
								}
								else if (tool.Key == "GuideLine3D")
								{
									goto case "GuideLine3D";
								}
							}

							// Right Mouse Button
							else if ( button == System.Windows.Forms.MouseButtons.Right)
							{
								// The fully qualified name is needed because Guides is both the
								// namespace and the class.
								Brivelin.CyCore.Guides.Guides.OnGuidesRightClick(pView, tool.Key);
							}
						}
					}

					break;
				}

				// GuideLine and GuideRange share this body; the key stored in parentKey is what
				// later tells the How handlers which of the two groups they serve.
				case "GuideLine":
				case "GuideRange":
				{
					// parentKey is a field, not a local, so it outlives this call and is read by
					// the How cases on later clicks of the How buttons. It is written before the
					// button check, so a right click changes it as well.
					parentKey = eventTool.Key;
						
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						// Update UI
						bool bToolbarUpdateFlag = true;
						try
						{
							bToolbarUpdateFlag = this.InitializeToolbarUpdate();

							// Set the buttons visible, check the default
							ClearHowToolbar();
							foreach (ToolBase tool in HowToolbar.Tools)
							{
								// Both groups show the same eight How buttons, GuideHow1 through
								// GuideHow8.
								if ( tool.Key == "GuideHow1"	||
									 tool.Key == "GuideHow2"	||
									 tool.Key == "GuideHow3"	||
									 tool.Key == "GuideHow4"	||
									 tool.Key == "GuideHow5"	||
									 tool.Key == "GuideHow6"	||
									 tool.Key == "GuideHow7"	||
									 tool.Key == "GuideHow8")
								{
									tool.InstanceProps.Visible	= DefaultableBoolean.True;
									toolsVisibleInHowTB.Add(tool);
								}
							}
						}
						catch (Exception exception)
						{
							Logging.Log(this, exception);
						}
						finally
						{
							FinalizeToolbarUpdate( bToolbarUpdateFlag );
						}

						// Start the checked guide tool
						foreach (object visibleTool in toolsVisibleInHowTB)
						{
							// Dispatch goes to the first checked How button, as in Measuring. For
							// example, after a left click on GuideRange with GuideHow3 checked,
							// parentKey holds GuideRange and OnGuideHow3Click receives it.
							StateButtonTool toolBtn = visibleTool as StateButtonTool;
							if (toolBtn == null || !toolBtn.Checked)
								continue;

							if (toolBtn.Key == "GuideHow1")
								goto case "GuideHow1";
							else if (toolBtn.Key == "GuideHow2")
								goto case "GuideHow2";
							else if (toolBtn.Key == "GuideHow3")
								goto case "GuideHow3";
							else if (toolBtn.Key == "GuideHow4")
								goto case "GuideHow4";
							else if (toolBtn.Key == "GuideHow5")
								goto case "GuideHow5";
							else if (toolBtn.Key == "GuideHow6")
								goto case "GuideHow6";
							else if (toolBtn.Key == "GuideHow7")
								goto case "GuideHow7";
							else if (toolBtn.Key == "GuideHow8")
								goto case "GuideHow8";
						}
					}
						
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						break;
					}

					break;
				}

				// A left click starts How variant 1 for the guide group recorded in parentKey; a
				// right click passes the explicit How key and the group to the shared right-click
				// handler. GuideHow2 through GuideHow8 repeat this with their own handler and key.
				case "GuideHow1":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						Brivelin.CyCore.Guides.Guides.OnGuideHow1Click(pView, parentKey);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(pView, "GuideHow1", parentKey);
					}

					break;
				}

				// The same How button serves GuideLine and GuideRange; only parentKey tells the
				// handler which one.
				case "GuideHow2":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						Brivelin.CyCore.Guides.Guides.OnGuideHow2Click(pView, parentKey);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(pView, "GuideHow2", parentKey);
					}

					break;
				}

				case "GuideHow3":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						Brivelin.CyCore.Guides.Guides.OnGuideHow3Click(pView, parentKey);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(pView, "GuideHow3", parentKey);
					}

					break;
				}

				case "GuideHow4":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						Brivelin.CyCore.Guides.Guides.OnGuideHow4Click(pView, parentKey);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(pView, "GuideHow4", parentKey);
					}

					break;
				}

				case "GuideHow5":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						Brivelin.CyCore.Guides.Guides.OnGuideHow5Click(pView, parentKey);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(pView, "GuideHow5", parentKey);
					}

					break;
				}

				case "GuideHow6":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						Brivelin.CyCore.Guides.Guides.OnGuideHow6Click(pView, parentKey);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(pView, "GuideHow6", parentKey);
					}

					break;
				}

				// Reached directly by a click or by the jump from a guide group case, with the
				// same parentKey in both paths.
				case "GuideHow7":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						Brivelin.CyCore.Guides.Guides.OnGuideHow7Click(pView, parentKey);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(pView, "GuideHow7", parentKey);
					}

					break;
				}

				case "GuideHow8":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						Brivelin.CyCore.Guides.Guides.OnGuideHow8Click(pView, parentKey);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(pView, "GuideHow8", parentKey);
					}

					break;
				}
				
				// Rectangle guides have a single How button, so after the toolbar update a left
				// click always jumps to GuideRectHow1, whether or not that button was found and
				// shown.
				case "GuideRect":
				{
					parentKey = eventTool.Key;
						
					// Left Mouse Button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						// Update UI
						bool bToolbarUpdateFlag = true;
						try
						{
							bToolbarUpdateFlag = this.InitializeToolbarUpdate();

							// Set the buttons visible, check the default
							ClearHowToolbar();
							// Looked up by key instead of looping, and a null result just leaves
							// the HowToolbar empty.
							ToolBase tool2 = HowToolbar.Tools["GuideRectHow1"];
							if (tool2 != null)
							{
								tool2.InstanceProps.Visible	= DefaultableBoolean.True;
								toolsVisibleInHowTB.Add(tool2);
							}
						}
						catch (Exception exception)
						{
							Logging.Log(this, exception);
						}
						finally
						{
							FinalizeToolbarUpdate( bToolbarUpdateFlag );
						}


						// The jump happens outside the try block, so it runs even when the toolbar
						// update was logged as failed.
						goto case "GuideRectHow1";
					}
						
					// Right Mouse Button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						break;
					}

					break;
				}

				// Starts the rectangle guide for the group in parentKey, which GuideRect has just
				// set to its own key.
				case "GuideRectHow1":
				{
					// Left Mouse Button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						Brivelin.CyCore.Guides.Guides.OnGuideRectHow1Click(pView, parentKey);
					}
					// Right Mouse Button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(pView, "GuideRectHow1", parentKey);
					}

					break;
				}

				// Circle guides offer six How buttons, shown and dispatched like the line guides.
				case "GuideCircle":
				{
					parentKey = eventTool.Key;
						
					// Left Mouse Button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						// Update UI
						bool bToolbarUpdateFlag = true;
						try
						{
							bToolbarUpdateFlag = this.InitializeToolbarUpdate();

							// Set the buttons visible, check the default
							ClearHowToolbar();
							// Exactly the keys GuideCircleHow1 to GuideCircleHow6 are shown.
							foreach (ToolBase tool2 in HowToolbar.Tools)
							{
								if ( tool2.Key == "GuideCircleHow1" ||
									tool2.Key == "GuideCircleHow2"	||
									tool2.Key == "GuideCircleHow3"	||
									tool2.Key == "GuideCircleHow4"	||
									tool2.Key == "GuideCircleHow5"	||
									tool2.Key == "GuideCircleHow6" )
								{
									tool2.InstanceProps.Visible	= DefaultableBoolean.True;
									toolsVisibleInHowTB.Add(tool2);
								}
							}
						}
						catch (Exception exception)
						{
							Logging.Log(this, exception);
						}
						finally
						{
							FinalizeToolbarUpdate( bToolbarUpdateFlag );
						}

						// Start the checked guide tool
						foreach (object visibleTool in toolsVisibleInHowTB)
						{
							// For example, with GuideCircleHow5 checked the loop jumps there, and
							// OnGuideCircleHow5Click receives GuideCircle as parentKey.
							StateButtonTool toolBtn = visibleTool as StateButtonTool;
							if (toolBtn == null || !toolBtn.Checked)
								continue;

							if (toolBtn.Key == "GuideCircleHow1")
								goto case "GuideCircleHow1";
							else if (toolBtn.Key == "GuideCircleHow2")
								goto case "GuideCircleHow2";
							else if (toolBtn.Key == "GuideCircleHow3")
								goto case "GuideCircleHow3";
							else if (toolBtn.Key == "GuideCircleHow4")
								goto case "GuideCircleHow4";
							else if (toolBtn.Key == "GuideCircleHow5")
								goto case "GuideCircleHow5";
							else if (toolBtn.Key == "GuideCircleHow6")
								goto case "GuideCircleHow6";
						}
					}
						
					// Right Mouse Button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						break;
					}

					break;
				}

				// Like the line guides' How cases, each circle How key has its own left-click
				// handler and passes its key and parentKey to the shared right-click handler.
				case "GuideCircleHow1":
				{
					// Left Mouse Button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						Brivelin.CyCore.Guides.Guides.OnGuideCircleHow1Click(pView, parentKey);
					}
					// Right Mouse Button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(pView, "GuideCircleHow1", parentKey);
					}

					break;
				}

				case "GuideCircleHow2":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						Brivelin.CyCore.Guides.Guides.OnGuideCircleHow2Click(pView, parentKey);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(pView, "GuideCircleHow2", parentKey);
					}

					break;
				}

				case "GuideCircleHow3":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						Brivelin.CyCore.Guides.Guides.OnGuideCircleHow3Click(pView, parentKey);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(pView, "GuideCircleHow3", parentKey);
					}

					break;
				}

				case "GuideCircleHow4":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						Brivelin.CyCore.Guides.Guides.OnGuideCircleHow4Click(pView, parentKey);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(pView, "GuideCircleHow4", parentKey);
					}

					break;
				}

				case "GuideCircleHow5":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						Brivelin.CyCore.Guides.Guides.OnGuideCircleHow5Click(pView, parentKey);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(pView, "GuideCircleHow5", parentKey);
					}

					break;
				}

				case "GuideCircleHow6":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						Brivelin.CyCore.Guides.Guides.OnGuideCircleHow6Click(pView, parentKey);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(pView, "GuideCircleHow6", parentKey);
					}

					break;
				}

				// Ellipse guides offer three How buttons, shown and dispatched with the same
				// pattern.
				case "GuideEllipse":
				{
					parentKey = eventTool.Key;
						
					// Left Mouse Button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						// Update UI
						bool bToolbarUpdateFlag = true;
						try
						{
							bToolbarUpdateFlag = this.InitializeToolbarUpdate();

							// Set the buttons visible, check the default
							ClearHowToolbar();
							foreach (ToolBase tool2 in HowToolbar.Tools)
							{
								// Only the three ellipse How keys are made visible.
								if ( tool2.Key == "GuideEllipseHow1" ||
									 tool2.Key == "GuideEllipseHow2" ||
									 tool2.Key == "GuideEllipseHow3" )
								{
									tool2.InstanceProps.Visible	= DefaultableBoolean.True;
									toolsVisibleInHowTB.Add(tool2);
								}
							}
						}
						catch (Exception exception)
						{
							Logging.Log(this, exception);
						}
						finally
						{
							FinalizeToolbarUpdate( bToolbarUpdateFlag );
						}

						// Start the checked guide tool
						foreach (object visibleTool in toolsVisibleInHowTB)
						{
							// The first checked ellipse button decides which of the three handlers
							// runs; with none checked, nothing starts.
							StateButtonTool toolBtn = visibleTool as StateButtonTool;
							if (toolBtn == null || !toolBtn.Checked)
								continue;

							if (toolBtn.Key == "GuideEllipseHow1")
								goto case "GuideEllipseHow1";
							else if (toolBtn.Key == "GuideEllipseHow2")
								goto case "GuideEllipseHow2";
							else if (toolBtn.Key == "GuideEllipseHow3")
								goto case "GuideEllipseHow3";
						}
					}
						
					// Right Mouse Button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						break;
					}

					break;
				}

				// Passes parentKey, which is GuideEllipse when reached from the group case.
				case "GuideEllipseHow1":
				{
					// Left Mouse Button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						Brivelin.CyCore.Guides.Guides.OnGuideEllipseHow1Click(pView, parentKey);
					}
					// Right Mouse Button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(pView, "GuideEllipseHow1", parentKey);
					}

					break;
				}

				case "GuideEllipseHow2":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						Brivelin.CyCore.Guides.Guides.OnGuideEllipseHow2Click(pView, parentKey);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(pView, "GuideEllipseHow2", parentKey);
					}

					break;
				}

				case "GuideEllipseHow3":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						Brivelin.CyCore.Guides.Guides.OnGuideEllipseHow3Click(pView, parentKey);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(pView, "GuideEllipseHow3", parentKey);
					}

					break;
				}

				// 3D line guides offer twelve How buttons; parentKey is again set before the
				// button check.
				case "GuideLine3D":
				{
					parentKey = eventTool.Key;

					// Left Mouse Button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						// Update UI
						bool bToolbarUpdateFlag = true;
						try
						{
							bToolbarUpdateFlag = this.InitializeToolbarUpdate();

							// Set the buttons visible, check the default
							ClearHowToolbar();
							foreach (ToolBase tool2 in HowToolbar.Tools)
							{
								// The keys are listed one by one, Guide3DHow1 to Guide3DHow12, so
								// adding a button means extending both this test and the dispatch
								// chain below.
								if ( tool2.Key == "Guide3DHow1"	||
									tool2.Key == "Guide3DHow2"		||
									tool2.Key == "Guide3DHow3"		||
									tool2.Key == "Guide3DHow4"		||
									tool2.Key == "Guide3DHow5"		||
									tool2.Key == "Guide3DHow6"		||
									tool2.Key == "Guide3DHow7"		||
									tool2.Key == "Guide3DHow8"		||
									tool2.Key == "Guide3DHow9"		||
									tool2.Key == "Guide3DHow10"	||
									tool2.Key == "Guide3DHow11"	||
									tool2.Key == "Guide3DHow12" )
								{
									tool2.InstanceProps.Visible = DefaultableBoolean.True;

									toolsVisibleInHowTB.Add(tool2);
								}
							}
						}
						catch (Exception exception)
						{
							Logging.Log(this, exception);
						}
						finally
						{
							FinalizeToolbarUpdate( bToolbarUpdateFlag );
						}

						// Start the checked guide tool
						foreach (object visibleTool in toolsVisibleInHowTB)
						{
							// As in the other groups, only the first checked button among those
							// just shown is followed.
							StateButtonTool toolBtn = visibleTool as StateButtonTool;
							if (toolBtn == null || !toolBtn.Checked)
								continue;

							if (toolBtn.Key == "Guide3DHow1")
								goto case "Guide3DHow1";
							else if (toolBtn.Key == "Guide3DHow2")
								goto case "Guide3DHow2";
							else if (toolBtn.Key == "Guide3DHow3")
								goto case "Guide3DHow3";
							else if (toolBtn.Key == "Guide3DHow4")
								goto case "Guide3DHow4";
							else if (toolBtn.Key == "Guide3DHow5")
								goto case "Guide3DHow5";
							else if (toolBtn.Key == "Guide3DHow6")
								goto case "Guide3DHow6";
							else if (toolBtn.Key == "Guide3DHow7")
								goto case "Guide3DHow7";
							else if (toolBtn.Key == "Guide3DHow8")
								goto case "Guide3DHow8";
							else if (toolBtn.Key == "Guide3DHow9")
								goto case "Guide3DHow9";
							else if (toolBtn.Key == "Guide3DHow10")
								goto case "Guide3DHow10";
							else if (toolBtn.Key == "Guide3DHow11")
								goto case "Guide3DHow11";
							else if (toolBtn.Key == "Guide3DHow12")
								goto case "Guide3DHow12";
						}
					}
						
					// Right Mouse Button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						break;
					}
					break;
				}

				// The 3D How cases follow the 2D pattern, each calling its own OnGuideGuide3DHow
				// handler with parentKey.
				case "Guide3DHow1":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						Brivelin.CyCore.Guides.Guides.OnGuideGuide3DHow1Click(pView, parentKey);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(pView, "Guide3DHow1", parentKey);
					}

					break;
				}

				case "Guide3DHow2":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						Brivelin.CyCore.Guides.Guides.OnGuideGuide3DHow2Click(pView, parentKey);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(pView, "Guide3DHow2", parentKey);
					}

					break;
				}

				case "Guide3DHow3":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						Brivelin.CyCore.Guides.Guides.OnGuideGuide3DHow3Click(pView, parentKey);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(pView, "Guide3DHow3", parentKey);
					}

					break;
				}

				case "Guide3DHow4":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						Brivelin.CyCore.Guides.Guides.OnGuideGuide3DHow4Click(pView, parentKey);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(pView, "Guide3DHow4", parentKey);
					}

					break;
				}

				case "Guide3DHow5":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						Brivelin.CyCore.Guides.Guides.OnGuideGuide3DHow5Click(pView, parentKey);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(pView, "Guide3DHow5", parentKey);
					}

					break;
				}

				case "Guide3DHow6":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						Brivelin.CyCore.Guides.Guides.OnGuideGuide3DHow6Click(pView, parentKey);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(pView, "Guide3DHow6", parentKey);
					}

					break;
				}

				case "Guide3DHow7":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						Brivelin.CyCore.Guides.Guides.OnGuideGuide3DHow7Click(pView, parentKey);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(pView, "Guide3DHow7", parentKey);
					}

					break;
				}

				case "Guide3DHow8":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						Brivelin.CyCore.Guides.Guides.OnGuideGuide3DHow8Click(pView, parentKey);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(pView, "Guide3DHow8", parentKey);
					}

					break;
				}

				case "Guide3DHow9":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						Brivelin.CyCore.Guides.Guides.OnGuideGuide3DHow9Click(pView, parentKey);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(pView, "Guide3DHow9", parentKey);
					}

					break;
				}

				// Guide3DHow10 to Guide3DHow12 need their full key in both the group's dispatch
				// chain and their own case label.
				case "Guide3DHow10":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						Brivelin.CyCore.Guides.Guides.OnGuideGuide3DHow10Click(pView, parentKey);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(pView, "Guide3DHow10", parentKey);
					}

					break;
				}
				case "Guide3DHow11":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						Brivelin.CyCore.Guides.Guides.OnGuideGuide3DHow11Click(pView, parentKey);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(pView, "Guide3DHow11", parentKey);
					}

					break;
				}

				case "Guide3DHow12":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						Brivelin.CyCore.Guides.Guides.OnGuideGuide3DHow12Click(pView, parentKey);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						Brivelin.CyCore.Guides.Guides.OnGuidesHowRightClick(pView, "Guide3DHow12", parentKey);
					}

					break;
				}
				#endregion
				
				#region 2D-3DModification

				#region 2D

				// ------------------------------------[ 2D-Menu Measurement ]-----------------------------------
				case "Measurement":
				{
					// Unlike the Guides popup, eventTool is not replaced before jumping, because
					// the measurement group cases set parentKey from literals. The loop has no
					// button test, so a right click also jumps to the first checked group and
					// reaches that group's right-click branch.
					PopupMenuTool pMenuTool = eventTool as PopupMenuTool;
					if (pMenuTool == null)
						break;

					foreach (ToolBase tool in pMenuTool.Tools)
					{
						if (tool is StateButtonTool && ((StateButtonTool) tool).Checked)
						{
							if (tool.Key == "SingleMeasurement")
							{
								goto case "SingleMeasurement";
							}
							else if (tool.Key == "MultiMeasurement")
							{
								goto case "MultiMeasurement";
							}
							else if (tool.Key == "MeasurementHeight1")
							{
								goto case "MeasurementHeight1";
							}
							else if (tool.Key == "MeasurementHeight2")
							{
								goto case "MeasurementHeight2";
							}
							else if (tool.Key == "CumulativeMeasurement")
							{
								goto case "CumulativeMeasurement";
							}
							else if (tool.Key == "AngleMeasurement")
							{
								goto case "AngleMeasurement";
							}
						}
					}
					
					break;
				}

				// The single How button is shown and then always used on a left click; parentKey
				// is set by AngleMeasurementHow1, not here.
				case "AngleMeasurement":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						// Update UI
						bool bToolbarUpdateFlag = true;
						try
						{
							bToolbarUpdateFlag = this.InitializeToolbarUpdate();

							// Set the buttons visible, check the default
							ClearHowToolbar();
							ToolBase tool = HowToolbar.Tools["AngleMeasurementHow1"];
							if (tool != null)
							{
								tool.InstanceProps.Visible	= DefaultableBoolean.True;
								toolsVisibleInHowTB.Add(tool);
							}
						}
						catch (Exception exception)
						{
							Logging.Log(this, exception);
						}
						finally
						{
							FinalizeToolbarUpdate( bToolbarUpdateFlag );
						}

						// Jumps after the finally block, so the How case runs even if the toolbar
						// update was logged as failed.
						goto case "AngleMeasurementHow1";
					}

					// Right Mouse Button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						// The group's own key is passed to the shared measurement right-click
						// handler.
						Measures.OnMeasureRightClick(pView, "AngleMeasurement");
					}

					break;
				}

				// parentKey is set only on a left click, before the toolbar rebuild, so the How
				// case reached by the jump below already sees SingleMeasurement.
				case "SingleMeasurement":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						// This literal and not eventTool.Key is stored, so the value is the same
						// whether the click came from this button or from the Measurement popup.
						parentKey = "SingleMeasurement";

						// Update UI
						bool bToolbarUpdateFlag = true;
						try
						{
							bToolbarUpdateFlag = this.InitializeToolbarUpdate();

							// Set the buttons visible, check the default
							ClearHowToolbar();
							foreach (ToolBase tool in HowToolbar.Tools)
							{
								if ( tool.Key == "SingleMeasurementHow1"
									|| tool.Key == "SingleMeasurementHow2"
									|| tool.Key == "SingleMeasurementHow3" )
								{
									tool.InstanceProps.Visible	= DefaultableBoolean.True;

									toolsVisibleInHowTB.Add(tool);
								}
							}
						}
						catch (Exception exception)
						{
							Logging.Log(this, exception);
						}
						finally
						{
							FinalizeToolbarUpdate( bToolbarUpdateFlag );
						}

						// Start the checked measurement tool
						foreach (object visibleTool in toolsVisibleInHowTB)
						{
							// Dispatch to the first checked of the three SingleMeasurement How
							// buttons; with none checked, only the toolbar changes.
							StateButtonTool toolBtn = visibleTool as StateButtonTool;
							if (toolBtn == null || !toolBtn.Checked)
								continue;

							if (toolBtn.Key == "SingleMeasurementHow1")
								goto case "SingleMeasurementHow1";
							else if (toolBtn.Key == "SingleMeasurementHow2")
								goto case "SingleMeasurementHow2";
							else if (toolBtn.Key == "SingleMeasurementHow3")
								goto case "SingleMeasurementHow3";
						}
					}
					// Right Mouse Button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						Measures.OnMeasureRightClick(pView, "SingleMeasurement");
					}

					break;
				}

				// Same structure as SingleMeasurement, storing MultiMeasurement in parentKey and
				// showing the MultiMeasurement How buttons.
				case "MultiMeasurement":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						parentKey = "MultiMeasurement";

						// Update UI
						bool bToolbarUpdateFlag = true;
						try
						{
							bToolbarUpdateFlag = this.InitializeToolbarUpdate();

							// Set the buttons visible, check the default
							ClearHowToolbar();
							foreach (ToolBase tool in HowToolbar.Tools)
							{
								if ( tool.Key == "MultiMeasurementHow1"
									|| tool.Key == "MultiMeasurementHow2"
									|| tool.Key == "MultiMeasurementHow3" )
								{
									tool.InstanceProps.Visible	= DefaultableBoolean.True;

									toolsVisibleInHowTB.Add(tool);
								}
							}
						}
						catch (Exception exception)
						{
							Logging.Log(this, exception);
						}
						finally
						{
							FinalizeToolbarUpdate( bToolbarUpdateFlag );
						}

						// Start the checked measurement tool
						foreach (object visibleTool in toolsVisibleInHowTB)
						{
							StateButtonTool toolBtn = visibleTool as StateButtonTool;
							if (toolBtn == null || !toolBtn.Checked)
								continue;

							if (toolBtn.Key == "MultiMeasurementHow1")
								goto case "MultiMeasurementHow1";
							else if (toolBtn.Key == "MultiMeasurementHow2")
								goto case "MultiMeasurementHow2";
							else if (toolBtn.Key == "MultiMeasurementHow3")
								goto case "MultiMeasurementHow3";
						}
					}
					// Right Mouse Button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						Measures.OnMeasureRightClick(pView, "MultiMeasurement");
					}

					break;
				}

				// Height measurement 1 has one How button; parentKey is set by
				// MeasurementHeight1How1 when the jump reaches it.
				case "MeasurementHeight1":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						// Update UI
						bool bToolbarUpdateFlag = true;
						try
						{
							bToolbarUpdateFlag = this.InitializeToolbarUpdate();

							// Set the buttons visible, check the default
							ClearHowToolbar();
							ToolBase tool = HowToolbar.Tools["MeasurementHeight1How1"];
							if (tool != null)
							{
								tool.InstanceProps.Visible	= DefaultableBoolean.True;

								toolsVisibleInHowTB.Add(tool);
							}
						}
						catch (Exception exception)
						{
							Logging.Log(this, exception);
						}
						finally
						{
							FinalizeToolbarUpdate( bToolbarUpdateFlag );
						}

						// Always taken on a left click, whether the How button was found or not.
						goto case "MeasurementHeight1How1";
					}
					// Right Mouse Button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						Measures.OnMeasureRightClick(pView, "MeasurementHeight1");
					}

					break;
				}

				// Mirrors MeasurementHeight1 with the MeasurementHeight2 keys.
				case "MeasurementHeight2":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						// Update UI
						bool bToolbarUpdateFlag = true;
						try
						{
							bToolbarUpdateFlag = this.InitializeToolbarUpdate();

							// Set the buttons visible, check the default
							ClearHowToolbar();
							ToolBase tool = HowToolbar.Tools["MeasurementHeight2How1"];
							if (tool != null)
							{
								tool.InstanceProps.Visible	= DefaultableBoolean.True;

								toolsVisibleInHowTB.Add(tool);
							}
						}
						catch (Exception exception)
						{
							Logging.Log(this, exception);
						}
						finally
						{
							FinalizeToolbarUpdate( bToolbarUpdateFlag );
						}

						goto case "MeasurementHeight2How1";
					}
					// Right Mouse Button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						Measures.OnMeasureRightClick(pView, "MeasurementHeight2");
					}

					break;
				}

				// The cumulative group has two How buttons, and parentKey is set to
				// CumulativeMeasurement on a left click before the rebuild.
				case "CumulativeMeasurement":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						parentKey = "CumulativeMeasurement";

						// Update UI
						bool bToolbarUpdateFlag = true;
						try
						{
							bToolbarUpdateFlag = this.InitializeToolbarUpdate();

							// Set the buttons visible, check the default
							ClearHowToolbar();
							foreach (ToolBase tool in HowToolbar.Tools)
							{
								if ( tool.Key == "CumulativeMeasurementHow1"
									|| tool.Key == "CumulativeMeasurementHow2" )
								{
									tool.InstanceProps.Visible	= DefaultableBoolean.True;

									toolsVisibleInHowTB.Add(tool);
								}
							}
						}
						catch (Exception exception)
						{
							Logging.Log(this, exception);
						}
						finally
						{
							FinalizeToolbarUpdate( bToolbarUpdateFlag );
						}

						// Start the checked measurement tool
						foreach (object visibleTool in toolsVisibleInHowTB)
						{
							StateButtonTool toolBtn = visibleTool as StateButtonTool;
							if (toolBtn == null || !toolBtn.Checked)
								continue;

							if (toolBtn.Key == "CumulativeMeasurementHow1")
								goto case "CumulativeMeasurementHow1";
							else if (toolBtn.Key == "CumulativeMeasurementHow2")
								goto case "CumulativeMeasurementHow2";
						}
					}
					// Right Mouse Button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						Measures.OnMeasureRightClick(pView, "CumulativeMeasurement");
					}

					break;
				}

				// ------------------------------------[ 2D-Subelements Group ]-----------------------------------

				case "SingleMeasurementHow1":
				{
					// Only an empty parentKey is replaced by the default group. Any other stored
					// group key, for example one left by a previous group click, is passed through
					// unchanged.
					if (parentKey == String.Empty)
						parentKey = "SingleMeasurement";
						
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						// Single and multi measurement share the numbered OnMeasureHow handlers,
						// and parentKey alone tells them apart.
						Measures.OnMeasureHow1Click(pView, parentKey);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						Measures.OnMeasureHow1RightClick(pView, parentKey);
					}

					break;
				}

				case "SingleMeasurementHow2":
				{
					if (parentKey == String.Empty)
						parentKey = "SingleMeasurement";

					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						Measures.OnMeasureHow2Click(pView, parentKey);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						Measures.OnMeasureHow2RightClick(pView, parentKey);
					}

					break;
				}

				case "SingleMeasurementHow3":
				{
					if (parentKey == String.Empty)
						parentKey = "SingleMeasurement";

					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						Measures.OnMeasureHow3Click(pView, parentKey);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						Measures.OnMeasureHow3RightClick(pView, parentKey);
					}

					break;
				}

				case "MultiMeasurementHow1":
				{
					if (parentKey == String.Empty)
						parentKey = "MultiMeasurement";

					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						// Same handler as SingleMeasurementHow1; here the default group filled in
						// is MultiMeasurement.
						Measures.OnMeasureHow1Click(pView, parentKey);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						Measures.OnMeasureHow1RightClick(pView, parentKey);
					}

					break;
				}

				case "MultiMeasurementHow2":
				{
					if (parentKey == String.Empty)
						parentKey = "MultiMeasurement";

					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						Measures.OnMeasureHow2Click(pView, parentKey);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						Measures.OnMeasureHow2RightClick(pView, parentKey);
					}

					break;
				}

				case "MultiMeasurementHow3":
				{
					if (parentKey == String.Empty)
						parentKey = "MultiMeasurement";

					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						Measures.OnMeasureHow3Click(pView, parentKey);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						Measures.OnMeasureHow3RightClick(pView, parentKey);
					}

					break;
				}

				case "AngleMeasurementHow1":
				{
					// The single-button groups overwrite parentKey unconditionally, unlike the
					// cases above that only fill an empty key.
					parentKey = "AngleMeasurement";

					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						Measures.OnMeasureHow1Click(pView, parentKey);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						Measures.OnMeasureHow1RightClick(pView, parentKey);
					}

					break;
				}

				case "MeasurementHeight1How1":
				{
					parentKey = "MeasurementHeight1";

					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						Measures.OnMeasureHow1Click(pView, parentKey);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						Measures.OnMeasureHow1RightClick(pView, parentKey);
					}

					break;
				}

				case "MeasurementHeight2How1":
				{
					parentKey = "MeasurementHeight2";

					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						Measures.OnMeasureHow1Click(pView, parentKey);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						Measures.OnMeasureHow1RightClick(pView, parentKey);
					}

					break;
				}

				// Cumulative measurement reuses the How1 and How2 handlers with
				// CumulativeMeasurement as the default parent.
				case "CumulativeMeasurementHow1":
				{
					if (parentKey == String.Empty)
						parentKey = "CumulativeMeasurement";
						
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						Measures.OnMeasureHow1Click(pView, parentKey);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						Measures.OnMeasureHow1RightClick(pView, parentKey);
					}

					break;
				}

				case "CumulativeMeasurementHow2":
				{
					if (parentKey == String.Empty)
						parentKey = "CumulativeMeasurement";

					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						Measures.OnMeasureHow2Click(pView, parentKey);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						Measures.OnMeasureHow2RightClick(pView, parentKey);
					}

					break;
				}

				// ---------------- Text Group -------------------
				case "Text":
				{
					// The Text popup dispatches to the checked TextTool or TextLabelTool; as with
					// Measurement, the jump happens for either button.
					PopupMenuTool pMenuTool = eventTool as PopupMenuTool;
					if (pMenuTool == null)
						break;

					foreach (ToolBase tool in pMenuTool.Tools)
					{
						StateButtonTool toolBtn = tool as StateButtonTool;
						if (toolBtn != null && toolBtn.Checked)
						{
							if (tool.Key == "TextTool")
							{
								goto case "TextTool";
							}
							else if (tool.Key == "TextLabelTool")
							{
								goto case "TextLabelTool";
							}
						}
					}

					break;
				}

				// The toolbar rebuild runs only on a left click, but the jump to TextHow1 is
				// unconditional, so a right click on TextTool reaches OnTextRightClick.
				case "TextTool":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						// Update UI
						bool bToolbarUpdateFlag = true;
						try
						{
							bToolbarUpdateFlag = this.InitializeToolbarUpdate();

							// Set the buttons visible, check the default
							ClearHowToolbar();
							ToolBase tool = HowToolbar.Tools["TextHow1"];
							if (tool != null)
							{
								tool.InstanceProps.Visible	= DefaultableBoolean.True;

								toolsVisibleInHowTB.Add(tool);
							}
						}
						catch (Exception exception)
						{
							Logging.Log(this, exception);
						}
						finally
						{
							FinalizeToolbarUpdate( bToolbarUpdateFlag );
						}
					}

					// This jump sits outside the left-click block, which is why both buttons end
					// up in TextHow1.
					goto case "TextHow1";
				}

				case "TextHow1":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						TextTool.OnTextHow1Click(pView);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						TextTool.OnTextRightClick(pView);
					}

					break;
				}

				// Same shape as TextTool, with TextLabelHowLine as the only How button and the
				// unconditional jump.
				case "TextLabelTool":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						// Update UI
						bool bToolbarUpdateFlag = true;
						try
						{
							bToolbarUpdateFlag = this.InitializeToolbarUpdate();

							// Set the buttons visible, check the default
							ClearHowToolbar();
							ToolBase tool = HowToolbar.Tools["TextLabelHowLine"];
							if (tool != null)
							{
								tool.InstanceProps.Visible	= DefaultableBoolean.True;

								toolsVisibleInHowTB.Add(tool);
							}
						}
						catch (Exception exception)
						{
							Logging.Log(this, exception);
						}
						finally
						{
							FinalizeToolbarUpdate( bToolbarUpdateFlag );
						}
					}

					// Right clicks also reach here and go on to OnTextLabelRightClick.
					goto case "TextLabelHowLine";
				}

				// Clicking the How button directly runs the label tool without changing the
				// HowToolbar.
				case "TextLabelHowLine":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						TextLabelTool.OnTextLabelHowLineClick(pView);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						TextLabelTool.OnTextLabelRightClick(pView);
					}

					break;
				}

				// -------------------------------------[ 2D-Modification ]------------------------------------
				case "MoveSelection":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						// Check if we can do this modification
						if (pDocument == null)
							break;

						// MoveSelection and MoveSelectionPoint both call the document's
						// MoveSelection with the view; the second argument is false here and true
						// for the Point variant.
						pDocument.MoveSelection(pView, false);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						break;
					}

					break;
				}

				case "MoveSelectionPoint":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						// Check if we can do this modification
						if (pDocument == null)
							break;

						// The only difference from MoveSelection is the true argument.
						pDocument.MoveSelection(pView, true);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						break;
					}
					break;
				}

				case "RotateSelectionViewPlane":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						// Check if we can do this modification
						if (pDocument == null)
							break;

						// RotateSelectionInViewPlane uses the same false and true pairing as the
						// move commands.
						pDocument.RotateSelectionInViewPlane(pView, false);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						break;
					}
					break;
				}

				case "RotateSelectionPointViewPlane":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						// Check if we can do this modification
						if (pDocument == null)
							break;

						pDocument.RotateSelectionInViewPlane(pView, true);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						break;
					}
					break;
				}

				case "RotateSelectionXAxis":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						// Check if we can do this modification
						if (pDocument == null)
							break;

						// The axis rotations pass AxisType.Axis1, Axis2 or Axis3 for the X, Y and
						// Z keys, and their Point variants pass true as the last argument.
						pDocument.RotateSelection(pView, AxisType.Axis1, false);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						break;
					}
					break;
				}

				case "RotateSelectionXPointAxis":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						// Check if we can do this modification
						if (pDocument == null)
							break;

						pDocument.RotateSelection(pView, AxisType.Axis1, true);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						break;
					}
					break;
				}

				case "RotateSelectionYAxis":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						// Check if we can do this modification
						if (pDocument == null)
							break;

						pDocument.RotateSelection(pView, AxisType.Axis2, false);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						break;
					}
					break;
				}

				case "RotateSelectionYPointAxis":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						// Check if we can do this modification
						if (pDocument == null)
							break;

						pDocument.RotateSelection(pView, AxisType.Axis2, true);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						break;
					}
					break;
				}

				case "RotateSelectionZAxis":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						// Check if we can do this modification
						if (pDocument == null)
							break;

						pDocument.RotateSelection(pView, AxisType.Axis3, false);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						break;
					}
					break;
				}

				case "RotateSelectionZPointAxis":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						// Check if we can do this modification
						if (pDocument == null)
							break;

						pDocument.RotateSelection(pView, AxisType.Axis3, true);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						break;
					}
					break;
				}


				// Each selected object is taken out of the document's view manager, given priority
				// 20 and inserted again; Min uses 0. A missing document, or a null or empty
				// selection, makes the click do nothing.
				case "DrawingPriorityMax":
				{
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						if (pDocument == null)
							break;

						// Get all selected objects
						BaseObjectCollList pSelected = pDocument.SelectedObjects;
						if (pSelected == null || pSelected.Count <= 0)
							break;

						foreach (IBaseObject pObj in pSelected)
						{
							// Removal happens before the priority changes and reinsertion after
							// it, so the view manager gets the object back only with its new
							// priority.
							pDocument.ViewManRemove(pObj as BaseObject, true);
							pObj.DrawingPriority = 20;
							pDocument.ViewManInsert(pObj as BaseObject, true);
						}
					}
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						break;
					}
					break;
				}

				case "DrawingPriorityMin":
				{
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						if (pDocument == null)
							break;

						// Get all selected objects
						BaseObjectCollList pSelected = pDocument.SelectedObjects;
						if (pSelected == null || pSelected.Count <= 0)
							break;

						foreach (IBaseObject pObj in pSelected)
						{
							pDocument.ViewManRemove(pObj as BaseObject, true);
							// Same remove, set and insert order as Max, with the fixed value 0.
							pObj.DrawingPriority = 0;
							pDocument.ViewManInsert(pObj as BaseObject, true);
						}
					}
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						break;
					}
					break;
				}

				case "DrawingPriorityUp":
				{
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						if (pDocument == null)
							break;

						// Get all selected objects
						BaseObjectCollList pSelected = pDocument.SelectedObjects;
						if (pSelected == null || pSelected.Count <= 0)
							break;

						foreach (IBaseObject pObj in pSelected)
						{
							pDocument.ViewManRemove(pObj as BaseObject, true);
							// Adds one to the current priority, so an object at 5 is reinserted at
							// 6; this loop applies no bounds.
							++(pObj.DrawingPriority);
							pDocument.ViewManInsert(pObj as BaseObject, true);
						}
					}
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						break;
					}
					break;
				}

				case "DrawingPriorityDown":
				{
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						if (pDocument == null)
							break;

						// Get all selected objects
						BaseObjectCollList pSelected = pDocument.SelectedObjects;
						if (pSelected == null || pSelected.Count <= 0)
							break;

						foreach (IBaseObject pObj in pSelected)
						{
							pDocument.ViewManRemove(pObj as BaseObject, true);
							// Subtracts one, so an object at 5 is reinserted at 4.
							--(pObj.DrawingPriority);
							pDocument.ViewManInsert(pObj as BaseObject, true);
						}
					}
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						break;
					}
					break;
				}		
				
				// Grouping and ungrouping act on the document's current selection, passing the
				// active view.
				case "GroupObjects":
				{
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						if (pDocument == null)
							break;
						
						pDocument.GroupSelectedObjects(pView);
					}
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						break;
					}
					break;
				}		

				case "UngroupObjects":
				{
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						if (pDocument == null)
							break;
						
						pDocument.UngroupSelectedObjects(pView);
					}
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						break;
					}
					break;
				}		
				
				// Reads the first selected object and stops if it is null. Otherwise a
				// ToolMultiCopy on the view's active foil is pushed onto the tool stack with false
				// as its second argument, where ZoomRect passes true.
				case "MultiCopySelection":
				{
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						if (pDocument == null)
							break;

						// Exit if we don't have a selected object
						IBaseObject baseObj = pDocument.SelectedObjects[0];
						if (baseObj == null)
							break;

						// The selected object will be used for start values.
						pDocument.ToolStack.Push(new ToolMultiCopy(pDocument, pView.ActiveFoil), false);
					}
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						break;
					}
					break;
				}

				case "CopySelectionPoint":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						// Check if we can do this modification
						if (pDocument == null)
							break;

						// Copies the selection and pastes it straight back into the same view with
						// true, so one click makes a duplicate through the copy and paste path.
						pDocument.CopySelection();
						pDocument.Paste(pView, true);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						break;
					}
					break;
				}

				case "AssignProperties":
				{
					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						// Check if we can do this modification
						if (pDocument == null)
							break;
						
						// Only the first selected object is handed to AssignObjectProperties.
						AssignProperties.AssignObjectProperties(pDocument.SelectedObjects[0]);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						break;
					}
					break;
				}

				#endregion - END 2D

				#region 3D
				// ------------------------------------[ 3D-Menu Display Mode ]-----------------------------------
				case "DispWire":
				{
					// The 3D display-mode items need the active child to be a View3D with a
					// ViewMap3D; otherwise the click is ignored for both buttons.
					View3D		viewPane = ActiveMdiChild		as View3D;
					if (viewPane == null)
						break;
					ViewMap3D	pViewMap = viewPane.ViewMap		as ViewMap3D;
					if (pViewMap == null)
						break;
					
					// Left button
					if (button == System.Windows.Forms.MouseButtons.Left )
					{
						pViewMap.DisplayMode = DisplayMode.Wireframe;
						// When the item sits in a menu, its small image is copied onto the owning
						// menu so the menu button shows the mode just chosen; the display and
						// background cases below repeat this step.
						if (eventTool.OwnerIsMenu && eventTool.OwningMenu != null)
							eventTool.OwningMenu.SharedProps.AppearancesSmall.Appearance.Image = eventTool.SharedProps.AppearancesSmall.Appearance.Image;
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
						break;

					break;
				}
				case "DispInklined":
				{
					View3D		viewPane = ActiveMdiChild		as View3D;
					if (viewPane == null)
						break;
					ViewMap3D	pViewMap = viewPane.ViewMap		as ViewMap3D;
					if (pViewMap == null)
						break;
					
					// Left button
					if (button == System.Windows.Forms.MouseButtons.Left )
					{
						pViewMap.DisplayMode = DisplayMode.Inklined;
						if (eventTool.OwnerIsMenu && eventTool.OwningMenu != null)
							eventTool.OwningMenu.SharedProps.AppearancesSmall.Appearance.Image = eventTool.SharedProps.AppearancesSmall.Appearance.Image;
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
						break;

					break;
				}

				case "DispFullFeatured":
				{
					View3D		viewPane = ActiveMdiChild		as View3D;
					if (viewPane == null)
						break;
					ViewMap3D	pViewMap = viewPane.ViewMap		as ViewMap3D;
					if (pViewMap == null)
						break;
					
					// Left button
					if (button == System.Windows.Forms.MouseButtons.Left )
					{
						pViewMap.DisplayMode = DisplayMode.FullFeatured;
						if (eventTool.OwnerIsMenu && eventTool.OwningMenu != null)
							eventTool.OwningMenu.SharedProps.AppearancesSmall.Appearance.Image = eventTool.SharedProps.AppearancesSmall.Appearance.Image;
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
						break;

					break;
				}
				
				case "DispGTex":
				{
					View3D		viewPane = ActiveMdiChild		as View3D;
					if (viewPane == null)
						break;
					ViewMap3D	pViewMap = viewPane.ViewMap		as ViewMap3D;
					if (pViewMap == null)
						break;
					
					// Left button
					if (button == System.Windows.Forms.MouseButtons.Left )
					{
						pViewMap.DisplayMode = DisplayMode.GTex;
						if (eventTool.OwnerIsMenu && eventTool.OwningMenu != null)
							eventTool.OwningMenu.SharedProps.AppearancesSmall.Appearance.Image = eventTool.SharedProps.AppearancesSmall.Appearance.Image;
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
						break;

					break;
				}

				case "DispHiddenLine":
				{
					View3D		viewPane = ActiveMdiChild		as View3D;
					if (viewPane == null)
						break;
					ViewMap3D	pViewMap = viewPane.ViewMap		as ViewMap3D;
					if (pViewMap == null)
						break;
					
					// Left button
					if (button == System.Windows.Forms.MouseButtons.Left )
					{
						pViewMap.DisplayMode = DisplayMode.HiddenLine;
						if (eventTool.OwnerIsMenu && eventTool.OwningMenu != null)
							eventTool.OwningMenu.SharedProps.AppearancesSmall.Appearance.Image = eventTool.SharedProps.AppearancesSmall.Appearance.Image;
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
						break;

					break;
				}
				
				// ------------------------------------[ 3D-Menu View ]-----------------------------------	
				case "ViewOrtho":
				{
					// The projection follows the state button's Checked value: checked switches
					// the view map to orthographic.
					View3D			viewPane = ActiveMdiChild		as View3D;
					if (viewPane == null)
						break;
					ViewMap3D		pViewMap = viewPane.ViewMap		as ViewMap3D;
					if (pViewMap == null)
						break;

					// Left button
					if (button == System.Windows.Forms.MouseButtons.Left )
					{
						StateButtonTool	param = eventTool as StateButtonTool;
						if (param == null)
							break;

						pViewMap.IsOrtho = param.Checked;
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
						break;

					break;
				}

				// A left click mirrors Checked into InternalLightsOn. A right click edits the
				// light settings, and ShadowSim also jumps here on a right click.
				case "InternalLights":
				{
					View3D		viewPane = ActiveMdiChild		as View3D;
					if (viewPane == null)
						break;
					ViewMap3D	pViewMap = viewPane.ViewMap		as ViewMap3D;
					if (pViewMap == null)
						break;

					// Left button
					if (button == System.Windows.Forms.MouseButtons.Left )
					{
						StateButtonTool	param = eventTool as StateButtonTool;
						if (param == null)
							break;

						pViewMap.InternalLightsOn = param.Checked;
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						// The sun-and-moon properties belong to the view map's foil, which must be
						// a BView3D.
						BView3D	bview3D = pViewMap.ViewFoil as BView3D;
						if (bview3D == null)
							break;
						SunAndMoonData data = bview3D.SunAndMoonProps;
						if (data == null)
							break;

						// The edited data is applied to the view map only when the dialog returns
						// OK.
						if (data.ShowDialog() == DialogResult.OK)
							data.ApplyToViewMap(pViewMap);
					}

					break;
				}


				// ------------------------------------[ 3D-Menu Background ]-----------------------------------				
				case "BackPic":
				{
					View3D		viewPane = ActiveMdiChild		as View3D;
					if (viewPane == null)
						break;
					ViewMap3D	pViewMap = viewPane.ViewMap		as ViewMap3D;
					if (pViewMap == null)
						break;

					// Left button
					if (button == System.Windows.Forms.MouseButtons.Left )
					{
						pViewMap.BackgroundMode = BackgroundMode.Picture;
						if (eventTool.OwnerIsMenu && eventTool.OwningMenu != null)
							eventTool.OwningMenu.SharedProps.AppearancesSmall.Appearance.Image = eventTool.SharedProps.AppearancesSmall.Appearance.Image;
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
						break;

					break;
				}

				case "BackPicTile":
				{
					View3D		viewPane = ActiveMdiChild		as View3D;
					if (viewPane == null)
						break;
					ViewMap3D	pViewMap = viewPane.ViewMap		as ViewMap3D;
					if (pViewMap == null)
						break;

					// Left button
					if (button == System.Windows.Forms.MouseButtons.Left )
					{
						pViewMap.BackgroundMode = BackgroundMode.Tile;
						if (eventTool.OwnerIsMenu && eventTool.OwningMenu != null)
							eventTool.OwningMenu.SharedProps.AppearancesSmall.Appearance.Image = eventTool.SharedProps.AppearancesSmall.Appearance.Image;
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
						break;

					break;
				}
				
				case "BackPicCenter":
				{
					View3D		viewPane = ActiveMdiChild		as View3D;
					if (viewPane == null)
						break;
					ViewMap3D	pViewMap = viewPane.ViewMap		as ViewMap3D;
					if (pViewMap == null)
						break;

					// Left button
					if (button == System.Windows.Forms.MouseButtons.Left )
					{
						pViewMap.BackgroundMode = BackgroundMode.Center;
						if (eventTool.OwnerIsMenu && eventTool.OwningMenu != null)
							eventTool.OwningMenu.SharedProps.AppearancesSmall.Appearance.Image = eventTool.SharedProps.AppearancesSmall.Appearance.Image;
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
						break;

					break;
				}
				
				case "BackPicEnvironment":
				{
					View3D		viewPane = ActiveMdiChild		as View3D;
					if (viewPane == null)
						break;
					ViewMap3D	pViewMap = viewPane.ViewMap		as ViewMap3D;
					if (pViewMap == null)
						break;

					// Left button
					if (button == System.Windows.Forms.MouseButtons.Left )
					{
						pViewMap.BackgroundMode = BackgroundMode.Environment;
						if (eventTool.OwnerIsMenu && eventTool.OwningMenu != null)
							eventTool.OwningMenu.SharedProps.AppearancesSmall.Appearance.Image = eventTool.SharedProps.AppearancesSmall.Appearance.Image;
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
						break;
					break;
				}
				
				case "BackColor":
				{
					View3D		viewPane = ActiveMdiChild		as View3D;
					if (viewPane == null)
						break;
					ViewMap3D	pViewMap = viewPane.ViewMap		as ViewMap3D;
					if (pViewMap == null)
						break;

					// Left button
					if (button == System.Windows.Forms.MouseButtons.Left )
					{
						pViewMap.BackgroundMode = BackgroundMode.Color;
						if (eventTool.OwnerIsMenu && eventTool.OwningMenu != null)
							eventTool.OwningMenu.SharedProps.AppearancesSmall.Appearance.Image = eventTool.SharedProps.AppearancesSmall.Appearance.Image;
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
						break;

					break;
				}
				
				case "BackGradient":
				{
					View3D		viewPane = ActiveMdiChild		as View3D;
					if (viewPane == null)
						break;
					ViewMap3D	pViewMap = viewPane.ViewMap		as ViewMap3D;
					if (pViewMap == null)
						break;

					// Left button
					if (button == System.Windows.Forms.MouseButtons.Left )
					{
						pViewMap.BackgroundMode = BackgroundMode.Gradient;
						if (eventTool.OwnerIsMenu && eventTool.OwningMenu != null)
							eventTool.OwningMenu.SharedProps.AppearancesSmall.Appearance.Image = eventTool.SharedProps.AppearancesSmall.Appearance.Image;
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
						break;

					break;
				}

				// ------------------------------------[ 3D-Toolbar ]-------------------------------------------
				case "DisplayMode":
				{
					// Left button
					if (button == System.Windows.Forms.MouseButtons.Left )
					{
						// A left click just opens the drop-down, since the Disp keys above set the
						// mode itself. A right click edits the view's VisuProps and applies them
						// only on OK.
						PopupMenuTool	ddlPopup	= eventTool as PopupMenuTool;
						if (ddlPopup == null)
							break;

						ddlPopup.ShowPopup();
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						View3D		viewPane = ActiveMdiChild		as View3D;
						if (viewPane == null)
							break;
						// The ViewFoil is reached through the view's own ViewMap, not through a
						// ViewMap3D cast as in the Disp cases.
						BView3D		bview3D = viewPane.ViewMap.ViewFoil as BView3D;
						if (bview3D == null)
							break;
						ViewSettings props = bview3D.VisuProps;
						if (props == null || props.ShowDialog() != DialogResult.OK)
							break;

						props.ApplyToViewMap(viewPane.ViewMap as ViewMap3D);
					}

					break;
				}
				
				case "BackgroundMode":
				{
					// Left button
					if (button == System.Windows.Forms.MouseButtons.Left )
					{
						PopupMenuTool	ddlPopup	= eventTool as PopupMenuTool;
						if (ddlPopup == null)
							break;

						ddlPopup.ShowPopup();
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						View3D		viewPane = ActiveMdiChild		as View3D;
						if (viewPane == null)
							break;
						BView3D		bview3D = viewPane.ViewMap.ViewFoil as BView3D;
						if (bview3D == null)
							break;
						ViewSettings props = bview3D.VisuProps;
						if (props == null || props.ShowDialog() != DialogResult.OK)
							break;

						props.ApplyToViewMap(viewPane.ViewMap as ViewMap3D);
					}

					break;
				}	
				
				// --------------------------------------- 3D View Point --------------------------------------
				
				case "ViewPointCombo":
				{
					// Only a right click on the combo is acted on; it continues into
					// AddViewpointButton, whose right branch opens the view points dialog.
					if (button != System.Windows.Forms.MouseButtons.Right)
						break;
					goto case "AddViewpointButton";
				}

				case "AddViewpointButton":
				{
					View3D		viewPane = ActiveMdiChild		as View3D;
					if (viewPane == null)
						break;
					ViewMap3D	pViewMap = viewPane.ViewMap		as ViewMap3D;
					if (pViewMap == null)
						break;

					// Left button
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						// Setup and show point of view dialog and add the new point of view to the combobox
						BViewPoint pVP				= pViewMap.ExtractViewPoint();
						// The viewpoint is taken from the view map's current state; a null result
						// or a cancelled dialog ends the click without refreshing the UI.
						if (pVP == null)
							break;

						if (pVP.ShowDialog(this) != DialogResult.OK)
							break;
						
						// UpdateDocumentUI runs only after OK, so the document-dependent UI is
						// refreshed only when a viewpoint was accepted.
						UpdateDocumentUI();
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						// The view points handler works on the whole document of the 3D view and
						// refreshes the UI only when OK is returned.
						ViewPointsHandler handler = new ViewPointsHandler(viewPane.Document);

						// Check if the dialog was OK'd
						if (handler.ShowDialog() != System.Windows.Forms.DialogResult.OK)
							break;

						UpdateDocumentUI();
					}

					break;
				}
				
				// Needs a graphical view and a document. The POV tool is pushed onto that
				// document's stack with OnTop exclusivity and a prompt taken from the string
				// resources.
				case "SetPointOfView":
				{
					// Left Mouse Button
					if( button == System.Windows.Forms.MouseButtons.Left )
					{
						// Check that we have requested modification in a graphical view and that the document exists
						if (pView == null || !pView.IsGraphicView || pDocument == null)
							break;

						// Create the tool and push it on the stack.
						ToolPOV pTool = new ToolPOV(pDocument, pView.ActiveFoil, ResourceHelper.GetString("strPlacingPOV"), null, Brivelin.CyCore.Tools.Tool.ExclusiveMode.OnTop);
						pView.Document.ToolStack.Push(pTool, true);
					}
					// Right Mouse Button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						break;
					}

					break;
				}
				
				// --------------------------------------- 3D Render --------------------------------------
				case "Raytrace":
				{
					// A left click renders the view map directly; a right click opens the
					// RaytraceProps dialog of the view's BView3D foil.
					View3D		viewPane = ActiveMdiChild		as View3D;
					if (viewPane == null)
						break;
					ViewMap3D	pViewMap = viewPane.ViewMap		as ViewMap3D;
					if (pViewMap == null)
						break;
					
					// Left Mouse Button
					if (button == System.Windows.Forms.MouseButtons.Left )
					{
						pViewMap.Raytrace();
					}
					// Right Mouse Button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						BView3D		bview3D = pViewMap.ViewFoil as BView3D;
						if (bview3D == null)
							break;
						RaytraceSettings props = bview3D.RaytraceProps;
						if (props == null)
							break;

						// The dialog's result is not used here, so any changes stay in the
						// settings object.
						props.ShowDialog();
					}

					break;
				}
				
				// A left click starts a rectangular render tool, only in a View3D. A right click
				// reuses the Raytrace case, which looks up the view again and opens the raytrace
				// settings.
				case "RaytraceSection":
				{
					// Left Mouse Button
					if (button == System.Windows.Forms.MouseButtons.Left )
					{
						// Check that we have requested modification in a graphical view and that the document exists
						if (pView == null || pDocument == null || !(pView is View3D))
							break;

						// Create the tool and push it on the stack.
						ToolRectRender pTool = new ToolRectRender(pDocument, pView.ActiveFoil);
						pDocument.ToolStack.Push(pTool, true);
					}

					// Right Mouse Button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
						goto case "Raytrace";
					
					break;
				}

				// A left click starts the walkthrough on the view map; a right click opens the
				// walkthrough settings of the view's BView3D foil.
				case "WalkthroughMode":
				{
					View3D		viewPane = ActiveMdiChild		as View3D;
					if (viewPane == null)
						break;
					ViewMap3D	pViewMap = viewPane.ViewMap		as ViewMap3D;
					if (pViewMap == null)
						break;

					// Left Mouse Button
					if (button == System.Windows.Forms.MouseButtons.Left )
					{
						pViewMap.Walkthrough();
					}
					// Right Mouse Button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
					{
						BView3D		bview3D = pViewMap.ViewFoil as BView3D;
						if (bview3D == null)
							break;
						WalkthroughSettings props = bview3D.WalkthroughProps;
						if (props == null)
							break;

						props.ShowDialog();
					}
					break;
				}

				// A 3D view opens the render dialog for its document. When the active child is not
				// a View3D, the 2D path saves a bitmap of a View2D. Both act on left clicks only,
				// and any other child type is ignored.
				case "SavePicture":
				{
					View3D		viewPane = ActiveMdiChild		as View3D;
					if (viewPane == null)
					{
						// Save the picture of a 2D view
						View2D	view2D = ActiveMdiChild as View2D;
						if (view2D == null)
							break;

						// Left Mouse Button
						if (button == System.Windows.Forms.MouseButtons.Left )
						{
							SaveBitmapHandler bitmapHandler = new SaveBitmapHandler(view2D);
							bitmapHandler.ShowDialog(this, DialogCreateFlags.AddDefaultButton | DialogCreateFlags.AddCancelButton | DialogCreateFlags.AddHelpButton);
						}
						// This break ends the case for every 2D outcome, so the 3D code below runs
						// only with a View3D.
						break;
					}
					ViewMap3D	pViewMap = viewPane.ViewMap		as ViewMap3D;
					if (pViewMap == null)
						break;

					// Left Mouse Button
					if (button == System.Windows.Forms.MouseButtons.Left )
					{
						// Create the render dialog
						RenderHandler renderHandler = new RenderHandler(pViewMap.View.Document);
						renderHandler.ShowDialog(this, DialogCreateFlags.AddDefaultButton | DialogCreateFlags.AddCancelButton | DialogCreateFlags.AddHelpButton);
					}
					// Right Mouse Button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
						break;

					break;
				}

				#endregion
				#endregion
				#region 2D-Modification-Part2

				// The shadow tool is built first and pushed only if it reports valid data,
				// otherwise the click is dropped. A right click jumps to InternalLights, whose
				// right branch edits the light settings.
				case "ShadowSim":
				{
					if ( button == System.Windows.Forms.MouseButtons.Left )
					{
						// Check that we have requested modification in a graphical view and that the document exists
						if (pView == null || pDocument == null || !(pView is View3D))
							break;

						// Create the tool and push it on the stack.
						ShadowSimTool pTool = new ShadowSimTool(pDocument, pView, pView.ActiveFoil);
						// The check comes before Push, so a tool without valid data never reaches
						// the tool stack.
						if (!pTool.HasValidData)
							break;
						pDocument.ToolStack.Push(pTool, true);
					}
					// Right Mouse Button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
						goto case "InternalLights";

					break;
				}

				#endregion
				#region 3D-Modification-Part2
				// -------------------------------------[ 3D ]-----------------------------------
				case "ReplaceMaterial":
				{
					// ReplaceMaterial and ReplaceTexture build the same ToolReplaceMaterial and
					// differ only in the resource string and the final flag, which is false here
					// and true for textures.
					View3D		viewPane = ActiveMdiChild		as View3D;
					if (viewPane == null)
						break;
					ViewMap3D	pViewMap = viewPane.ViewMap		as ViewMap3D;
					if (pViewMap == null)
						break;

					// Left button
					if (button == System.Windows.Forms.MouseButtons.Left )
					{
						ToolReplaceMaterial tool = new ToolReplaceMaterial(viewPane.Document, viewPane.ActiveFoil, ResourceHelper.GetString("strReplaceMaterial"), null, Tool.ExclusiveMode.OnTop, false);
						viewPane.Document.ToolStack.Push(tool, true);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
						break;

					break;
				}

				case "ReplaceTexture":
				{
					View3D		viewPane = ActiveMdiChild		as View3D;
					if (viewPane == null)
						break;
					ViewMap3D	pViewMap = viewPane.ViewMap		as ViewMap3D;
					if (pViewMap == null)
						break;

					// Left button
					if (button == System.Windows.Forms.MouseButtons.Left )
					{
						// The final argument true is the only code difference from ReplaceMaterial
						// apart from the prompt string.
						ToolReplaceMaterial tool = new ToolReplaceMaterial(viewPane.Document, viewPane.ActiveFoil, ResourceHelper.GetString("strReplaceTexture"), null, Tool.ExclusiveMode.OnTop, true);
						viewPane.Document.ToolStack.Push(tool, true);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
						break;

					break;
				}
				
				// The material editor tool is pushed onto the 3D view's document stack with OnTop
				// exclusivity, like the replace tools.
				case "EditMaterial":
				{
					View3D		viewPane = ActiveMdiChild		as View3D;
					if (viewPane == null)
						break;
					ViewMap3D	pViewMap = viewPane.ViewMap		as ViewMap3D;
					if (pViewMap == null)
						break;

					// Left button
					if (button == System.Windows.Forms.MouseButtons.Left )
					{
						ToolEditMaterial tool = new ToolEditMaterial(viewPane.Document, viewPane.ActiveFoil, ResourceHelper.GetString("strEditMaterial"), null, Tool.ExclusiveMode.OnTop);
						viewPane.Document.ToolStack.Push(tool, true);
					}
					// Right button
					else if ( button == System.Windows.Forms.MouseButtons.Right)
						break;

					break;
				}
				
				#endregion

				// ---------------- Menus and tools without an own action -------------------
				case "MDIWindowList":
				// Listing these keys with an empty body keeps them out of the default branch, so
				// none of the fallback handlers is offered a click on these menus and tools.
				case "FileMenu":
				case "PrintPreview":
				case "EditMenu":
				case "ViewMenu":
				case "ZoomMenu":
				case "Settings":
				case "Customize":
				case "WindowMenu":
				case "SectionViewHow2":
				case "HelpMenu":
				case "Tools":
					break;
				
				// ---------------- Default -------------------
				default:
				{
					// Check if the click is handled by the toolbar extender
					if (HandleToolbarExtensionClick(eventTool, button))
						break;

					// Check if a language was selected
					if (HandleLanguageItemClick(eventTool as StateButtonTool))
						break;

					// Call the plug-in menu click
					if (HandlePlugInMenuClick(eventTool))
						break;

					// Call the modification menue click
					if (HandleModificationToolbarClick(eventTool, button))
						break;

					// Call the plug-in menu bar click
					if (HandlePlugInMenubarClick(eventTool))
						break;

					// Call the visibility handler
					if (HandleToolBarVisibilityClick(eventTool))
						break;

					// Call the category tool handler
					CategoryToolClick(eventTool, button);
					// Reached after the fallback chain above. Each handler returns true when it
					// took the click, which ends the chain, so the order decides which handler
					// wins when several could claim a key. The language handler gets null for
					// tools that are not state buttons, and CategoryToolClick is called without a
					// check for anything the others refused.
					break;
				}
			}
		}
	}
}
