#region Using directives

using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Brivelin.CyUtil;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyCore.PlugIn;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTabbedMdi;
using Infragistics.Win.UltraWinDock;
using Application = Brivelin.CyCore.Application;
#endregion Using directives

namespace Brivelin.CyApp
{
    /// <summary>
    /// The Form of the class derived from <see cref="Brivelin.CyCore.Application"/> representing
    /// the MDI parent of all child windows associated with <see cref="Brivelin.CyCore.Document"/> objects.
    /// </summary>
    /// <remarks>
    /// <para>
    /// <b>MDIParent</b> inherits from <see cref="System.Windows.Forms.Form"/> and implements
    /// <see cref="Brivelin.CyCore.IMDIParent"/>. It represents the MDI parent of all child windows
    /// associated with <see cref="Brivelin.CyCore.Document"/> objects created by the application
    /// and provides an implementation for the user interface independent standard application
    /// behaviors . The <see cref="Brivelin.CyApp.Application"/> class derived
    /// from <see cref="Brivelin.CyCore.Application"/> instantiates an object of this Form
    /// and uses the <see cref="Brivelin.CyCore.IMDIParent"/> interface methods internally in order
    /// to interact with the user interface. A <see cref="Brivelin.CyCore.Document"/> object usually
    /// uses the various methods of <see cref="Brivelin.CyCore.Application"/> to interact with the user
    /// interface. Therefore <b>MDIParent</b> is an internal class only but it defines some
    /// application logic and user interface behavior which may be enhanced when necessary.
    /// </para>
    /// <para>
    /// <b>MDIParent</b> defines the global toolbars, main menu, status line and overall user
    /// interface behavior of a plugIn based application.
    /// </para>
    /// </remarks>
    /// See Also: <see cref="Brivelin.CyCore.IMDIParent" />, <see cref="Brivelin.CyCore.Application" />,
    /// <see cref="Brivelin.CyApp.Application" />, <see cref="Brivelin.CyCore.Document" />,
    /// <seealso cref="Brivelin.CyCore.PlugIn.ToolsData" />, 
    /// <seealso cref="Brivelin.CyCore.PlugIn.ToolboxItemData" />, 
    /// <seealso cref="Brivelin.CyCore.PlugIn.CategoryToolsData" /> 
    public partial class MDIParent : Form, IMDIParent
    {
        #region Implementation of IMDIParent

