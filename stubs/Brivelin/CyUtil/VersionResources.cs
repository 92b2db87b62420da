// Plain stand-in for the Brivelin.CyUtil version resources (not rebuilt): the caption, icon,
// background and training videos address come from the settings of GlobalConfig's file.
// Written for this project from the callers in Brivelin.CyApp.
using System;
using System.Drawing;
using System.IO;

namespace Brivelin.CyUtil
{
    /// <summary>
    /// What the program shows of its version. Settings read: "Caption" (default "Brivelin CyApp"),
    /// "AppIcon" and "Background" (paths of an .ico and an image file; none by default) and
    /// "TrainingVideosUrl" (none by default). ReadValue reads any other setting.
    /// </summary>
    public static class VersionResources
    {
        public const string DefaultCaption = "Brivelin CyApp";

        private static string caption = DefaultCaption;

        public static string Caption
        {
            get { return caption; }
        }

        /// <summary>
        /// The icon of the main window, or null (the form's own icon) when none is configured.
        /// </summary>
        public static Icon AppIcon { get; private set; }

        /// <summary>
        /// The main window's background picture, or null.
        /// </summary>
        public static Image Background { get; private set; }

        /// <summary>
        /// The address of the training videos, or null when there are none.
        /// </summary>
        public static string TrainingVideosUrl { get; private set; }

        /// <summary>
        /// True between ReadOpen and ReadClose.
        /// </summary>
        public static bool IsReadOpen { get; private set; }

        public static void Initialize()
        {
            caption = GlobalConfig.GetSetting("Caption", DefaultCaption);
            string iconPath = GlobalConfig.ResolvePath(GlobalConfig.GetSetting("AppIcon", null));
            AppIcon = iconPath != null && File.Exists(iconPath) ? new Icon(iconPath) : null;
            string backgroundPath = GlobalConfig.ResolvePath(GlobalConfig.GetSetting("Background", null));
            Background = backgroundPath != null && File.Exists(backgroundPath) ? Image.FromFile(backgroundPath) : null;
            string url = GlobalConfig.GetSetting("TrainingVideosUrl", null);
            TrainingVideosUrl = string.IsNullOrEmpty(url) ? null : url;
        }

        public static void ReadOpen()
        {
            IsReadOpen = true;
        }

        /// <summary>
        /// The setting of that name, or defaultValue.
        /// </summary>
        public static string ReadValue(string name, string defaultValue)
        {
            return GlobalConfig.GetSetting(name, defaultValue);
        }

        public static void ReadClose()
        {
            IsReadOpen = false;
        }
    }
}
