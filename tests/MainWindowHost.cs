using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Brivelin.CyApp;
using Brivelin.CyCore;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Win32;
using Infragistics.Win.UltraWinToolbars;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

namespace Tests
{
    /// <summary>
    /// Runs the program as a user starts it: MDIParent.Main on a thread of its own (STA), once for
    /// the collection, on a copy of the shipped configuration in a temporary folder. The tests drive
    /// the main window on its thread, as the user would: through the items the toolbars and menus
    /// show, and close the dialogs a job opens.
    /// </summary>
    public sealed class MainWindowHost : IDisposable
    {
        internal static readonly TimeSpan Timeout = TimeSpan.FromSeconds(30);

        private readonly Thread thread;

        /// <summary>
        /// Starts the program on a configuration that holds recent files, a hidden Window toolbar and
        /// a training videos address, with a plug-in file listed for removal.
        /// </summary>
        public MainWindowHost()
        {
            X11.Connect();
            Dir = Path.Combine(Path.GetTempPath(), "cyapp-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Dir);
            ConfigPath = Path.Combine(Dir, "Brivelin.CyApp.config.xml");
            XDocument config = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Brivelin.CyApp.config.xml"));
            XElement mdiParent = config.Root.Element("Categories").Element("Category");
            // Seven recent files: one more than the File menu shows.
            for (int i = 0; i < 7; i++)
                mdiParent.Add(Category("MRUFile:" + i, Option("Key", NewFile("Recent" + i)), Option("Text", "Recent" + i + ".cyd")));
            // The first five toolbars where the designer docks them, the fifth (Window) hidden.
            string[] toolbars = { "MainMenubar", "Standard", "What", "How", "Window" };
            int[] positions = { 2, 2, 0, 0, 2 }, rows = { 0, 1, 1, 2, 2 };
            for (int i = 0; i < toolbars.Length; i++)
                mdiParent.Add(Category("Toolbar:" + i, Option("Key", toolbars[i]), Option("DockedPosition", positions[i]), Option("DockedRow", rows[i]), Option("Visible", i != 4)));
            VideosStarted = Path.Combine(Dir, "videos-started");
            string videos = Path.Combine(Dir, "videos.sh");
            File.WriteAllText(videos, "#!/bin/sh\ntouch '" + VideosStarted + "'\n");
            Process.Start("chmod", "+x \"" + videos + "\"").WaitForExit();
            config.Root.Element("Settings").Add(new XElement("Setting", new XAttribute("Name", "TrainingVideosUrl"), new XAttribute("Value", videos)));
            config.Save(ConfigPath);
            GlobalConfig.ConfigFilePath = ConfigPath;
            ExpiredPlugIn = NewFile("Expired.dll");
            RegistryAccess.SetStringRegistryValue("RemoveExpiredPlugIns", ExpiredPlugIn);

            thread = new Thread(() => MDIParent.Main(new string[0])) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Window = WaitFor(() => Forms().OfType<MDIParent>().FirstOrDefault(w => w.Visible));
            WaitFor(() => SplashScreen.SplashForm == null);
            StartRecentFiles = Run(() => EntryItems("MRUFiles").Select(i => i.Text).ToList());
            StartToolbars = ShownToolbars();
        }

        public string Dir { get; }

        public string ConfigPath { get; }

        public MDIParent Window { get; }

        internal string ExpiredPlugIn { get; }

        internal string VideosStarted { get; }

        /// <summary>
        /// The recent files the File menu showed after the start.
        /// </summary>
        internal List<string> StartRecentFiles { get; }

        /// <summary>
        /// The toolbars shown after the start.
        /// </summary>
        internal List<string> StartToolbars { get; }

        internal Document ActiveDocument
        {
            get { return Run(() => Brivelin.CyCore.Application.ActiveDocument); }
        }

        internal MDIChild ActiveView
        {
            get { return Run(() => Window.ActiveMdiChild as MDIChild); }
        }

        /// <summary>
        /// A document file (the document's name is its first line) in the temporary folder.
        /// </summary>
        internal string NewFile(string name)
        {
            string path = Path.Combine(Dir, name + (Path.HasExtension(name) ? string.Empty : ".cyd"));
            File.WriteAllText(path, Path.GetFileNameWithoutExtension(name) + Environment.NewLine);
            return path;
        }

        /// <summary>
        /// Types the path into the open or save file dialog and accepts it.
        /// </summary>
        internal void ChooseFile(Form fileDialog, string path, IAsyncResult job)
        {
            Run(() =>
            {
                Descendants(fileDialog).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                ((Button)fileDialog.AcceptButton).PerformClick();
            });
            Finish(job);
        }

        /// <summary>
        /// Drags the file over the window and, when the window takes it, drops it; returns the effect
        /// the window showed while the file was dragged over it.
        /// </summary>
        internal DragDropEffects Drop(string path)
        {
            return Run(() =>
            {
                DataObject data = new DataObject(DataFormats.FileDrop, new[] { path });
                DragEventArgs over = new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
                Raise(Window, typeof(Control), "OnDragEnter", over);
                if (over.Effect != DragDropEffects.None)
                    Raise(Window, typeof(Control), "OnDragDrop", new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, over.Effect));
                return over.Effect;
            });
        }