        /// <summary>
        /// Updating user interface especially information which only depend on user interface item states.
        /// </summary>
        /// <remarks>
        /// <para>
        /// <b>UpdateUI</b> is used to update user interface components such as toolbars or the
        /// status bar. It shall only use operations which are independent from the existance
        /// of <see cref="Brivelin.CyCore.Document"/> objects.
        /// </para>
        /// <para>
        /// The method also initializes or updates the global toolbars and menus
        /// depending on the state of the activation and licence status of the plugIns.
        /// </para>
        /// </remarks>
        /// <seealso cref="Brivelin.CyApp.MDIParent#UpdateDocumentUI()"/>
        /// <seealso cref="Brivelin.CyApp.MDIParent#InitializeToolbarUpdate()"/>
        /// <seealso cref="Brivelin.CyApp.MDIParent#FinalizeToolbarUpdate()"/>
        public void UpdateUI()
        {
            // The default is true so that the finally block restores an enabled state even if
            // InitializeToolbarUpdate throws before returning.
            bool oldEnabled = true;

            try
            {
                oldEnabled = InitializeToolbarUpdate();

                /* Update toolbar, menu and status bar display */
                bool docPresent = Application.DocList.Count > 0;
                // With no document open, the select tool is unchecked on the What toolbar first
                // and then directly, so no document-bound mode remains selected.
                if (!docPresent)
                {
                    ToggleToolCheckState(SelectTool, WhatToolbar, false);
                    SelectTool.Checked = false;
                }

                /* List of tools which shall be enabled when no document is present */
                ArrayList _noDocEnabledTools = new ArrayList();

                /* tools enabled when no document present */
                if (!docPresent)
                {
                    // These keys stay enabled when no document is open. Every key not in this list
                    // follows docPresent in the calls below.
                    _noDocEnabledTools.Add("Open");
                    _noDocEnabledTools.Add("New");
                    _noDocEnabledTools.Add("Licensing");
                    _noDocEnabledTools.Add("Exit");
                    _noDocEnabledTools.Add("StatusBar");
                    _noDocEnabledTools.Add("MRUFiles");
                    _noDocEnabledTools.Add("HelpContent");
                    _noDocEnabledTools.Add("HelpIndex");
                    _noDocEnabledTools.Add("HelpFind");
                    _noDocEnabledTools.Add("HelpInfo");
                    _noDocEnabledTools.Add("TrainingVideos");

                    // add available language menu entries
                    PopupMenuTool languageMenubarEntry = this.MainToolbarsManager.Tools["Language"] as PopupMenuTool;
                    // Every entry under the Language popup stays usable without a document. When
                    // there is no Language popup, none are added.
                    if (languageMenubarEntry != null)
                        foreach (ToolBase languageTool in languageMenubarEntry.Tools)
                            _noDocEnabledTools.Add(languageTool.Key);

                    // Only plug-in entries marked MenuEntryActivation.Always are enabled without a
                    // document. A collection that is null is simply skipped.
                    if (fileMenuEntries != null)
                    {
                        foreach (StringObjectPair sop in fileMenuEntries)
                        {
                            PlugInMenuEntry entry = sop.Value as PlugInMenuEntry;
                            if (entry != null)
                                if (entry.Activate == MenuEntryActivation.Always)
                                    _noDocEnabledTools.Add(entry.Key);
                        }
                    }

                    if (viewMenuEntries != null)
                    {
                        foreach (StringObjectPair sop in viewMenuEntries)
                        {
                            PlugInMenuEntry entry = sop.Value as PlugInMenuEntry;
                            if (entry != null)
                                if (entry.Activate == MenuEntryActivation.Always)
                                    _noDocEnabledTools.Add(entry.Key);
                        }
                    }

                    if (settingsMenuEntries != null)
                    {
                        foreach (StringObjectPair sop in settingsMenuEntries)
                        {
                            PlugInMenuEntry entry = sop.Value as PlugInMenuEntry;
                            if (entry != null)
                                if (entry.Activate == MenuEntryActivation.Always)
                                    _noDocEnabledTools.Add(entry.Key);
                        }
                    }

                    if (helpMenuEntries != null)
                    {
                        foreach (StringObjectPair sop in helpMenuEntries)
                        {
                            PlugInMenuEntry entry = sop.Value as PlugInMenuEntry;
                            if (entry != null)
                                if (entry.Activate == MenuEntryActivation.Always)
                                    _noDocEnabledTools.Add(entry.Key);
                        }
                    }
                }

                // Menubar buttons
                if (MainMenubar != null)
                {
                    foreach (ToolBase tool in this.MainMenubar.Tools)
                        UpdateInfragisticsTool(tool, false, docPresent, true, false, _noDocEnabledTools);
                }

                // Standard Toolbar
                if (StandardToolbar != null)
                {
                    foreach (ToolBase tool in this.StandardToolbar.Tools)
                    {
                        // Undo and Redo are disabled whenever their list box is empty, even if a
                        // document is open. The && binds tighter than ||, so each key is paired
                        // with its own list.
                        if (tool.Key == "Undo" && this.undoListBox.Items.Count == 0 || 
                            tool.Key == "Redo" && this.redoListBox.Items.Count == 0)
                            UpdateInfragisticsTool(tool, true, false, true, false, _noDocEnabledTools);
                        else
                            UpdateInfragisticsTool(tool, true, docPresent, true, false, _noDocEnabledTools);
                    }

                    // State buttons only reflect a document's state, so they are refreshed only
                    // when one exists.
                    if (docPresent)
                        UpdateStateButtonTools();
                }

                // Window Toolbar
                if (WindowToolbar != null)
                {
                    foreach (ToolBase tool in this.WindowToolbar.Tools)
                        UpdateInfragisticsTool(tool, true, docPresent, true, false, null);
                }

                // What Toolbar
                if (WhatToolbar != null)
                {
                    // For the What toolbar the list holds keys to hide, not keys to enable. The
                    // Tools entry is hidden when no document is open.
                    ArrayList hiddenTools = new ArrayList();
                    if (!docPresent)
                        hiddenTools.Add("Tools");
                    foreach (ToolBase tool in this.WhatToolbar.Tools)
                        UpdateInfragisticsTool(tool, true, docPresent, true, true, hiddenTools);
                }

                // How Toolbar
                if (HowToolbar != null)
                {
                    foreach (ToolBase tool in HowToolbar.Tools)
                        UpdateInfragisticsTool(tool, true, docPresent, false, true, null);

                    // The record of visible How tools is cleared here. CategoryToolClick below
                    // rebuilds the How toolbar.
                    toolsVisibleInHowTB.Clear();
                }

                // With exactly one document that has a single view, the select tool is checked
                // again after the reset above.
                if (docPresent && Application.DocList.Count == 1)
                {
                    Document doc = Application.DocList[0] as Document;
                    if (doc != null && doc.Views.Count == 1)
                    {
                        SelectTool.Checked = true;
                    }
                }

                if (PlugInToolbar != null)
                {
                    ArrayList hiddenTools = new ArrayList();

                    // All tools not related to a document are hidden when no document is present.
                    if (!docPresent && categoryHashtable.Count > 0)
                    {
                        foreach (object obj in categoryHashtable.Values)
                        {
                            CategoryToolsData ctd = obj as CategoryToolsData;
                            if (ctd != null)
                            {
                                if (!ctd.DocumentRelated)
                                    hiddenTools.Add(ctd.CategoryID.ToString());
                            }
                        }
                    }

                    foreach (ToolBase tool in PlugInToolbar.Tools)
                        UpdateInfragisticsTool(tool, true, docPresent, true, true, hiddenTools);

                    //  Select the first available and visible category tool
                    //  and push it.
                    ToolBase firstVisTool = null;
                    // When no document is open, the first category that is not document-related is
                    // pushed. Otherwise the first tool on the toolbar is pushed.
                    if (!docPresent && hiddenTools.Count > 0)
                        firstVisTool = PlugInToolbar.Tools[hiddenTools[0] as string];

                    if (firstVisTool == null && PlugInToolbar.Tools.Count > 0)
                        firstVisTool = PlugInToolbar.Tools[0];

                    if (firstVisTool != null)
                    {
                        // The category is checked on both toolbars, and the Category tool copies
                        // its image and caption so that it shows the current choice.
                        ToggleToolCheckState(firstVisTool, PlugInToolbar, false);
                        ToggleToolCheckState(firstVisTool, WhatToolbar, false);
                        this.CategoryTool.SharedProps.AppearancesSmall.Appearance.Image = firstVisTool.SharedProps.AppearancesSmall.Appearance.Image;
                        this.CategoryTool.SharedProps.Caption = firstVisTool.SharedProps.Caption;

                        // The How toolbar is emptied before the click handler fills it for the new
                        // category, so tools from two categories are never shown together.
                        ClearHowToolbar();
                        CategoryToolClick(firstVisTool, MouseButtons.Left);
                    }
                }

                // Modification Toolbar
                if (ModificationToolbar != null)
                {
                    foreach (ToolBase tool in ModificationToolbar.Tools)
                        tool.SharedProps.Enabled = docPresent;
                }

                if (PlugInMenubar != null)
                    PlugInMenubarEnableUI(docPresent);
            }
            finally
            {
                // This runs on every exit, including exceptions, so the toolbar update started
                // above is always closed with the state saved before it.
                FinalizeToolbarUpdate(oldEnabled);
            }
        }

