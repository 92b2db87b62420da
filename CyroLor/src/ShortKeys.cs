/*
 * Dialog showing keyboard shortcuts in a two-column list view whose rows, texts and layout all
 * come from the form's resources.
 */
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CyroLor
{
    public class ShortKeys : CyDialog
    {
        public ShortKeys()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShortKeys));
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeaderKey = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderDescription = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderKey,
            this.columnHeaderDescription});
            this.listView1.FullRowSelect = true;
            this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listView1.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listView1.Items"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listView1.Items1"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listView1.Items2"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listView1.Items3"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listView1.Items4"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listView1.Items5"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listView1.Items6"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listView1.Items7"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listView1.Items8"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listView1.Items9"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listView1.Items10"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listView1.Items11"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listView1.Items12"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listView1.Items13"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listView1.Items14"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listView1.Items15"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listView1.Items16"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listView1.Items17"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listView1.Items18")))});
            resources.ApplyResources(this.listView1, "listView1");
            this.listView1.Name = "listView1";
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // columnHeaderKey
            // 
            resources.ApplyResources(this.columnHeaderKey, "columnHeaderKey");
            // 
            // columnHeaderDescription
            // 
            resources.ApplyResources(this.columnHeaderDescription, "columnHeaderDescription");
            // 
            // ShortKeys
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.listView1);
            this.Name = "ShortKeys";
            this.ResumeLayout(false);
        }

        private ListView listView1;
        private ColumnHeader columnHeaderKey;
        private ColumnHeader columnHeaderDescription;
    }
}
