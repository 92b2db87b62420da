// Plain stand-in for Brivelin.CyUtil's start-up helpers (not rebuilt): splash screen, display
// configuration, the thread exception handler and the embedded web browser's runtime. Written
// for this project from the callers in Brivelin.CyApp.
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Brivelin.CyUtil
{
    /// <summary>
    /// The splash window shown while the program starts: a plain borderless form with the caption.
    /// </summary>
    public static class SplashScreen
    {
        public static Form SplashForm { get; private set; }

        public static void ShowSplashScreen()
        {
            if (SplashForm != null)
                return;
            Form form = new Form();
            form.FormBorderStyle = FormBorderStyle.None;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.ShowInTaskbar = false;
            form.Size = new Size(400, 160);
            form.BackColor = Color.White;
            Label label = new Label();
            label.Dock = DockStyle.Fill;
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.Font = new Font(FontFamily.GenericSansSerif, 14f);
            label.Text = VersionResources.Caption;
            form.Controls.Add(label);
            SplashForm = form;
            form.Show();
        }

        public static void CloseForm()
        {
            if (SplashForm == null)
                return;
            SplashForm.Close();
            SplashForm = null;
        }
    }

    /// <summary>
    /// Takes the program's display notifications (its main window at start, display and desktop
    /// composition changes); nothing reads them back.
    /// </summary>
    public static class SystemConfig
    {
        public static void Initialize(Form mainForm)
        {
        }

        public static void OnDisplayChanged(Form form)
        {
        }

        public static void OnDwmCompositionChanged()
        {
        }
    }

    /// <summary>
    /// Handles an exception that reaches the message loop: logs it and tells the user.
    /// </summary>
    public class ApplicationExceptionHandler
    {
        public void OnThreadException(object sender, ThreadExceptionEventArgs e)
        {
            Logging.Log(sender, "OnThreadException", e.Exception, LoggingType.Error);
            MessageBox.Show(e.Exception.Message, VersionResources.Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// The runtime of the embedded web browser: it starts and is shut down; nothing is browsed.
    /// </summary>
    public static class AshInet2Api
    {
        public static bool IsInitialized { get; private set; }

        /// <summary>
        /// The window given to ainet_Shutdown, or IntPtr.Zero before it.
        /// </summary>
        public static IntPtr ShutdownWindow { get; private set; }

        public static bool IsDestroyed { get; private set; }

        public static bool Initialize()
        {
            IsInitialized = true;
            IsDestroyed = false;
            return true;
        }

        public static void ainet_Shutdown(IntPtr window)
        {
            ShutdownWindow = window;
        }

        public static void ainet_Destroy()
        {
            IsInitialized = false;
            IsDestroyed = true;
        }
    }
}