        /// <summary>
        /// Updating user interface especially information depending on existing <see cref="Brivelin.CyCore.Document"/> objects.
        /// </summary>
        /// <remarks>
        /// <para>
        /// <b>UpdateDocumentUI</b> is used to update user interface components such as stratus bar or toolbars. Those components,
        /// which shall not be initialized again but shall just be modified in position or enabled state are updated.
        /// </para>
        /// </remarks>
        /// <seealso cref="Brivelin.CyApp.MDIParent#UpdateUI()"/>
        /// <seealso cref="Brivelin.CyApp.MDIParent#InitializeToolbarUpdate()"/>
        /// <seealso cref="Brivelin.CyApp.MDIParent#FinalizeToolbarUpdate()"/>
        public void UpdateDocumentUI()
        {
            bool oldEnabled = true;

            try
            {
                oldEnabled = this.InitializeToolbarUpdate();

                Document activeDoc = Application.ActiveDocument;

                if (activeDoc != null)
                {
                    // UpdateViewPointToolbar
                    BFoilInternal intFoil = null;
                    // The first BFoilInternal in the document group holds the viewpoints. A
                    // document without one throws instead of showing an empty list.
                    foreach (IBaseObject ibo in activeDoc.DocumentGroup.BaseObjectList)
                    {
                        BaseObject bo = (BaseObject)ibo;

                        intFoil = bo as BFoilInternal;
                        if ( intFoil != null )
                            break;
                    }

                    if ( intFoil == null )
                        throw new BaseNullReferenceException("UpdateDocumentUI: internalFoil is null!");

                    ValueList vl = this.ViewPointCombo.ValueList;
                    // The combo list is rebuilt from scratch on every call, so viewpoints that
                    // were removed do not remain.
                    vl.ValueListItems.Clear();
                    ValueListItem selectedItem = null;
                    foreach (IBaseObject ibo in intFoil.BaseObjectList)
                    {
                        BaseObject bo = (BaseObject)ibo;
                        BViewPoint vp = bo as BViewPoint;
                        if (vp != null)
                        {
                            ValueListItem valueListItem = new ValueListItem();
                            // The viewpoint itself is stored as the item's data value, and its
                            // object name serves as the display text.
                            valueListItem.DataValue = vp;
                            valueListItem.DisplayText = vp.Props.ObjectName;
                            vl.ValueListItems.Add(valueListItem);
                        }
                    }
                    if (selectedItem != null)
                        this.ViewPointCombo.SelectedItem = selectedItem;
                }
                else
                {
                    ValueList vl = this.ViewPointCombo.ValueList;
                    vl.ValueListItems.Clear();
                }
                // The combo shows its tooltip text as a prompt rather than a selected viewpoint.
                this.ViewPointCombo.Text = this.ViewPointCombo.SharedProps.ToolTipText;

                // update How buttons for modification
                this.UpdateModificationHowButtons(false);
            }
            finally
            {
                this.FinalizeToolbarUpdate(oldEnabled);
            }
        }

