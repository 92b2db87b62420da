// Plain stand-in for the Brivelin.CyCore CAD framework (not rebuilt): keeps the state the program
// reads back and draws nothing. This file: the interactive tools the program pushes on a
// document's tool stack; each keeps what it was made with. Written for this project from the
// callers in Brivelin.CyApp.
using System;
using System.Collections.Generic;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyUtil.IO;

namespace Brivelin.CyCore.Tools
{
    /// <summary>
    /// An interactive tool of a document (it runs while it is on the document's tool stack).
    /// </summary>
    public class Tool
    {
        /// <summary>
        /// How the tool takes the mouse from the tools below it.
        /// </summary>
        public enum ExclusiveMode
        {
            OnLeftButton,
            OnTop
        }

        public Tool(Document document, BFoil foil)
            : this(document, foil, null, null, ExclusiveMode.OnLeftButton)
        {
        }

        public Tool(Document document, BFoil foil, string name, object data, ExclusiveMode mode)
        {
            Document = document;
            Foil = foil;
            Name = name ?? GetType().Name;
            Data = data;
            Mode = mode;
        }

        public Document Document { get; private set; }

        public BFoil Foil { get; private set; }

        public string Name { get; private set; }

        public object Data { get; private set; }

        public ExclusiveMode Mode { get; private set; }

        /// <summary>
        /// Whether it was started when pushed (false once aborted).
        /// </summary>
        public bool IsActive { get; internal set; }

        public bool IsAborted { get; internal set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// A tool that works on a file (it gets the file's name before it is pushed).
    /// </summary>
    public interface IFileBasedTool
    {
        void Initialize(string fileName);
    }

    public class ToolRectZoom : Tool
    {
        public ToolRectZoom(Document document, BFoil foil)
            : base(document, foil)
        {
        }
    }

    public class ToolRectRender : Tool
    {
        public ToolRectRender(Document document, BFoil foil)
            : base(document, foil)
        {
        }
    }

    /// <summary>
    /// Places a point of view.
    /// </summary>
    public class ToolPOV : Tool
    {
        public ToolPOV(Document document, BFoil foil, string name, object data, ExclusiveMode mode)
            : base(document, foil, name, data, mode)
        {
        }
    }

    /// <summary>
    /// Simulates the shadows of sun and moon in a 3D view.
    /// </summary>
    public class ShadowSimTool : Tool
    {
        public ShadowSimTool(Document document, IView view, BFoil foil)
            : base(document, foil)
        {
            View = view;
        }

        public IView View { get; private set; }

        /// <summary>
        /// Whether the view has sun and moon data to simulate with.
        /// </summary>
        public bool HasValidData
        {
            get
            {
                BView3D viewFoil = View == null || View.ViewMap == null ? null : View.ViewMap.ViewFoil as BView3D;
                return viewFoil != null && viewFoil.SunAndMoonProps != null;
            }
        }
    }

    /// <summary>
    /// Replaces a material (or only its texture) by clicking objects.
    /// </summary>
    public class ToolReplaceMaterial : Tool
    {
        public ToolReplaceMaterial(Document document, BFoil foil, string name, object data, ExclusiveMode mode, bool textureOnly)
            : base(document, foil, name, data, mode)
        {
            TextureOnly = textureOnly;
        }

        public bool TextureOnly { get; private set; }
    }

    public class ToolEditMaterial : Tool
    {
        public ToolEditMaterial(Document document, BFoil foil, string name, object data, ExclusiveMode mode)
            : base(document, foil, name, data, mode)
        {
        }
    }

    /// <summary>
    /// Places an object made from a file.
    /// </summary>
    public class ToolPlaceObject : Tool
    {
        private static readonly SpecializedToolTypeMap specializedToolTypes = new SpecializedToolTypeMap();

        public ToolPlaceObject(BMeshObject placedObject, Document document, BFoil foil, string name, ExclusiveMode mode)
            : base(document, foil, name, null, mode)
        {
            PlacedObject = placedObject;
        }

        public BMeshObject PlacedObject { get; private set; }

        /// <summary>
        /// The tools that place objects of a file category themselves.
        /// </summary>
        public static SpecializedToolTypeMap SpecializedToolTypes
        {
            get { return specializedToolTypes; }
        }
    }

    /// <summary>
    /// The tool type per file category; ToolPlaceObject for a category without a tool of its own.
    /// A registered type needs a constructor (Document, BFoil).
    /// </summary>
    public class SpecializedToolTypeMap
    {
        private readonly Dictionary<IFileTypeCategory, Type> types = new Dictionary<IFileTypeCategory, Type>();

        public Type this[IFileTypeCategory category]
        {
            get
            {
                Type type;
                return category != null && types.TryGetValue(category, out type) ? type : typeof(ToolPlaceObject);
            }
            set { types[category] = value; }
        }
    }
}

namespace Brivelin.CyCore.Tools.MultiCopy
{
    public class ToolMultiCopy : Tool
    {
        public ToolMultiCopy(Document document, BFoil foil)
            : base(document, foil)
        {
        }
    }
}