        /// <summary>
        /// Closes the documents one by one with File, Close.
        /// </summary>
        internal void CloseAll()
        {
            for (int documents = Run(() => Brivelin.CyCore.Application.DocList.Count); documents > 0; documents--)
                Click("Close");
            Assert.Empty(Run(() => Brivelin.CyCore.Application.DocList));
        }

        /// <summary>
        /// Cancels the dialogs a failed test left open.
        /// </summary>
        internal void CancelDialogs()
        {
            if (Window.IsDisposed)
                return;
            foreach (Form dialog in Forms().Where(f => f != Window && f.MdiParent == null && f.Visible))
                Run(() => dialog.DialogResult = DialogResult.Cancel);
        }

        /// <summary>
        /// The steps listed in the drop-down of the Undo or Redo button.
        /// </summary>
        internal List<string> Steps(string key)
        {
            return Run(() => DropDownControls(key).OfType<ListBox>().Single().Items.Cast<string>().ToList());
        }

        /// <summary>
        /// Opens the drop-down of the Undo or Redo button with its arrow, points at the row where the
        /// drop-down shows it and clicks it; returns the text the drop-down showed while pointing.
        /// </summary>
        internal string PickSteps(string key, int row)
        {
            Finish(StartPress(key, MouseButtons.Left, true));
            return Run(() =>
            {
                ListBox list = DropDownControls(key).OfType<ListBox>().Single();
                Point point = Middle(list.GetItemRectangle(row));
                ToolStripDropDown dropDown = ((ToolStripDropDownItem)Item(key)).DropDown;
                point = dropDown.PointToClient(list.PointToScreen(point));
                Control shown = At(dropDown, ref point);
                Raise(shown, typeof(Control), "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, point.X, point.Y, 0));
                string text = DropDownControls(key).OfType<TextBox>().Single().Text;
                Raise(shown, typeof(Control), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, point.X, point.Y, 0));
                return text;
            });
        }

        private IEnumerable<Control> DropDownControls(string key)
        {
            ToolStripDropDown dropDown = ((ToolStripDropDownItem)Item(key)).DropDown;
            return dropDown.Items.OfType<ToolStripControlHost>().SelectMany(h => Descendants(h.Control));
        }

        /// <summary>
        /// Opens the menu and returns the texts of the entries the list tool shows in it.
        /// </summary>
        internal List<string> MenuEntries(string menuKey, string listKey)
        {
            return Run(() =>
            {
                ((ToolStripDropDownItem)Item(menuKey)).ShowDropDown();
                return EntryItems(listKey).Select(i => i.Text).ToList();
            });
        }

        /// <summary>
        /// Opens the menu and clicks the list tool's entry with the text.
        /// </summary>
        internal void ClickEntry(string menuKey, string listKey, string text)
        {
            Run(() =>
            {
                ((ToolStripDropDownItem)Item(menuKey)).ShowDropDown();
                EntryItems(listKey).First(i => i.Text == text).PerformClick();
            });
        }