        /// <summary>
        /// Update the title bar of the MDIParent form.
        /// </summary>
        public void UpdateTitleBar()
        {
            Document activeDoc = Application.ActiveDocument;
            if (activeDoc == null)
            {
                this.Text = VersionResources.Caption;
            }
            else
            {
                // A document that has not been saved has no file name, so its document name is
                // shown instead. For example, the title reads "Caption - Drawing1".
                if (String.IsNullOrEmpty(activeDoc.DocumentFileName))
                {
                    this.Text = String.Format("{0} - {1}", VersionResources.Caption, activeDoc.DocumentName);
                }
                else
                {
                    this.Text = String.Format("{0} - {1}", VersionResources.Caption, activeDoc.DocumentFileName);
                }
            }
        }

        /// <summary>
        /// Add an item to the toolbox.
        /// </summary>
        /// <param name="itemData">Toolbox item data.</param>
        /// <seealso cref="Brivelin.CyCore.PlugIn.ToolboxItemData"/>
        public void AddToolboxItem(ToolboxItemData itemData)
        {
            // Without a dock area or item data, nothing is added.
            if ((this.dockManager.DockAreas.Count == 0) || (itemData == null))
                return;

            // usually there is only one dockable area
            DockAreaPane dap = this.dockManager.DockAreas[0];
            // Only the first dock area receives panes. An item without a control is ignored.
            if (dap != null && itemData.Control != null)
            {
                // test if key already exists
                int index = dap.Panes.IndexOf(itemData.Key);
                // Pane keys must be unique. A second add with the same key is logged and dropped,
                // and the first pane stays.
                if (index >= 0)
                {
                    Logging.Log(this, "AddToolboxItem", String.Format("Key {0} already exists.", itemData.Key), LoggingType.Warning);
                    return;
                }

                int imageIndex = -1;
                if (itemData.Image != null)
                    imageIndex = this.dockManager.ImageList.Images.Add(itemData.Image, Color.Magenta);
    
                DockableControlPane dcp = new DockableControlPane(itemData.Key, itemData.Text, itemData.Control);
                if (imageIndex >= 0)
                {
                    Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
                    appearance.Image = imageIndex;
                    dcp.Settings.Appearance = appearance;
                }
                // A height of -1 leaves the flyout height unset, and only the width is fixed.
                dcp.FlyoutSize = new System.Drawing.Size(195, -1);
                dcp.Size = new System.Drawing.Size(177, 455);

                dap.Panes.Add(dcp);
            }
        }

