// Plain stand-in for the Brivelin.CyCore CAD framework (not rebuilt): keeps the state the program
// reads back and draws nothing. This file: the static command classes of the drawing modes (guides,
// measuring, dimensions, text, sections, object properties). Each records its last call, with the
// program's own arguments, in LastCall. Written for this project from the callers in
// Brivelin.CyApp.
using System.Windows.Forms;

namespace Brivelin.CyCore.Guides
{
    /// <summary>
    /// Guide lines, ranges, rectangles, circles, ellipses and 3D guides.
    /// </summary>
    public static class Guides
    {
        /// <summary>
        /// The last call, or null before the first.
        /// </summary>
        public static CommandCall LastCall { get; private set; }

        public static void OnGuideHow1Click(IView view, string parentKey)
        {
            LastCall = new CommandCall("OnGuideHow1Click", view, parentKey);
        }

        public static void OnGuideHow2Click(IView view, string parentKey)
        {
            LastCall = new CommandCall("OnGuideHow2Click", view, parentKey);
        }

        public static void OnGuideHow3Click(IView view, string parentKey)
        {
            LastCall = new CommandCall("OnGuideHow3Click", view, parentKey);
        }

        public static void OnGuideHow4Click(IView view, string parentKey)
        {
            LastCall = new CommandCall("OnGuideHow4Click", view, parentKey);
        }

        public static void OnGuideHow5Click(IView view, string parentKey)
        {
            LastCall = new CommandCall("OnGuideHow5Click", view, parentKey);
        }

        public static void OnGuideHow6Click(IView view, string parentKey)
        {
            LastCall = new CommandCall("OnGuideHow6Click", view, parentKey);
        }

        public static void OnGuideHow7Click(IView view, string parentKey)
        {
            LastCall = new CommandCall("OnGuideHow7Click", view, parentKey);
        }

        public static void OnGuideHow8Click(IView view, string parentKey)
        {
            LastCall = new CommandCall("OnGuideHow8Click", view, parentKey);
        }

        public static void OnGuideRectHow1Click(IView view, string parentKey)
        {
            LastCall = new CommandCall("OnGuideRectHow1Click", view, parentKey);
        }

        public static void OnGuideCircleHow1Click(IView view, string parentKey)
        {
            LastCall = new CommandCall("OnGuideCircleHow1Click", view, parentKey);
        }

        public static void OnGuideCircleHow2Click(IView view, string parentKey)
        {
            LastCall = new CommandCall("OnGuideCircleHow2Click", view, parentKey);
        }

        public static void OnGuideCircleHow3Click(IView view, string parentKey)
        {
            LastCall = new CommandCall("OnGuideCircleHow3Click", view, parentKey);
        }

        public static void OnGuideCircleHow4Click(IView view, string parentKey)
        {
            LastCall = new CommandCall("OnGuideCircleHow4Click", view, parentKey);
        }

        public static void OnGuideCircleHow5Click(IView view, string parentKey)
        {
            LastCall = new CommandCall("OnGuideCircleHow5Click", view, parentKey);
        }

        public static void OnGuideCircleHow6Click(IView view, string parentKey)
        {
            LastCall = new CommandCall("OnGuideCircleHow6Click", view, parentKey);
        }

        public static void OnGuideEllipseHow1Click(IView view, string parentKey)
        {
            LastCall = new CommandCall("OnGuideEllipseHow1Click", view, parentKey);
        }

        public static void OnGuideEllipseHow2Click(IView view, string parentKey)
        {
            LastCall = new CommandCall("OnGuideEllipseHow2Click", view, parentKey);
        }

        public static void OnGuideEllipseHow3Click(IView view, string parentKey)
        {
            LastCall = new CommandCall("OnGuideEllipseHow3Click", view, parentKey);
        }

        public static void OnGuideGuide3DHow1Click(IView view, string parentKey)
        {
            LastCall = new CommandCall("OnGuideGuide3DHow1Click", view, parentKey);
        }

        public static void OnGuideGuide3DHow2Click(IView view, string parentKey)
        {
            LastCall = new CommandCall("OnGuideGuide3DHow2Click", view, parentKey);
        }

        public static void OnGuideGuide3DHow3Click(IView view, string parentKey)
        {
            LastCall = new CommandCall("OnGuideGuide3DHow3Click", view, parentKey);
        }

        public static void OnGuideGuide3DHow4Click(IView view, string parentKey)
        {
            LastCall = new CommandCall("OnGuideGuide3DHow4Click", view, parentKey);
        }

        public static void OnGuideGuide3DHow5Click(IView view, string parentKey)
        {
            LastCall = new CommandCall("OnGuideGuide3DHow5Click", view, parentKey);
        }

        public static void OnGuideGuide3DHow6Click(IView view, string parentKey)
        {
            LastCall = new CommandCall("OnGuideGuide3DHow6Click", view, parentKey);
        }

        public static void OnGuideGuide3DHow7Click(IView view, string parentKey)
        {
            LastCall = new CommandCall("OnGuideGuide3DHow7Click", view, parentKey);
        }

        public static void OnGuideGuide3DHow8Click(IView view, string parentKey)
        {
            LastCall = new CommandCall("OnGuideGuide3DHow8Click", view, parentKey);
        }

        public static void OnGuideGuide3DHow9Click(IView view, string parentKey)
        {
            LastCall = new CommandCall("OnGuideGuide3DHow9Click", view, parentKey);
        }