        /// <summary>
        /// Whether the item showing the state button is checked.
        /// </summary>
        internal bool Checked(string key)
        {
            return Run(() =>
            {
                ToolStripItem item = Item(key);
                ToolStripButton button = item as ToolStripButton;
                return button != null ? button.Checked : ((ToolStripMenuItem)item).Checked;
            });
        }

        /// <summary>
        /// The texts of the shown toolbars (the menu bar left out).
        /// </summary>
        internal List<string> ShownToolbars()
        {
            return Run(() => Descendants(Window).OfType<ToolStrip>().Where(t => t.Visible && t.GetType().Name == "ToolbarStrip").Select(t => t.Text).ToList());
        }

        /// <summary>
        /// The saved options of the toolbar with the key.
        /// </summary>
        internal Dictionary<string, string> SavedToolbar(string key)
        {
            return Saved("Toolbar:").Values.Single(c => c["Key"] == key);
        }

        /// <summary>
        /// The options of the configuration file's categories "prefix n" below MDIParent, by n.
        /// </summary>
        internal SortedDictionary<int, Dictionary<string, string>> Saved(string prefix)
        {
            XElement mdiParent = XDocument.Load(ConfigPath).Root.Element("Categories").Elements("Category").Single(c => (string)c.Attribute("Name") == "MDIParent");
            return new SortedDictionary<int, Dictionary<string, string>>(mdiParent.Elements("Category").Where(c => ((string)c.Attribute("Name")).StartsWith(prefix))
                .ToDictionary(c => int.Parse(((string)c.Attribute("Name")).Substring(prefix.Length)),
                    c => c.Elements("Option").ToDictionary(o => (string)o.Attribute("Name"), o => (string)o.Attribute("Value"))));
        }

        private static XElement Category(string name, params object[] content)
        {
            return new XElement("Category", new XAttribute("Name", name), content);
        }

        private static XElement Option(string name, object value)
        {
            return new XElement("Option", new XAttribute("Name", name), new XAttribute("Type", value.GetType().FullName), new XAttribute("Value", value));
        }

        internal bool MainReturned
        {
            get { return thread.Join(Timeout); }
        }

        /// <summary>
        /// Runs f on the window's thread and returns its result.
        /// </summary>
        internal T Run<T>(Func<T> f)
        {
            return (T)Finish(Window.BeginInvoke(f));
        }

        internal void Run(Action a)
        {
            Finish(Window.BeginInvoke(a));
        }

        internal object Finish(IAsyncResult job)
        {
            if (!job.AsyncWaitHandle.WaitOne(Timeout))
                throw new TimeoutException("The window's thread did not finish the job.");
            return Window.EndInvoke(job);
        }

        /// <summary>
        /// A left click on the item that shows the tool (on the toolbar or in the popup where, if
        /// given); returns when the job is done.
        /// </summary>
        internal void Click(string key, string where = null)
        {
            Finish(StartClick(key, where));
        }

        /// <summary>
        /// A left click on the item that shows the tool, for a job that opens a modal dialog.
        /// </summary>
        internal IAsyncResult StartClick(string key, string where = null)
        {
            return Window.BeginInvoke(new MethodInvoker(() =>
            {
                ToolStripItem item = Item(key, where);
                // A split button's own part runs the tool; its arrow opens the drop-down.
                ToolStripSplitButton split = item as ToolStripSplitButton;
                if (split != null)
                    split.PerformButtonClick();
                else
                    item.PerformClick();
            }));
        }

        internal IAsyncResult StartRightClick(string key, string where = null)
        {
            return Window.BeginInvoke(new MethodInvoker(() =>
            {
                ToolStripItem item = Item(key, where);
                MouseEventArgs right = new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0);
                Raise(item, typeof(ToolStripItem), "OnMouseDown", right);
                Raise(item, typeof(ToolStripItem), "OnMouseUp", right);
            }));
        }

        /// <summary>
        /// A press of the button where the item showing the tool is on its strip, in its middle or on
        /// its arrow part (the right edge), through the strip's own mouse handling.
        /// </summary>
        internal IAsyncResult StartPress(string key, MouseButtons button, bool arrow = false)
        {
            return Window.BeginInvoke(new MethodInvoker(() =>
            {
                ToolStripItem item = Item(key);
                Point point = Middle(item.Bounds);
                Press(item.Owner, arrow ? new Point(item.Bounds.Right - 3, point.Y) : point, button);
            }));
        }

