/*
 * Keeps the toolbar's recent-files list in step with document loads and saves, moving each named
 * document to the top of the "MRUFiles" list tool, keyed by full path and shown by file name. A
 * static timer handler also forces garbage collection.
 */
using System;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyDocMan;
using Brivelin.CyUtil;
using Infragistics.Win.UltraWinToolbars;

namespace Brivelin.CyApp
{
    public partial class MDIParent : Form, IMDIParent
    {
        // Adds the provided document to the MRU file list
        private void AddToMRUList(Document document)
        {
            // Unsaved documents have no file name to use as the item key, so they are skipped.
            if (document == null || string.IsNullOrEmpty(document.DocumentFileName))
                return;
            ListTool mruListTool = MainToolbarsManager.Tools["MRUFiles"] as ListTool;
            if (mruListTool == null || mruListTool.ListToolItems == null)
                return;

            try
            {
                string itemName = document.DocumentFileName;
                string itemText = System.IO.Path.GetFileName(itemName);
                // Removing an existing entry first keeps each path listed once, so reopening a
                // file moves it to the top.
                if (mruListTool.ListToolItems.Exists(itemName))
                {
                    mruListTool.ListToolItems.Remove(mruListTool.ListToolItems[itemName]);
                }
                // For example, saving C:\a\b.txt inserts key C:\a\b.txt with text b.txt at index
                // 0.
                mruListTool.ListToolItems.Insert(0, itemName, itemText);
            }
            catch (Exception e) { Logging.Log(this, e); }
        }

        private void OnDocumentLoaded(DocumentEventArgs e)
        {
            if (e == null) return;
            AddToMRUList(e.Document);
            ActivateToolboxItem(docViewer);
            ActiveMdiChild.Focus();
        }

        private void OnDocumentWritten(DocumentEventArgs e)
        {
            if (e == null) return;
            AddToMRUList(e.Document);
        }

        private static void Collect(object sender, System.Timers.ElapsedEventArgs elapsedEventArgs)
        {
            try
            {
                GC.Collect();
            }
            catch (Exception) { }
        }
    }
}
