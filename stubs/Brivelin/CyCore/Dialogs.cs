// Plain stand-in for the Brivelin.CyCore CAD framework (not rebuilt): keeps the state the program
// reads back and draws nothing. This file: the dialogs the program opens (picture and rendering
// output, viewpoints, about box, printer setup, licensing) and the update dialogs. Settings-like
// ones are Brivelin.CyGUI.Base.CyDialogObject dialogs; what they are asked to make is recorded, not
// made. Written for this project from the callers in Brivelin.CyApp.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyGUI.Base;
using Brivelin.CyUtil;

namespace Brivelin.CyCore
{
    /// <summary>
    /// Saves a picture of a 2D view: after OK the request (file, width, height) is recorded in the
    /// view map's LastCall as "SaveBitmap".
    /// </summary>
    public class SaveBitmapHandler : CyDialogObject
    {
        private readonly IView view;

        public SaveBitmapHandler(IView view)
        {
            this.view = view;
            Control window = view as Control;
            Width = window == null ? 800 : window.ClientSize.Width;
            Height = window == null ? 600 : window.ClientSize.Height;
            FileName = (view == null || view.Document == null ? "View" : view.Document.DocumentName) + ".png";
        }

        public string FileName { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public override DialogResult ShowDialog(IWin32Window owner, DialogCreateFlags flags, int page)
        {
            DialogResult result = base.ShowDialog(owner, flags, page);
            ViewMap viewMap = view == null ? null : view.ViewMap as ViewMap;
            if (result == DialogResult.OK && viewMap != null)
                viewMap.Record("SaveBitmap", FileName, Width, Height);
            return result;
        }
    }

    /// <summary>
    /// Renders a document's 3D view to a file: after OK the request is recorded in the document's
    /// LastCall as "Render".
    /// </summary>
    public class RenderHandler : CyDialogObject
    {
        private readonly Document document;

        public RenderHandler(Document document)
        {
            this.document = document;
            FileName = (document == null ? "Rendering" : document.DocumentName) + ".png";
            Width = Application.VisuSettings.Raytrace.Width;
            Height = Application.VisuSettings.Raytrace.Height;
        }

        public string FileName { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public override DialogResult ShowDialog(IWin32Window owner, DialogCreateFlags flags, int page)
        {
            DialogResult result = base.ShowDialog(owner, flags, page);
            if (result == DialogResult.OK && document != null)
                document.Record("Render", FileName, Width, Height);
            return result;
        }
    }

    /// <summary>
    /// Lists a document's viewpoints; those deleted in the list leave the document after OK.
    /// </summary>
    public class ViewPointsHandler
    {
        private readonly Document document;

        public ViewPointsHandler(Document document)
        {
            this.document = document;
        }

        public DialogResult ShowDialog()
        {
            List<BViewPoint> viewPoints = document.InternalFoil.BaseObjectList.OfType<BViewPoint>().ToList();
            using (CyDialog dialog = new CyDialog())
            {
                dialog.Text = "Viewpoints";
                dialog.StartPosition = FormStartPosition.CenterParent;
                ListBox list = new ListBox();
                list.Dock = DockStyle.Fill;
                list.Items.AddRange(viewPoints.ToArray());
                Button delete = new Button();
                delete.Text = "Delete";
                delete.Dock = DockStyle.Top;
                delete.Click += delegate
                {
                    if (list.SelectedIndex >= 0)
                        list.Items.RemoveAt(list.SelectedIndex);
                };
                dialog.Controls.Add(list);
                dialog.Controls.Add(delete);
                list.BringToFront();
                DialogResult result = dialog.ShowDialog(Application.MDIWindow);
                if (result == DialogResult.OK)
                {
                    foreach (BViewPoint viewPoint in viewPoints)
                    {
                        if (!list.Items.Contains(viewPoint))
                            document.InternalFoil.BaseObjectList.Remove(viewPoint);
                    }
                }
                return result;
            }
        }
    }

    /// <summary>
    /// The about box: the program's caption and version.
    /// </summary>
    public class AboutBoxData : CyDialogObject
    {
        public string ProductName
        {
            get { return VersionResources.Caption; }
        }

        public string Version
        {
            get
            {
                Assembly entry = Assembly.GetEntryAssembly() ?? typeof(AboutBoxData).Assembly;
                return entry.GetName().Version.ToString();
            }
        }

        public DialogResult ShowDialog(IWin32Window owner)
        {
            return ShowDialog(owner, DialogCreateFlags.AddDefaultButton);
        }
    }
}

namespace Brivelin.CyCore.Printing
{
    /// <summary>
    /// The printer settings of the program, edited by ShowPrintDialog.
    /// </summary>
    public class PrintDocument : CyDialogObject
    {
        public PrintDocument()
        {
            Copies = 1;
        }

        /// <summary>
        /// The printer's name; empty for the default printer.
        /// </summary>
        public string PrinterName { get; set; }

        public int Copies { get; set; }

        public bool Landscape { get; set; }

        public DialogResult ShowPrintDialog()
        {
            return ShowDialog(Application.MDIWindow, DialogCreateFlags.AddDefaultButton | DialogCreateFlags.AddCancelButton);
        }
    }
}

namespace Brivelin.CyCore.Licensing
{
    /// <summary>
    /// The licensing dialog. There is no licence server: it only says that no licence could be
    /// obtained, and closes with DialogResult.Cancel.
    /// </summary>
    public class LicensingDialog : Form
    {
        public LicensingDialog()
        {
            Text = "Licensing";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 120);
            Label message = new Label();
            message.Dock = DockStyle.Fill;
            message.TextAlign = ContentAlignment.MiddleCenter;
            message.Text = "No licence could be obtained: there is no licence server.";
            Button close = new Button();
            close.Text = "Close";
            close.DialogResult = DialogResult.Cancel;
            close.Dock = DockStyle.Bottom;
            Controls.Add(message);
            Controls.Add(close);
            AcceptButton = close;
            CancelButton = close;
        }
    }

    /// <summary>
    /// Tells the user which loaded plug-ins' licences have expired.
    /// </summary>
    public static class LicenseExpiredDialog
    {
        /// <summary>
        /// The loaded plug-ins whose licence has expired.
        /// </summary>
        public static IList<PlugInBase> ExpiredPlugIns
        {
            get { return Application.PlugIns.Where(p => p.IsExpired).ToList(); }
        }

        /// <summary>
        /// Shows the expired plug-ins, if any.
        /// </summary>
        public static void ReportPlugInsExpired()
        {
            IList<PlugInBase> expired = ExpiredPlugIns;
            if (expired.Count == 0)
                return;
            MessageBox.Show(Application.MDIWindow, "The licences of these plug-ins have expired:\n" + string.Join("\n", expired.Select(p => p.Name)),
                VersionResources.Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}

namespace Brivelin.CyCore.Update
{
    /// <summary>
    /// Shows what the update manager found: nothing, as there is no update server.
    /// </summary>
    public static class Updater
    {
        public static void ShowUpdatesOnStartup()
        {
        }

        public static void ShowNews(bool onStartup)
        {
        }
    }
}
