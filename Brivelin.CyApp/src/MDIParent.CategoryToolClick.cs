/*
 * Routes a click on a tool of the category, What or How toolbars to the matching click handler and
 * updates which tools those toolbars show. Each tool's Key is parsed as a Guid and looked up in
 * categoryHashtable, whose entries hold a three-level tree: category tools, their SubOrHowTools,
 * and those tools' own SubOrHowTools. Right clicks only dispatch right-click handlers, or the
 * default one, and leave the toolbar contents as they are. Left clicks on a category swap the
 * visible What tools. Left clicks on a deeper tool refill the How toolbar between
 * InitializeToolbarUpdate and FinalizeToolbarUpdate, then call the handlers of the checked How
 * buttons and of the tool itself.
 */
namespace Brivelin.CyApp
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing.Drawing2D;
    using System.Timers;
    using System.Windows.Forms;
    using Brivelin.CyAEC;
    using Brivelin.CyCore;
    using Brivelin.CyCore.PlugIn;
    using Brivelin.CyDocMan;
    using Brivelin.CyUtil;
    using Brivelin.CyVisu;
    using Infragistics.Win;
    using Infragistics.Win.UltraWinStatusBar;
    using Infragistics.Win.UltraWinTabbedMdi;
    using Infragistics.Win.UltraWinToolbars;

    public partial class MDIParent : System.Windows.Forms.Form, IMDIParent
    {
        #region Category Toolbar
        /// <summary>
        /// Handles one click on a toolbar tool. The Key of eventTool must be a Guid string that
        /// equals either a categoryHashtable key or a ToolID in the tree. A right button takes the
        /// right-click path, and any other button value takes the left-click path.
        /// </summary>
        private void CategoryToolClick(Infragistics.Win.UltraWinToolbars.ToolBase eventTool, MouseButtons button)
        {
            if (eventTool == null)
            {
                return;
            }

            Infragistics.Win.UltraWinToolbars.ToolBase tBase = eventTool;
            UltraToolbar ownerToolbar = tBase.Owner as UltraToolbar;
            // The view is null when the active MDI child is not an IView. It is passed unchanged
            // to every handler call below.
            IView view = ActiveMdiChild as IView;

            Guid eventToolID;
            try
            {
                // A Key that is not in Guid format raises FormatException. Any other failure, such
                // as a null Key, falls to the general catch. Both show the message in a box and
                // drop the click, so no handler runs.
                eventToolID = new Guid(tBase.Key);
            }
            catch (FormatException f)
            {
                MessageBox.Show(f.Message);
                return;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return;
            }

            // These hold the match found at each level: the category, the top-level What tool, its
            // second-level How tool, and a third-level sub tool. The left-click branches below
            // test them from the deepest level upward.
            CategoryToolsData categoryTools = null;
            ToolsData whatTool = null;
            ToolsData howTool = null;
            ToolsData subTool = null;

            // The right-click path tries the category key first, then the What toolbar, then the
            // How toolbar. It always returns before the left-click code is reached.
            if (button == MouseButtons.Right)
            {
                // A category tool is its own key in categoryHashtable. Its right-click handler
                // gets Guid.Empty and no tool data. A category without a right-click handler still
                // ends the click.
                categoryTools = categoryHashtable[eventToolID] as CategoryToolsData;
                if (categoryTools != null)
                {
                    if (categoryTools.CategoryToolRightClickHandler != null)
                    {
                        CallToolClickHandler(categoryTools.CategoryToolRightClickHandler, view, Guid.Empty, categoryTools, null);
                    }
                    return;
                }

                // For a tool on the What toolbar, every category is searched for eventToolID among
                // its top-level tools.
                if (ownerToolbar != null && ownerToolbar.Key == "What")
                {
                    foreach (object o in categoryHashtable)
                    {
                        DictionaryEntry dictionaryEntry = (DictionaryEntry)o;
                        categoryTools = dictionaryEntry.Value as CategoryToolsData;
                        if (categoryTools != null && categoryTools.CategoryTools != null)
                        {
                            whatTool = categoryTools.CategoryTools[eventToolID];
                            if (whatTool != null)
                            {
                                // Buttons and state buttons use their own right-click handler if
                                // they have one. Otherwise they fall back to
                                // CallDefaultRightClickHandler.
                                if (whatTool.ToolType == ToolsData.TypeOfTool.Button || whatTool.ToolType == ToolsData.TypeOfTool.StateButton)
                                {
                                    if (whatTool.ToolRightClickHandler != null)
                                    {
                                        CallToolClickHandler(whatTool.ToolRightClickHandler, view, Guid.Empty, categoryTools, whatTool);
                                    }
                                    else
                                    {
                                        CallDefaultRightClickHandler(whatTool, categoryTools);
                                    }
                                    return;
                                }
                                else if (whatTool.ToolType == ToolsData.TypeOfTool.Menu)
                                {
                                    // For a menu, the right click is applied to the How entry that
                                    // is currently checked in its popup, not to the menu itself.
                                    // The popup's StateButtonTool items carry How tool Guids as
                                    // their Keys.
                                    PopupMenuTool whatMenu = eventTool as PopupMenuTool;
                                    if (whatMenu == null)
                                    {
                                        return;
                                    }

                                    foreach (Infragistics.Win.UltraWinToolbars.ToolBase toolBase in whatMenu.Tools)
                                    {
                                        if (toolBase is StateButtonTool stateButtonTool && stateButtonTool.Checked)
                                        {
                                            try
                                            {
                                                // This reassigns eventToolID, so any later lookup in
                                                // these loops uses the ID of the checked item.
                                                eventToolID = new Guid(stateButtonTool.Key);
                                            }
                                            catch (Exception e)
                                            {
                                                // A checked item whose Key is not a Guid is logged
                                                // and ends the click. The top-level parse shows a
                                                // message box instead.
                                                Logging.Log(this, "CategoryToolClick", e.Message, LoggingType.ERROR);
                                                return;
                                            }

                                            howTool = whatTool.SubOrHowTools != null ? whatTool.SubOrHowTools[eventToolID] : null;
                                            if (howTool != null)
                                            {
                                                if (howTool.ToolRightClickHandler != null)
                                                {
                                                    CallToolClickHandler(howTool.ToolRightClickHandler, view, Guid.Empty, categoryTools, howTool);
                                                }
                                                else
                                                {
                                                    CallDefaultRightClickHandler(howTool, categoryTools);
                                                }
                                                return;
                                            }
                                        }
                                    }

                                }

                            }
                        }
                    }
                    // If no category holds the tool, or the menu has no checked item that matches,
                    // the right click does nothing.
                    return;
                }

                // The How toolbar shows second- and third-level tools, so both levels under every
                // What tool in every category are walked.
                if (ownerToolbar != null && ownerToolbar.Key == "How")
                {
                    foreach (object o in categoryHashtable)
                    {
                        DictionaryEntry dictionaryEntry = (DictionaryEntry)o;
                        categoryTools = dictionaryEntry.Value as CategoryToolsData;
                        if (categoryTools != null && categoryTools.CategoryTools != null)
                        {
                            foreach (ToolsData toolData in categoryTools.CategoryTools)
                            {
                                if (toolData != null && toolData.SubOrHowTools != null)
                                {
                                    foreach (ToolsData toolData2 in toolData.SubOrHowTools)
                                    {
                                        if (toolData2 != null)
                                        {
                                            if (toolData2.ToolID == eventToolID)
                                            {
                                                if (toolData2.ToolRightClickHandler != null)
                                                {
                                                    // For a second-level match, the Guid argument is the
                                                    // ID of the owning What tool. For example, How tool
                                                    // H under What tool W passes W's ToolID.
                                                    CallToolClickHandler(toolData2.ToolRightClickHandler, view, toolData.ToolID, categoryTools, toolData2);
                                                }
                                                else
                                                {
                                                    CallDefaultRightClickHandler(toolData2, categoryTools);
                                                }
                                                return;
                                            }

                                            // For a third-level match, the Guid argument is the ID
                                            // of its second-level parent rather than the What
                                            // tool.
                                            if (toolData2.SubOrHowTools != null)
                                            {
                                                foreach (ToolsData toolData3 in toolData2.SubOrHowTools)
                                                {
                                                    if (toolData3 != null && toolData3.ToolID == eventToolID)
                                                    {
                                                        if (toolData3.ToolRightClickHandler != null)
                                                        {
                                                            CallToolClickHandler(toolData3.ToolRightClickHandler, view, toolData2.ToolID, categoryTools, toolData2);
                                                        }
                                                        else
                                                        {
                                                            CallDefaultRightClickHandler(toolData3, categoryTools);
                                                        }
                                                        return;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // A right click on a toolbar other than What or How, or a tool that is not found,
                // ends here without any action.
                return;
            }

            // Left click on a category: first hide the What tools shown for the previous category.
            // Then show and enable this category's tools, recording them in visibleCategoryTools
            // so that the next category click can hide them.
            categoryTools = categoryHashtable[eventToolID] as CategoryToolsData;
            if (categoryTools != null)
            {
                // Set to true first so that FinalizeToolbarUpdate in the finally block still gets
                // a defined value if InitializeToolbarUpdate throws.
                bool lockedToolbarUpdates = true;
                try
                {
                    lockedToolbarUpdates = this.InitializeToolbarUpdate();

                    foreach (object visibleCategoryTool in visibleCategoryTools)
                    {
                        Infragistics.Win.UltraWinToolbars.ToolBase whatBase = visibleCategoryTool as Infragistics.Win.UltraWinToolbars.ToolBase;
                        if (whatBase != null)
                        {
                            whatBase.InstanceProps.Visible = DefaultableBoolean.False;
                        }
                    }

                    // Clearing before re-adding keeps the list limited to the tools shown right
                    // now.
                    visibleCategoryTools.Clear();

                    foreach (ToolsData t in categoryTools.CategoryTools)
                    {
                        // What toolbar tools are keyed by ToolID.ToString(), the same Guid text
                        // that is parsed from Keys on entry. A ToolID with no matching tool on the
                        // toolbar is skipped.
                        Infragistics.Win.UltraWinToolbars.ToolBase whatBase = WhatToolbar.Tools[t.ToolID.ToString()];
                        if (whatBase != null)
                        {
                            whatBase.InstanceProps.Visible = DefaultableBoolean.True;
                            whatBase.SharedProps.Enabled = true;
                            visibleCategoryTools.Add(whatBase);
                        }
                    }
                }
                catch (Exception e)
                {
                    Logging.Log(this, e);
                }
                finally
                {
                    FinalizeToolbarUpdate(lockedToolbarUpdates);
                }

                // The category handler runs only after the toolbar update has been finalized.
                if (categoryTools.CategoryToolClickHandler != null)
                {
                    CallToolClickHandler(categoryTools.CategoryToolClickHandler, view, Guid.Empty, categoryTools, null);
                }

                // Selection mode is switched off after every category left click, whether or not a
                // handler exists.
                SetSelectionMode(false);
                return;
            }

            // Otherwise, find the clicked ID anywhere in the tree. Example: category C holds What
            // tool W, W holds How tool H, and H holds sub tool S. Clicking S misses at the top and
            // second levels, then hits at the third level. This sets whatTool=W, howTool=H and
            // subTool=S, and exits both loops.
            foreach (object o in categoryHashtable)
            {
                DictionaryEntry dictionaryEntry = (DictionaryEntry)o;
                categoryTools = dictionaryEntry.Value as CategoryToolsData;
                if (categoryTools == null || categoryTools.CategoryTools == null)
                {
                    continue;
                }

                // A top-level hit sets only whatTool and stops the search at once.
                whatTool = categoryTools.CategoryTools[eventToolID];
                if (whatTool != null)
                {
                    break;
                }

                foreach (ToolsData toolData in categoryTools.CategoryTools)
                {
                    if (toolData.SubOrHowTools == null)
                    {
                        continue;
                    }

                    // A second-level hit records the parent What tool together with the How tool.
                    howTool = toolData.SubOrHowTools[eventToolID];
                    if (howTool != null)
                    {
                        whatTool = toolData;
                        break;
                    }

                    foreach (ToolsData toolData2 in toolData.SubOrHowTools)
                    {
                        if (toolData2.SubOrHowTools == null)
                        {
                            continue;
                        }

                        // A third-level hit sets all three levels.
                        subTool = toolData2.SubOrHowTools[eventToolID];
                        if (subTool != null)
                        {
                            whatTool = toolData;
                            howTool = toolData2;
                            break;
                        }
                    }

                    // Only a third-level hit ends this category's loop here. A second-level hit
                    // has already broken out above.
                    if (whatTool != null && howTool != null && subTool != null)
                    {
                        break;
                    }
                }

                // Both second- and third-level hits set howTool, so this one check leaves the
                // category loop for either.
                if (howTool != null)
                {
                    break;
                }
            }

            // A sub-tool click only calls its own handler and leaves the toolbars as they are. The
            // Guid argument is the Key of the item checked in the parent What tool's popup menu.
            // It stays Guid.Empty if nothing is checked or the What tool is not a PopupMenuTool.
            if (subTool != null)
            {
                if (subTool.ToolClickHandler != null)
                {
                    Guid howToolId = Guid.Empty;
                    if (whatTool != null)
                    {
                        PopupMenuTool whatMenu = WhatToolbar.Tools[whatTool.ToolID.ToString()] as PopupMenuTool;
                        if (whatMenu != null)
                        {
                            foreach (Infragistics.Win.UltraWinToolbars.ToolBase whatBase in whatMenu.Tools)
                            {
                                if (whatBase is StateButtonTool stateButtonTool && stateButtonTool.Checked)
                                {
                                    howToolId = new Guid(stateButtonTool.Key);
                                    break;
                                }
                            }
                        }
                    }
                    else if (howTool != null)
                    {
                        howToolId = howTool.ToolID;
                    }

                    CallToolClickHandler(subTool.ToolClickHandler, view, howToolId, categoryTools, howTool);
                }
                return;
            }

            // For a second-level click, a tool with children refills the How toolbar with its
            // children that are not hidden by default. It then calls the handlers of its checked
            // children, and finally its own handler.
            if (howTool != null)
            {
                if (howTool.SubOrHowTools != null)
                {
                    bool lockedToolbarUpdates = true;
                    try
                    {
                        lockedToolbarUpdates = this.InitializeToolbarUpdate();

                        // The How toolbar is cleared before new tools are shown. Shown tools are
                        // collected in toolsVisibleInHowTB.
                        this.ClearHowToolbar();

                        foreach (ToolsData t in howTool.SubOrHowTools)
                        {
                            if (t != null && !t.IsHiddenByDefault)
                            {
                                Infragistics.Win.UltraWinToolbars.ToolBase howBase = HowToolbar.Tools[t.ToolID.ToString()];
                                if (howBase != null)
                                {
                                    howBase.InstanceProps.Visible = DefaultableBoolean.True;
                                    howBase.SharedProps.Enabled = true;
                                    this.toolsVisibleInHowTB.Add(howBase);
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Logging.Log(this, e);
                    }
                    finally
                    {
                        this.FinalizeToolbarUpdate(lockedToolbarUpdates);
                    }

                    // This second pass runs after FinalizeToolbarUpdate. Each checked child state
                    // button with a handler receives the Guid of the item checked in the What
                    // tool's popup menu.
                    foreach (ToolsData t in howTool.SubOrHowTools)
                    {
                        if (t != null && !t.IsHiddenByDefault)
                        {
                            StateButtonTool stateButton = HowToolbar.Tools[t.ToolID.ToString()] as StateButtonTool;
                            if (stateButton != null && stateButton.Checked && t.ToolClickHandler != null)
                            {
                                Guid whatToolId = Guid.Empty;
                                if (whatTool != null)
                                {
                                    PopupMenuTool whatMenu = WhatToolbar.Tools[whatTool.ToolID.ToString()] as PopupMenuTool;
                                    if (whatMenu != null)
                                    {
                                        foreach (Infragistics.Win.UltraWinToolbars.ToolBase whatBase in whatMenu.Tools)
                                        {
                                            if (whatBase is StateButtonTool stateButtonTool && stateButtonTool.Checked)
                                            {
                                                whatToolId = new Guid(stateButtonTool.Key);
                                                break;
                                            }
                                        }
                                    }
                                }
                                else if (howTool != null)
                                {
                                    whatToolId = howTool.ToolID;
                                }

                                CallToolClickHandler(t.ToolClickHandler, view, whatToolId, categoryTools, howTool);
                            }
                        }
                    }
                }

                // This runs whether or not the How tool has children, and passes the parent What
                // tool's ID.
                if (howTool.ToolClickHandler != null)
                {
                    Guid howToolId = whatTool != null ? whatTool.ToolID : Guid.Empty;
                    CallToolClickHandler(howTool.ToolClickHandler, view, howToolId, categoryTools, howTool);
                }
                return;
            }

            // Top-level What tool click.
            if (whatTool != null)
            {
                // A menu clicked directly, whose Key equals its own ToolID, is treated as a choice
                // of its checked popup item. That item's children then fill the How toolbar.
                if (howTool == null && whatTool.ToolType == ToolsData.TypeOfTool.Menu && whatTool.ToolID.ToString() == tBase.Key && whatTool.SubOrHowTools != null)
                {
                    // new Guid() is Guid.Empty. If no item is checked, or no checked Key parses,
                    // the lookup below uses Guid.Empty.
                    Guid whatToolId = new Guid();
                    PopupMenuTool whatMenu = tBase as PopupMenuTool;
                    if (whatMenu != null)
                    {
                        foreach (Infragistics.Win.UltraWinToolbars.ToolBase toolBase in whatMenu.Tools)
                        {
                            if (toolBase is StateButtonTool stateButtonTool && stateButtonTool.Checked)
                            {
                                try
                                {
                                    // A Key that fails to parse is logged, and the scan moves on
                                    // to the next checked item.
                                    whatToolId = new Guid(stateButtonTool.Key);
                                    break;
                                }
                                catch (Exception e)
                                {
                                    Logging.Log(this, e);
                                }
                            }
                        }
                    }

                    // The checked item's entry is looked up among the menu's children. A null
                    // result, or an entry without children, skips the toolbar refresh.
                    howTool = whatTool.SubOrHowTools[whatToolId];
                    if (howTool != null && howTool.SubOrHowTools != null)
                    {
                        bool lockedToolbarUpdates = true;
                        try
                        {
                            lockedToolbarUpdates = this.InitializeToolbarUpdate();

                            this.ClearHowToolbar();

                            foreach (ToolsData t in howTool.SubOrHowTools)
                            {
                                if (t != null && !t.IsHiddenByDefault)
                                {
                                    Infragistics.Win.UltraWinToolbars.ToolBase howBase = HowToolbar.Tools[t.ToolID.ToString()];
                                    if (howBase != null)
                                    {
                                        howBase.InstanceProps.Visible = DefaultableBoolean.True;
                                        howBase.SharedProps.Enabled = true;
                                        this.toolsVisibleInHowTB.Add(howBase);
                                    }
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            Logging.Log(this, e);
                        }
                        finally
                        {
                            this.FinalizeToolbarUpdate(lockedToolbarUpdates);
                        }

                        // Each child has its own try/catch, so a bad Key or a failing handler is
                        // logged and the remaining children are still dispatched.
                        foreach (ToolsData t in howTool.SubOrHowTools)
                        {
                            Guid howToolId;

                            if (t != null && !t.IsHiddenByDefault)
                            {
                                try
                                {
                                    StateButtonTool stateButton = HowToolbar.Tools[t.ToolID.ToString()] as StateButtonTool;
                                    if (stateButton != null && stateButton.Checked && t.ToolClickHandler != null)
                                    {
                                        howToolId = Guid.Empty;
                                        if (whatTool != null)
                                        {
                                            PopupMenuTool whatToolMenu = WhatToolbar.Tools[whatTool.ToolID.ToString()] as PopupMenuTool;
                                            if (whatToolMenu != null)
                                            {
                                                foreach (Infragistics.Win.UltraWinToolbars.ToolBase whatBase in whatToolMenu.Tools)
                                                {
                                                    if (whatBase is StateButtonTool stateButtonTool && stateButtonTool.Checked)
                                                    {
                                                        howToolId = new Guid(stateButtonTool.Key);
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        else if (howTool != null)
                                        {
                                            howToolId = howTool.ToolID;
                                        }

                                        CallToolClickHandler(t.ToolClickHandler, view, howToolId, categoryTools, howTool);
                                    }
                                }
                                catch (Exception e)
                                {
                                    Logging.Log(this, "CategoryToolClick", e.Message, LoggingType.ERROR);
                                }
                            }
                        }
                    }

                    // Once the checked item is resolved, its handler runs with the What menu's ID
                    // and the method returns, skipping the generic What handling below. Otherwise
                    // control falls through to it.
                    if (howTool != null)
                    {
                        if (howTool.ToolClickHandler != null)
                        {
                            Guid howToolId = whatTool != null ? whatTool.ToolID : Guid.Empty;
                            CallToolClickHandler(howTool.ToolClickHandler, view, howToolId, categoryTools, howTool);
                        }
                        return;
                    }
                }

                // For What tools that are not menus, or menus whose checked item was not found,
                // the How toolbar shows the What tool's own children.
                if (whatTool.SubOrHowTools != null)
                {
                    bool lockedToolbarUpdates = true;
                    try
                    {
                        lockedToolbarUpdates = this.InitializeToolbarUpdate();

                        this.ClearHowToolbar();

                        foreach (ToolsData t in whatTool.SubOrHowTools)
                        {
                            if (t != null && !t.IsHiddenByDefault)
                            {
                                Infragistics.Win.UltraWinToolbars.ToolBase howBase = HowToolbar.Tools[t.ToolID.ToString()];
                                if (howBase != null)
                                {
                                    howBase.InstanceProps.Visible = DefaultableBoolean.True;
                                    howBase.SharedProps.Enabled = true;
                                    this.toolsVisibleInHowTB.Add(howBase);
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Logging.Log(this, e);
                    }
                    finally
                    {
                        this.FinalizeToolbarUpdate(lockedToolbarUpdates);
                    }

                    foreach (ToolsData t in whatTool.SubOrHowTools)
                    {
                        if (t != null && !t.IsHiddenByDefault)
                        {
                            try
                            {
                                StateButtonTool stateButton = HowToolbar.Tools[t.ToolID.ToString()] as StateButtonTool;
                                if (stateButton != null && stateButton.Checked && t.ToolClickHandler != null)
                                {
                                    Guid howToolId = Guid.Empty;
                                    if (whatTool != null)
                                    {
                                        // Going through a string and back yields the same Guid as
                                        // whatTool.ToolID.
                                        howToolId = new Guid(whatTool.ToolID.ToString());
                                    }

                                    // Here the child itself is passed as tool data, while the
                                    // How-level branches pass howTool.
                                    CallToolClickHandler(t.ToolClickHandler, view, howToolId, categoryTools, t);
                                }
                            }
                            catch (Exception e)
                            {
                                Logging.Log(this, e);
                            }
                        }
                    }
                }

                // The What tool's own handler runs last, with Guid.Empty, after any handlers of
                // checked How buttons.
                if (whatTool.ToolClickHandler != null)
                {
                    CallToolClickHandler(whatTool.ToolClickHandler, view, Guid.Empty, categoryTools, whatTool);
                }
            }
        }
        #endregion
    }
}