        /// <summary>
        /// Opens the popup with a press on its arrow and presses the entry where the drop-down shows it.
        /// </summary>
        internal void Choose(string popupKey, string key)
        {
            Finish(StartPress(popupKey, MouseButtons.Left, true));
            Assert.True(Run(() => ((ToolStripDropDownItem)Item(popupKey)).DropDown.Visible));
            Run(() =>
            {
                ToolStripItem item = Item(key, popupKey);
                Press(item.Owner, Middle(item.Bounds), MouseButtons.Left);
            });
        }

        /// <summary>
        /// A press and release of the button at the point of the control, as the user makes it: the
        /// control shown there gets the mouse (At).
        /// </summary>
        internal static void Press(Control control, Point point, MouseButtons button)
        {
            control = At(control, ref point);
            Raise(control, typeof(Control), "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, point.X, point.Y, 0));
            Raise(control, typeof(Control), "OnMouseDown", new MouseEventArgs(button, 1, point.X, point.Y, 0));
            Raise(control, typeof(Control), "OnMouseUp", new MouseEventArgs(button, 1, point.X, point.Y, 0));
        }

        /// <summary>
        /// The innermost control shown at the point of the control (within each one's client area),
        /// with the point made its own.
        /// </summary>
        internal static Control At(Control control, ref Point point)
        {
            Control child;
            while (control.ClientRectangle.Contains(point) && (child = control.GetChildAtPoint(point, GetChildAtPointSkip.Invisible)) != null)
            {
                point = child.PointToClient(control.PointToScreen(point));
                control = child;
            }
            return control;
        }

        internal static Point Middle(Rectangle bounds)
        {
            return new Point(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2);
        }

        /// <summary>
        /// Calls a protected event method (OnMouseMove, OnDragDrop, ...) as WinForms does for input.
        /// </summary>
        internal static void Raise(object target, Type declaringType, string method, EventArgs e)
        {
            declaringType.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null)
                .Invoke(target, new object[] { e });
        }

        /// <summary>
        /// The dialog the job opened (the first open form that is neither the window nor one of its
        /// children and matches).
        /// </summary>
        internal Form Dialog(Func<Form, bool> match = null)
        {
            return WaitFor(() => Forms().FirstOrDefault(f => f != Window && f.MdiParent == null && f.Visible && (match == null || match(f))));
        }

        /// <summary>
        /// Closes the dialog with the result and waits for the job that opened it.
        /// </summary>
        internal void Close(Form dialog, DialogResult result, IAsyncResult job)
        {
            Run(() => dialog.DialogResult = result);
            Finish(job);
        }

        /// <summary>
        /// The menu or toolbar item showing the tool with the key (a tool, not a list entry); with
        /// where, the one on the toolbar of that text or in the popup of the tool of that key.
        /// </summary>
        internal ToolStripItem Item(string key, string where = null)
        {
            ToolStripItem item = Items().FirstOrDefault(i => ToolKey(i) == key && EntryItem(i) == null && (where == null || In(i, where)));
            if (item == null)
                throw new InvalidOperationException("No item shows the tool " + key);
            return item;
        }

        private static bool In(ToolStripItem item, string where)
        {
            ToolStripDropDown dropDown = item.Owner as ToolStripDropDown;
            return dropDown == null ? item.Owner.Text == where : dropDown.OwnerItem != null && ToolKey(dropDown.OwnerItem) == where;
        }

        /// <summary>
        /// Whether an item shows the tool with the key.
        /// </summary>
        internal bool Shows(string key)
        {
            return Run(() => Items().Any(i => ToolKey(i) == key && EntryItem(i) == null));
        }

        /// <summary>
        /// The keys of the tools the toolbar of that text shows, in their order.
        /// </summary>
        internal List<string> ToolbarKeys(string text)
        {
            return Run(() => Descendants(Window).OfType<ToolStrip>().Single(t => t.Text == text).Items.Cast<ToolStripItem>()
                .Select(ToolKey).Where(k => k != null).ToList());
        }

