/*
 * A command-line host for the libraries. Main picks a command by its first argument and the
 * argument count: write the sectional steel tables XML, build, save and reload a room project, or
 * store a measurement unit; any other input prints usage and returns 2. Room projects go through a
 * Manager bound to a preview control on a form that is never shown.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Brivelin.Preview;
using CyroLor;
using CyroLor.SceneObjects;
using SectionalXml;

namespace Example
{
    /// <summary>
    /// The libraries' example: does the part of the program that hosts them.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            // XmlDocument.Save replaces any file already at the given path; exit code 0.
            if (args.Length == 2 && args[0] == "sectional")
            {
                // Builds the sectional steel tables document and writes it to the given file.
                new SectionalTableBuilder().Build().Save(args[1]);
                Console.WriteLine("Wrote " + args[1]);
                return 0;
            }
            if (args.Length == 6 && args[0] == "room")
            {
                // Enum.Parse is case-sensitive here and throws on an unknown template. The doubles
                // are parsed in the culture current before Room switches it to the settings'
                // language.
                return Room((RoomType)Enum.Parse(typeof(RoomType), args[1]), double.Parse(args[2]), double.Parse(args[3]), args[4], args[5]);
            }
            if (args.Length == 2 && args[0] == "unit")
            {
                // The options a user changed are kept in the settings file.
                Configuration config = new Configuration();
                config.MeasureUnit = args[1];
                config.WriteOptions();
                Console.WriteLine("1 m = " + config.ConvertUnit(1.0) + " " + config.MeasureUnit);
                return 0;
            }
            Console.Error.WriteLine("usage: Example.exe sectional <file.xml>");
            Console.Error.WriteLine("       Example.exe room <Rectangle|LShapedLeft|LShapedRight|UShaped|Porched> <length> <width> <customer> <project file>");
            Console.Error.WriteLine("       Example.exe unit <mm|cm|m|inch>");
            return 2;
        }

        /// <summary>
        /// Builds a room of the given template and size (in the settings' unit) for a customer, saves
        /// the project, loads it into a new manager and prints what it holds.
        /// </summary>
        private static int Room(RoomType template, double length, double width, string customer, string file)
        {
            Configuration config = new Configuration();
            // The program's language is the one chosen in the settings.
            Application.CurrentCulture = new System.Globalization.CultureInfo(config.Language);
            // An empty catalog path falls back to the Catalog folder under the install directory.
            if (string.IsNullOrEmpty(config.CatalogPath))
                config.CatalogPath = Path.Combine(config.InstallDir, "Catalog");
            Console.WriteLine("Unit " + config.MeasureUnit + ", base area " + config.DefaultBaseX + " x " + config.DefaultBaseY + " m");

            Manager manager = NewManager(config);
            // The notches of the L, U and porched rooms keep their defaults for this template.
            for (int i = 1; i < 5; i++)
                manager.Dimensions[i] = (double)manager.WallDimensions[(int)template][i] * manager.Factor;
            // Length and width are taken as given and are not scaled. Slot 1 is written by the
            // loop first and then replaced by the width. Slots 7 and 8 are scaled by Factor: with
            // a Factor of 1000 they become 240 and 2500.
            manager.Dimensions[0] = length;
            manager.Dimensions[1] = width;
            manager.Dimensions[7] = 0.24 * manager.Factor;
            manager.Dimensions[8] = 2.5 * manager.Factor;
            manager.InsertRoom(template);
            manager.Project.Customer = new Customers();
            manager.Project.Customer.Name = customer;
            manager.Project.FileName = file;
            // The file name as read back after saving goes to the recent files and is the one
            // loaded below.
            manager.SaveProject();
            config.SetLastFiles(manager.Project.FileName);

            // A second manager with its own form and preview loads the saved file, so the printout
            // shows what was stored rather than the room held in memory.
            Manager loaded = NewManager(config);
            loaded.LoadProject(manager.Project.FileName);
            Print(loaded);
            Console.WriteLine("Recent projects: " + string.Join(", ", config.LastFiles.ToArray()));
            Console.WriteLine("Videos: " + config.ReadVideos().GetNodeCount(true));
            return 0;
        }

        /// <summary>
        /// Each call makes a new hidden form holding a preview control. Status and loading messages
        /// go to the console, and undo and redo changes are ignored.
        /// </summary>
        private static Manager NewManager(Configuration config)
        {
            Form form = new Form();
            BrivelinPreview preview = new BrivelinPreview();
            preview.Dock = DockStyle.Fill;
            form.Controls.Add(preview);
            string[] paths = { config.CatalogPath, "Objects", "Textures", "Materials", "AEC" };
            Manager manager = new Manager(config, preview, paths);
            manager.UnRedoChanged += delegate { };
            manager.StatusTextChanged += delegate(object sender, StatusTextChangedEventArgs e) { Console.WriteLine("Status: " + e.Text); };
            manager.LoadingFinished += delegate(object sender, LoadingFinishedEventArgs e) { Console.WriteLine("Loading: " + e.Result + " " + e.Text); };
            return manager;
        }

        private static void Print(Manager manager)
        {
            Console.WriteLine("Customer: " + manager.Project.Customer.Name);
            foreach (SceneWall wall in manager.Project.Walls)
            {
                // Lengths are printed in the settings' unit through ConvertUnit; the height is the
                // z extent of the wall's size.
                Console.WriteLine("Wall " + wall.Name + ": length " + manager.Config.ConvertUnit(wall.Length) + ", thickness "
                    + manager.Config.ConvertUnit(wall.Depth) + ", height " + manager.Config.ConvertUnit(wall.Size.z) + ", windows " + wall.Windows.Count);
                foreach (SceneWindow window in wall.Windows)
                    Console.WriteLine("  Window " + window.Url);
            }
            foreach (SceneFitment fitment in manager.Project.Fitments)
                Console.WriteLine("Fitment " + fitment.ArtNr + " " + fitment.ArtName + " " + fitment.Price);
            // Convert.ToString turns null and DBNull cells into empty strings, so each row prints
            // as cells joined by vertical bars.
            DataTable parts = manager.GetExportTable();
            foreach (DataRow row in parts.Rows)
                Console.WriteLine("Part " + string.Join(" | ", Array.ConvertAll(row.ItemArray, Convert.ToString)));
        }
    }
}