        /// <summary>
        /// Active a item in the toolbox.
        /// </summary>
        /// <param name="control">Control associated with the toolbox item.</param>
        /// <seealso cref="Brivelin.CyApp.MDIParent#AddToolboxItem(Brivelin.CyCore.PlugIn.ToolboxItemData)"/>
        public void ActivateToolboxItem(Control control)
        {
            // usually there is only one dockable area
            // therefore we just take the first
            DockableControlPane dcpTmp = null;

            // This indexes DockAreas[0] without checking Count, unlike AddToolboxItem.
            DockAreaPane dap = this.dockManager.DockAreas[0];
            if (dap != null && control != null)
            {
                foreach (DockableControlPane dcp in dap.Panes)
                {
                    if (dcp != null)
                    {
                        // Panes are matched by reference to the control. If several panes share
                        // it, the last one found wins.
                        if (Object.ReferenceEquals(dcp.Control, control))
                            dcpTmp = dcp;
                    }
                }
            }

            if (dcpTmp != null)
            {
                dcpTmp.Activate();
            }
            else
            {
                if (control != null)
                {
                    Logging.Log(this, "ActivateToolboxItem", String.Format("ToolboxItem with {0} not found.", control), LoggingType.Warning);
                }
                else
                {
                    Logging.Log(this, "ActivateToolboxItem", "Delivered null reference.", LoggingType.Warning);
                }
            }
        }

        /// <summary>
        /// Remove an item in the toolbox.
        /// </summary>
        /// <param name="control">Control associated with the toolbox item.</param>
        /// <seealso cref="Brivelin.CyApp.MDIParent#AddToolboxItem(Brivelin.CyCore.PlugIn.ToolboxItemData)"/>
        public void RemoveToolboxItem(Control control)
        {
            // usually there is only one dockable area
            // therefore we just take the first
            DockableControlPane dcpTmp = null;

            // A control that is not found is ignored silently, unlike in ActivateToolboxItem,
            // which logs it.
            DockAreaPane dap = this.dockManager.DockAreas[0];
            if (dap != null && control != null)
            {
                foreach (DockableControlPane dcp in dap.Panes)
                {
                    if (dcp != null)
                    {
                        if (Object.ReferenceEquals(dcp.Control, control))
                            dcpTmp = dcp;
                    }
                }
            }

            if (dcpTmp != null)
            {
                dap.Panes.Remove(dcpTmp);
            }
        }

        /// <summary>
        /// Query the checked state of a state button.
        /// </summary>
        /// <param name="toolKey">Key of the tool.</param>
        public bool GetToolCheckedState(string toolKey)
        {
            // An empty or null key reports false, the same as a tool that is not found.
            if (String.IsNullOrEmpty(toolKey))
                return false;

            StateButtonTool tool = GetStateButtonTool(this.MainToolbarsManager.Tools, toolKey);
            if (tool != null)
                return tool.Checked;
            else
                return false;
        }

        /// <summary>
        /// Set the checked state of a state button.
        /// </summary>
        /// <param name="toolKey">Key of the tool.</param>
        /// <param name="checkedState">True or false.</param>
        public void SetToolCheckedState(string toolKey, bool checkedState)
        {
            if (String.IsNullOrEmpty(toolKey))
                return;

            try
            {
                // ToolClick events are suppressed so that a change made in code does not
                // run the user click handlers. The finally block enables them again even on
                // failure.
                this.MainToolbarsManager.EventManager.SetEnabled(ToolbarEventIds.ToolClick, false);

                StateButtonTool tool = GetStateButtonTool(this.MainToolbarsManager.Tools, toolKey);
                if (tool != null)
                    tool.Checked = checkedState;
            }
            finally
            {
                this.MainToolbarsManager.EventManager.SetEnabled(ToolbarEventIds.ToolClick, true);
            }
        }

        /// <summary>
        /// Add category tools to the tool bar.
        /// </summary>
        /// <param name="categoryToolData">Category and Tool Data</param>
        /// <seealso cref="Brivelin.CyCore.PlugIn.CategoryToolsData"/>
        /// <seealso cref="Brivelin.CyCore.PlugIn.ToolsData"/>
        public void CategoryAddTools(CategoryToolsData categoryToolData)
        {
            bool oldEnabled = true;

            try
            {
                oldEnabled = this.InitializeToolbarUpdate();

                /* 
                        *  Store the category data in a global hash table which we reference when we process
                        *  the custom mouse down event.
                        */
                categoryHashtable.Add(categoryToolData.CategoryID, categoryToolData);

                // Create additional tool and append it to the Category Tool sub menu.
                StateButtonTool stateButtonTool = new StateButtonTool(categoryToolData.CategoryID.ToString());

                Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
                appearance.Image = categoryToolData.CategoryAndToolsImageList.Images[categoryToolData.CategoryImageIndex];
                stateButtonTool.SharedProps.AppearancesSmall.Appearance.Image = appearance.Image;
                stateButtonTool.SharedProps.Caption = categoryToolData.CategoryName;
                stateButtonTool.SharedProps.CustomizerCaption = categoryToolData.CategoryName;

                /* Add the tool to the menu and the category toolbar. */
                this.MainToolbarsManager.Tools.Add(stateButtonTool);
                // The tool is added to the manager first. CategoryTool and PlugInToolbar then add
                // it only by key, which has to exist in the manager already.
                this.CategoryTool.Tools.AddTool(stateButtonTool.Key);
                if (PlugInToolbar != null)
                    this.PlugInToolbar.Tools.AddTool(stateButtonTool.Key);

                // add dynamic category tools
                if (categoryToolData.CategoryTools == null)
                    return;

                // The first flag is passed by reference so that AddTool can clear it after the
                // first tool it adds.
                bool first = true;
                foreach (ToolsData td in categoryToolData.CategoryTools)
                    AddTool(ref first, categoryToolData.CategoryAndToolsImageList, td);
            }
            finally
            {
                this.FinalizeToolbarUpdate(oldEnabled);
            }
        }