        /// <summary>
        /// The items of a list tool's entries or of the window list, in menu order.
        /// </summary>
        internal List<ToolStripItem> EntryItems(string key)
        {
            return Items().Where(i => ToolKey(i) == key && EntryItem(i) != null).ToList();
        }

        internal static string ToolKey(ToolStripItem item)
        {
            ToolBase tool = EntryValue(item, "Tool") as ToolBase;
            return tool == null ? null : tool.Key;
        }

        internal static object EntryItem(ToolStripItem item)
        {
            return EntryValue(item, "Item");
        }

        // The replacement keeps the tool an item shows (and the list entry or window) in its Tag.
        private static object EntryValue(ToolStripItem item, string property)
        {
            PropertyInfo info = item.Tag == null ? null : item.Tag.GetType().GetProperty(property);
            return info == null ? null : info.GetValue(item.Tag, null);
        }

        private IEnumerable<ToolStripItem> Items()
        {
            foreach (ToolStrip strip in Descendants(Window).OfType<ToolStrip>())
            {
                foreach (ToolStripItem item in Items(strip.Items))
                    yield return item;
            }
        }

        private static IEnumerable<ToolStripItem> Items(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                yield return item;
                ToolStripDropDownItem dropDownItem = item as ToolStripDropDownItem;
                if (dropDownItem != null && dropDownItem.HasDropDownItems)
                {
                    foreach (ToolStripItem child in Items(dropDownItem.DropDownItems))
                        yield return child;
                }
            }
        }

        internal static IEnumerable<Control> Descendants(Control control)
        {
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (Control grandChild in Descendants(child))
                    yield return grandChild;
            }
        }

        internal static List<Form> Forms()
        {
            try
            {
                return System.Windows.Forms.Application.OpenForms.Cast<Form>().ToList();
            }
            catch (InvalidOperationException)
            {
                return new List<Form>();
            }
        }

        /// <summary>
        /// Waits until value gives something (not null, not false, not 0), at most Timeout.
        /// </summary>
        internal static T WaitFor<T>(Func<T> value)
        {
            DateTime end = DateTime.Now + Timeout;
            while (true)
            {
                T result = value();
                if (!EqualityComparer<T>.Default.Equals(result, default(T)))
                    return result;
                if (DateTime.Now > end)
                    throw new TimeoutException("Waited in vain.");
                Thread.Sleep(50);
            }
        }

        public void Dispose()
        {
            if (thread.IsAlive && !Window.IsDisposed)
                Window.BeginInvoke(new MethodInvoker(Window.Close));
            if (thread.Join(Timeout))
                Directory.Delete(Dir, true);
        }
    }

    /// <summary>
    /// Runs the tests of a class in the order they are written in, the one that exits the program
    /// last, as it closes the window.
    /// </summary>
    public class DeclarationOrderer : ITestCaseOrderer
    {
        public IEnumerable<TTestCase> OrderTestCases<TTestCase>(IEnumerable<TTestCase> testCases) where TTestCase : ITestCase
        {
            return testCases.OrderBy(t => t.TestMethod.Method.Name.StartsWith("Exit"))
                .ThenBy(t => ((IReflectionMethodInfo)t.TestMethod.Method).MethodInfo.MetadataToken);
        }
    }

    /// <summary>
    /// Finds the program's top-level windows on the X display by their titles and asks them to
    /// close, as a window manager does (WM_DELETE_WINDOW).
    /// </summary>
    internal static class X11
    {
        [StructLayout(LayoutKind.Sequential, Size = 192)]
        private struct XClientMessageEvent
        {
            public int type;
            public IntPtr serial;
            public int send_event;
            public IntPtr display;
            public IntPtr window;
            public IntPtr message_type;
            public int format;
            public IntPtr data0;
            public IntPtr data1;
        }

        private const int ClientMessage = 33;

        /// <summary>
        /// The titles of the top-level windows.
        /// </summary>
        internal static List<string> Titles()
        {
            return Windows((display, window, title) => title);
        }

        /// <summary>
        /// Asks the windows whose title starts with the text to close; returns how many there were.
        /// </summary>
        internal static int Close(string titleStart)
        {
            return Windows((display, window, title) =>
            {
                if (!title.StartsWith(titleStart))
                    return null;
                XClientMessageEvent e = new XClientMessageEvent
                {
                    type = ClientMessage,
                    window = window,
                    message_type = XInternAtom(display, "WM_PROTOCOLS", false),
                    format = 32,
                    data0 = XInternAtom(display, "WM_DELETE_WINDOW", false)
                };
                XSendEvent(display, window, false, IntPtr.Zero, ref e);
                return title;
            }).Count;
        }

        private delegate int XErrorHandler(IntPtr display, IntPtr errorEvent);

        // A window can be gone by the time its title is asked for (a splash screen closing); Xlib's
        // own handler would end the whole process on that error, this one passes over it.
        private static readonly XErrorHandler IgnoreErrors = (display, errorEvent) => 0;

        private static readonly Lazy<IntPtr> Display = new Lazy<IntPtr>(() => MainWindowHost.WaitFor(() => XOpenDisplay(IntPtr.Zero)));

        /// <summary>
        /// Connects to the X display once for the run, waiting out a reset. An X server resets
        /// itself when its last client leaves (System.Drawing's or a child program's), and a
        /// program that connects during the reset fails to start; this connection stays.
        /// </summary>
        internal static IntPtr Connect()
        {
            return Display.Value;
        }

        private static List<string> Windows(Func<IntPtr, IntPtr, string, string> visit)
        {
            List<string> result = new List<string>();
            IntPtr display = Connect();
            IntPtr previousHandler = XSetErrorHandler(IgnoreErrors);
            try
            {
                IntPtr root, parent, children;
                int count;
                XQueryTree(display, XDefaultRootWindow(display), out root, out parent, out children, out count);
                for (int i = 0; i < count; i++)
                {
                    IntPtr window = Marshal.ReadIntPtr(children, i * IntPtr.Size), name;
                    if (XFetchName(display, window, out name) == 0 || name == IntPtr.Zero)
                        continue;
                    string title = Marshal.PtrToStringAnsi(name);
                    XFree(name);
                    string kept = visit(display, window, title);
                    if (kept != null)
                        result.Add(kept);
                }
                if (children != IntPtr.Zero)
                    XFree(children);
                XSync(display, false);
            }
            finally
            {
                XSetErrorHandler(previousHandler);
            }
            return result;
        }

        [DllImport("libX11")]
        private static extern IntPtr XOpenDisplay(IntPtr name);

        [DllImport("libX11")]
        private static extern IntPtr XDefaultRootWindow(IntPtr display);

        [DllImport("libX11")]
        private static extern int XQueryTree(IntPtr display, IntPtr window, out IntPtr root, out IntPtr parent, out IntPtr children, out int count);

        [DllImport("libX11")]
        private static extern int XFetchName(IntPtr display, IntPtr window, out IntPtr name);

        [DllImport("libX11")]
        private static extern int XFree(IntPtr data);

        [DllImport("libX11")]
        private static extern IntPtr XInternAtom(IntPtr display, string name, bool onlyIfExists);

        [DllImport("libX11")]
        private static extern int XSendEvent(IntPtr display, IntPtr window, bool propagate, IntPtr mask, ref XClientMessageEvent e);

        [DllImport("libX11")]
        private static extern int XSync(IntPtr display, bool discard);

        [DllImport("libX11")]
        private static extern IntPtr XSetErrorHandler(XErrorHandler handler);

        [DllImport("libX11", EntryPoint = "XSetErrorHandler")]
        private static extern IntPtr XSetErrorHandler(IntPtr handler);
    }

    [CollectionDefinition("MainWindow")]
    public class MainWindowCollection : ICollectionFixture<MainWindowHost>
    {
    }

    /// <summary>
    /// Keeps the run's X connection (X11.Connect) for the tests that show CyroLor's forms.
    /// </summary>
    public sealed class XDisplayConnection
    {
        public XDisplayConnection()
        {
            X11.Connect();
        }
    }

    [CollectionDefinition("CyroLor")]
    public class CyroLorCollection : ICollectionFixture<XDisplayConnection>
    {
    }
}