        public static void OnGuideGuide3DHow10Click(IView view, string parentKey)
        {
            LastCall = new CommandCall("OnGuideGuide3DHow10Click", view, parentKey);
        }

        public static void OnGuideGuide3DHow11Click(IView view, string parentKey)
        {
            LastCall = new CommandCall("OnGuideGuide3DHow11Click", view, parentKey);
        }

        public static void OnGuideGuide3DHow12Click(IView view, string parentKey)
        {
            LastCall = new CommandCall("OnGuideGuide3DHow12Click", view, parentKey);
        }

        public static void OnGuidesRightClick(IView view, string toolKey)
        {
            LastCall = new CommandCall("OnGuidesRightClick", view, toolKey);
        }

        public static void OnGuidesHowRightClick(IView view, string howKey, string parentKey)
        {
            LastCall = new CommandCall("OnGuidesHowRightClick", view, howKey, parentKey);
        }
    }
}

namespace Brivelin.CyCore.Measuring
{
    /// <summary>
    /// Measuring distances and angles.
    /// </summary>
    public static class Measuring
    {
        /// <summary>
        /// The last call, or null before the first.
        /// </summary>
        public static CommandCall LastCall { get; private set; }

        public static void OnMeasuringHow1Click(IView view)
        {
            LastCall = new CommandCall("OnMeasuringHow1Click", view);
        }

        public static void OnMeasuringHow2Click(IView view)
        {
            LastCall = new CommandCall("OnMeasuringHow2Click", view);
        }

        public static void OnMeasuringHow3Click(IView view)
        {
            LastCall = new CommandCall("OnMeasuringHow3Click", view);
        }

        public static void OnMeasuringHow4Click(IView view)
        {
            LastCall = new CommandCall("OnMeasuringHow4Click", view);
        }

        public static void OnMeasuringRightClick(IView view)
        {
            LastCall = new CommandCall("OnMeasuringRightClick", view);
        }
    }
}

namespace Brivelin.CyCore.Measurement
{
    /// <summary>
    /// Dimensions (single, multiple, cumulative, angle and height).
    /// </summary>
    public static class Measures
    {
        /// <summary>
        /// The last call, or null before the first.
        /// </summary>
        public static CommandCall LastCall { get; private set; }

        public static void OnMeasureHow1Click(IView view, string parentKey)
        {
            LastCall = new CommandCall("OnMeasureHow1Click", view, parentKey);
        }

        public static void OnMeasureHow2Click(IView view, string parentKey)
        {
            LastCall = new CommandCall("OnMeasureHow2Click", view, parentKey);
        }

        public static void OnMeasureHow3Click(IView view, string parentKey)
        {
            LastCall = new CommandCall("OnMeasureHow3Click", view, parentKey);
        }

        public static void OnMeasureHow1RightClick(IView view, string parentKey)
        {
            LastCall = new CommandCall("OnMeasureHow1RightClick", view, parentKey);
        }

        public static void OnMeasureHow2RightClick(IView view, string parentKey)
        {
            LastCall = new CommandCall("OnMeasureHow2RightClick", view, parentKey);
        }

        public static void OnMeasureHow3RightClick(IView view, string parentKey)
        {
            LastCall = new CommandCall("OnMeasureHow3RightClick", view, parentKey);
        }

        public static void OnMeasureRightClick(IView view, string parentKey)
        {
            LastCall = new CommandCall("OnMeasureRightClick", view, parentKey);
        }
    }
}

namespace Brivelin.CyCore.Text
{
    /// <summary>
    /// Text.
    /// </summary>
    public static class TextTool
    {
        /// <summary>
        /// The last call, or null before the first.
        /// </summary>
        public static CommandCall LastCall { get; private set; }

        public static void OnTextHow1Click(IView view)
        {
            LastCall = new CommandCall("OnTextHow1Click", view);
        }

        public static void OnTextRightClick(IView view)
        {
            LastCall = new CommandCall("OnTextRightClick", view);
        }
    }
}

namespace Brivelin.CyCore.Text
{
    /// <summary>
    /// Text labels.
    /// </summary>
    public static class TextLabelTool
    {
        /// <summary>
        /// The last call, or null before the first.
        /// </summary>
        public static CommandCall LastCall { get; private set; }

        public static void OnTextLabelHowLineClick(IView view)
        {
            LastCall = new CommandCall("OnTextLabelHowLineClick", view);
        }

        public static void OnTextLabelRightClick(IView view)
        {
            LastCall = new CommandCall("OnTextLabelRightClick", view);
        }
    }
}

namespace Brivelin.CyCore.Sections
{
    /// <summary>
    /// Section views.
    /// </summary>
    public static class Sections
    {
        /// <summary>
        /// The last call, or null before the first.
        /// </summary>
        public static CommandCall LastCall { get; private set; }

        public static void StartStraightSectionTool(IView view)
        {
            LastCall = new CommandCall("StartStraightSectionTool", view);
        }

        public static void ShowSectionDialog(IWin32Window owner)
        {
            LastCall = new CommandCall("ShowSectionDialog", owner);
        }
    }
}

namespace Brivelin.CyCore.Editing.AssignProperties
{
    /// <summary>
    /// Editing an object's properties.
    /// </summary>
    public static class AssignProperties
    {
        /// <summary>
        /// The last call, or null before the first.
        /// </summary>
        public static CommandCall LastCall { get; private set; }

        public static void AssignObjectProperties(IBaseObject baseObject)
        {
            LastCall = new CommandCall("AssignObjectProperties", baseObject);
        }
    }
}
