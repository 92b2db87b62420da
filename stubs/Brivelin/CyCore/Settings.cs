// Plain stand-in for the Brivelin.CyCore CAD framework (not rebuilt): keeps the state the program
// reads back and draws nothing. This file: the application and visualisation settings, edited in
// the plain dialogs of Brivelin.CyGUI.Base.CyDialogObject (one page per settings group). Written
// for this project from the callers in Brivelin.CyApp.
using System;
using System.ComponentModel;
using System.Drawing;
using Brivelin.CyGUI.Base;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyCore.Settings
{
    public enum DialogDataEventType
    {
        DataChanged
    }

    public class DialogDataEventArgs : EventArgs
    {
        public DialogDataEventArgs(DialogDataEventType eventType, object data)
        {
            EventType = eventType;
            Data = data;
        }

        public DialogDataEventType EventType { get; private set; }

        public object Data { get; private set; }
    }

    public delegate void DialogDataEventHandler(object sender, DialogDataEventArgs e);

    /// <summary>
    /// A settings group that tells its listeners when it changed.
    /// </summary>
    public class DialogData : CyDialogObject
    {
        public event DialogDataEventHandler DialogDataEvent;

        /// <summary>
        /// The last event raised, or null.
        /// </summary>
        [Browsable(false)]
        public DialogDataEventArgs LastEvent { get; private set; }

        public void InvokeEvent(DialogDataEventType eventType, object sender, object data)
        {
            LastEvent = new DialogDataEventArgs(eventType, data);
            if (DialogDataEvent != null)
                DialogDataEvent(sender, LastEvent);
        }
    }

    public class CommonSettings : DialogData
    {
        public bool ShowLineWidth { get; set; }

        public bool ShowGuides { get; set; }
    }

    public class GridSettings : DialogData
    {
        public bool Enabled { get; set; }
    }

    public class SnapSettings : DialogData
    {
        public bool Enabled { get; set; }
    }

    /// <summary>
    /// The application's settings. Its dialog has the pages of SectionIndex: Common, Grid,
    /// Visualisation (the 3D view settings of Application.VisuSettings) and Snap.
    /// </summary>
    public class ApplicationSettings : CyDialogObject
    {
        public ApplicationSettings()
        {
            Common = new CommonSettings();
            Grid = new GridSettings();
            Snap = new SnapSettings();
        }

        public CommonSettings Common { get; private set; }

        public GridSettings Grid { get; private set; }

        public ViewSettings Visualisation
        {
            get { return Application.VisuSettings.View; }
        }

        public SnapSettings Snap { get; private set; }

        /// <summary>
        /// Whether the common settings or the application's own are asked for.
        /// </summary>
        [Browsable(false)]
        public bool ShowCommon { get; set; }

        public void AppendUpdateSettings()
        {
        }
    }

    /// <summary>
    /// The visualisation settings; the groups are shared by every 3D view's foil.
    /// </summary>
    public class VisuSettings : CyDialogObject
    {
        public VisuSettings()
        {
            View = new ViewSettings();
            Snap3d = new Snap3dSettings();
            SunAndMoon = new SunAndMoonData();
            Raytrace = new RaytraceSettings();
            Walkthrough = new WalkthroughSettings();
        }

        public ViewSettings View { get; private set; }

        public Snap3dSettings Snap3d { get; private set; }

        public SunAndMoonData SunAndMoon { get; private set; }

        public RaytraceSettings Raytrace { get; private set; }

        public WalkthroughSettings Walkthrough { get; private set; }
    }

    /// <summary>
    /// How a 3D view shows the scene; ApplyToViewMap sets them on a view.
    /// </summary>
    public class ViewSettings : BaseProperties
    {
        public ViewSettings()
        {
            DisplayMode = DisplayMode.FullFeatured;
            BackgroundMode = BackgroundMode.Color;
            BackgroundColor = Color.LightSteelBlue;
            InternalLightsOn = true;
        }

        public DisplayMode DisplayMode { get; set; }

        public BackgroundMode BackgroundMode { get; set; }

        public Color BackgroundColor { get; set; }

        public bool IsOrtho { get; set; }

        public bool InternalLightsOn { get; set; }

        public void ApplyToViewMap(ViewMap3D viewMap)
        {
            if (viewMap == null)
                return;
            viewMap.Renderer.BackgroundColor = BackgroundColor;
            viewMap.DisplayMode = DisplayMode;
            viewMap.BackgroundMode = BackgroundMode;
            viewMap.IsOrtho = IsOrtho;
            viewMap.InternalLightsOn = InternalLightsOn;
        }
    }

    public class Snap3dSettings : BaseProperties
    {
        public bool Enabled { get; set; }
    }

    /// <summary>
    /// The sun and moon settings; ApplyToViewMap gives them to a view.
    /// </summary>
    public class SunAndMoonData : BaseProperties
    {
        public void ApplyToViewMap(ViewMap3D viewMap)
        {
            if (viewMap != null)
                viewMap.SunAndMoon = this;
        }
    }

    public class RaytraceSettings : BaseProperties
    {
        public RaytraceSettings()
        {
            Width = 800;
            Height = 600;
        }

        public int Width { get; set; }

        public int Height { get; set; }
    }

    public class WalkthroughSettings : BaseProperties
    {
    }
}
