using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using Brivelin.Preview;
using CyroLor;

namespace Tests
{
    /// <summary>
    /// Does what a host of CyroLor does: its settings, its viewer and its Manager, on the data that
    /// the example program ships (built with the tests).
    /// </summary>
    internal static class CyroLorHost
    {
        /// <summary>
        /// The example program's folder; CyroLor looks for its models, templates and catalogue in
        /// the folder above.
        /// </summary>
        internal static readonly string AppDir = Path.Combine(RepositoryDir, "examples", "bin",
            new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory).Parent.Name, "net48");

        private static string RepositoryDir
        {
            get { return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..")); }
        }

        internal static string InstallDir
        {
            get { return Path.GetDirectoryName(AppDir); }
        }

        /// <summary>
        /// Settings as the shipped file gives them: a 6 m x 4 m base area, millimetres, the data of
        /// the example's install folder and the en-GB templates.
        /// </summary>
        internal static Configuration NewConfiguration()
        {
            Application.CurrentCulture = new CultureInfo("en-GB");
            Configuration config = new Configuration();
            config.InstallDir = InstallDir;
            config.CatalogPath = Path.Combine(InstallDir, "Catalog");
            config.MeasureUnit = "mm";
            config.DefaultBaseX = 6;
            config.DefaultBaseY = 4;
            return config;
        }

        internal static Manager NewManager(Configuration config)
        {
            return NewManager(config, new BrivelinPreview());
        }

        private static Manager NewManager(Configuration config, BrivelinPreview preview)
        {
            string[] paths = { config.CatalogPath, "Objects", "Textures", "Materials", "AEC" };
            Manager manager = new Manager(config, preview, paths);
            manager.UnRedoChanged += delegate { };
            return manager;
        }

        internal static Manager NewManager()
        {
            return NewManager(NewConfiguration());
        }

        /// <summary>
        /// A Manager whose viewer fills a form's 1000 x 800 client area, as a host's window holds
        /// it; at zoom 1 the viewer shows 10 m x 8 m of the ground around the origin.
        /// </summary>
        internal static Manager NewManagerOnForm()
        {
            Form form = new Form();
            form.ClientSize = new Size(1000, 800);
            BrivelinPreview preview = new BrivelinPreview();
            preview.Dock = DockStyle.Fill;
            form.Controls.Add(preview);
            return NewManager(NewConfiguration(), preview);
        }

        /// <summary>
        /// The viewer's client point that shows the ground point (x, y) (the inverse of
        /// BrivelinPreview.MouseToWorld).
        /// </summary>
        internal static Point ClientPoint(BrivelinPreview preview, double x, double y)
        {
            double scale = BrivelinPreview.UnitsPerPixel / preview.Zoom;
            return new Point(
                (int)Math.Round(preview.ClientSize.Width / 2.0 + (x - preview.Camera.TargetX) / scale),
                (int)Math.Round(preview.ClientSize.Height / 2.0 - (y - preview.Camera.TargetY) / scale));
        }

        internal static string Catalog(string relativePath)
        {
            return Path.Combine(InstallDir, "Catalog", relativePath);
        }

        /// <summary>
        /// Copies the example program and its data into a new folder, where a run may change them.
        /// Returns the copy's program folder.
        /// </summary>
        internal static string CopyExample()
        {
            string root = Path.Combine(Path.GetTempPath(), "cyrolor-" + Guid.NewGuid().ToString("N"));
            Copy(InstallDir, root);
            // The settings as shipped, whatever earlier runs of the example wrote into its own copy.
            File.Copy(Path.Combine(RepositoryDir, "CyroLor", "Data", "App", "CyroLor.xml"), Path.Combine(root, "net48", "Example.xml"), true);
            return Path.Combine(root, "net48");
        }

        private static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (string dir in Directory.GetDirectories(from))
                Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
        }

        /// <summary>
        /// Runs the example program of the given folder and returns what it printed.
        /// </summary>
        internal static string RunExample(string appDir, params string[] args)
        {
            string exe = Path.Combine(appDir, "Example.exe");
            string arguments = "\"" + string.Join("\" \"", args) + "\"";
            bool mono = Type.GetType("Mono.Runtime") != null;
            ProcessStartInfo start = new ProcessStartInfo(mono ? "mono" : exe, mono ? "\"" + exe + "\" " + arguments : arguments);
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            using (Process process = Process.Start(start))
            {
                Task<string> output = process.StandardOutput.ReadToEndAsync();
                if (!process.WaitForExit((int)MainWindowHost.Timeout.TotalMilliseconds))
                {
                    process.Kill();
                    throw new TimeoutException("Example.exe " + arguments + " did not finish.");
                }
                if (process.ExitCode != 0)
                    throw new InvalidOperationException("Example.exe " + arguments + " exited with " + process.ExitCode + ":\n" + output.Result);
                return output.Result;
            }
        }
    }
}
