// Plain stand-in for Brivelin.CyUtil.Win32 (not rebuilt): the Windows calls Brivelin.CyApp makes,
// done with WinForms and the (Mono) registry instead of P/Invoke, so that they also work on Linux.
// Written for this project from the callers in Brivelin.CyApp.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Brivelin.CyUtil.Win32
{
    /// <summary>
    /// Window messages the program handles.
    /// </summary>
    public static class WMessage
    {
        public const int WM_CLOSE = 0x0010;
        public const int WM_DISPLAYCHANGE = 0x007E;
        public const int WM_DWMCOMPOSITIONCHANGED = 0x031E;
    }

    /// <summary>
    /// Window class styles.
    /// </summary>
    [Flags]
    public enum ClassStyles
    {
        CS_VREDRAW = 0x0001,
        CS_HREDRAW = 0x0002,
        CS_OWNDC = 0x0020
    }

    public static class User32Api
    {
        public const int CS_VREDRAW = (int)ClassStyles.CS_VREDRAW;
        public const int CS_HREDRAW = (int)ClassStyles.CS_HREDRAW;
        public const int CS_OWNDC = (int)ClassStyles.CS_OWNDC;

        private static readonly MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// A message number in the registered range 0xC000-0xFFFF, the same for the same name in
        /// every process (it is computed from the name).
        /// </summary>
        public static int RegisterWindowMessage(string name)
        {
            uint hash = 2166136261;
            foreach (char c in name ?? string.Empty)
                hash = (hash ^ c) * 16777619;
            return 0xC000 + (int)(hash % 0x4000);
        }

        /// <summary>
        /// Queues the message for the window's WndProc (on the window's thread) and returns at once;
        /// false when the handle is not a window of this program.
        /// </summary>
        public static bool PostMessage(IntPtr hWnd, int msg, int wParam, int lParam)
        {
            Control window = Control.FromHandle(hWnd);
            if (window == null || window.IsDisposed)
                return false;
            Message message = Message.Create(hWnd, msg, new IntPtr(wParam), new IntPtr(lParam));
            window.BeginInvoke(new MethodInvoker(delegate
            {
                if (!window.IsDisposed)
                    wndProc.Invoke(window, new object[] { message });
            }));
            return true;
        }

        /// <summary>
        /// Gives the window the keyboard focus; false when it is not a window of this program.
        /// </summary>
        public static bool SetFocus(IntPtr hWnd)
        {
            Control window = Control.FromHandle(hWnd);
            return window != null && window.Focus();
        }
    }

    /// <summary>
    /// String values of the program's key HKEY_CURRENT_USER\Software\Brivelin\CyApp.
    /// </summary>
    public static class RegistryAccess
    {
        public const string ProductKey = @"Software\Brivelin\CyApp";

        public static string GetStringRegistryValue(string name, string defaultValue)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ProductKey))
            {
                object value = key == null ? null : key.GetValue(name);
                return value == null ? defaultValue : value.ToString();
            }
        }

        public static void SetStringRegistryValue(string name, string value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(ProductKey))
            {
                key.SetValue(name, value ?? string.Empty);
            }
        }

        /// <summary>
        /// Removes the value of that name (nothing happens when there is none).
        /// </summary>
        public static void RemoveRegistryKey(string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ProductKey, true))
            {
                if (key != null)
                    key.DeleteValue(name, false);
            }
        }
    }
}

namespace Brivelin.CyUtil.Windows.Forms
{
    public static class Util
    {
        /// <summary>
        /// The first file of dragged files, or null when no files are dragged.
        /// </summary>
        public static string GetDragDropFileName(IDataObject data)
        {
            string[] files = data == null ? null : data.GetData(DataFormats.FileDrop) as string[];
            return files != null && files.Length > 0 ? files[0] : null;
        }
    }
}