        /// <summary>
        /// Update the tool data of a tool.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Due to the fact that <see cref="Brivelin.CyCore.PlugIn.ToolsData"/> objects are structures
        /// they are copied when passing to a method or when being transferred by a get-property.
        /// Therefore this method is called instead when the data of a tool have been updated and must
        /// be visible to <b>CyApp</b>. For example that is the case when new <see cref="Brivelin.CyCore.PlugIn.ToolsData"/>
        /// are retrieved while processing a <b>QueryToolsData</b> event.
        /// </para>
        /// </remarks>
        public void CategoryUpdateTool(ToolsData toolsData)
        {
            // A null argument is ignored.
            if (toolsData == null)
                return;

            ToolsDataList list = null;
            foreach (object o in this.categoryHashtable.Values)
            {
                CategoryToolsData ctd = o as CategoryToolsData;
                if (ctd != null && ctd.CategoryTools != null)
                {
                    foreach (ToolsData td in ctd.CategoryTools)
                    {
                        // A match on a top-level tool records the whole category list as the one
                        // to refresh, so all its entries are rechecked below.
                        if (td.ToolID.Equals(toolsData.ToolID))
                        {
                            td.UpdateToolsData(toolsData);
                            list = ctd.CategoryTools;
                            break;
                        }
                        else if (td.SubOrHowTools != null)
                        {
                            // Sub tools come in two shapes. Those with their own SubOrHowTools are
                            // searched one level deeper, and the rest are compared directly.
                            // Nesting below two levels is never searched.
                            foreach (ToolsData sub in td.SubOrHowTools)
                            {
                                if (sub.SubOrHowTools != null)
                                {
                                    foreach (ToolsData how in sub.SubOrHowTools)
                                    {
                                        if (how.ToolID.Equals(toolsData.ToolID))
                                        {
                                            how.UpdateToolsData(toolsData);
                                            // The list recorded is the one that holds the match,
                                            // not the top-level category list, so only that
                                            // group's How buttons are rechecked.
                                            list = sub.SubOrHowTools;
                                            break;
                                        }
                                    }
                                    // Without this break the outer loops would keep scanning after
                                    // a match and could record a later list instead.
                                    if (list != null)
                                        break;
                                }
                                else
                                {
                                    if (sub.ToolID.Equals(toolsData.ToolID))
                                    {
                                        sub.UpdateToolsData(toolsData);
                                        list = td.SubOrHowTools;
                                        break;
                                    }
                                }

                            }
                        }
                        if (list != null)
                            break;
                    }
                    if (list != null)
                        break;
                }
            }

            if (list != null)
            {
                // If the updated tool is hidden by default, the first entry of its list is checked
                // instead, so that a visible tool stays selected. For example, updating a hidden
                // tool in a three-entry list checks list[0] and unchecks the other two.
                ToolsData first = toolsData.IsHiddenByDefault ? list[0] : toolsData;
                foreach (ToolsData td in list)
                {
                    if (td != null)
                    {
                        if (!td.IsHiddenByDefault)
                        {
                            // Only entries that are not hidden by default have a button on the How
                            // toolbar. A key missing there yields null and is skipped.
                            StateButtonTool tool = this.HowToolbar.Tools[td.ToolID.ToString()] as StateButtonTool;
                            if (tool != null)
                            {
                                if (td.ToolID.Equals(first.ToolID))
                                    tool.Checked = true;
                                else
                                    tool.Checked = false;
                            }
                        }
                    }
                }
            }
        }

        #endregion Implementation of IMDIParent
    }
}
