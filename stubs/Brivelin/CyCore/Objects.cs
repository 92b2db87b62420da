// Plain stand-in for the Brivelin.CyCore CAD framework (not rebuilt): keeps the state the program
// reads back and draws nothing. This file: the document's objects (groups, foils, view foils,
// viewpoints, meshes), their properties and the collections the program uses. Written for this
// project from the callers in Brivelin.CyApp.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Settings;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;

namespace Brivelin.CyCore
{
    /// <summary>
    /// What may be done with an object.
    /// </summary>
    [Flags]
    public enum Modifications
    {
        Move = 1,
        ViewPlaneAlignment = 2,
        XAxisAlignment = 4,
        YAxisAlignment = 8,
        ZAxisAlignment = 16,
        RenderPriority = 32,
        Copy = 64,
        Name = 128
    }

    public enum AxisType
    {
        Axis1,
        Axis2,
        Axis3
    }

    public interface IBaseObject
    {
        Guid ObjectGuid { get; }

        Document Document { get; }

        /// <summary>
        /// Objects with a higher priority are drawn over those with a lower one.
        /// </summary>
        int DrawingPriority { get; set; }

        Modifications AllowedModifications { get; }
    }

    /// <summary>
    /// An object of a document.
    /// </summary>
    public class BaseObject : IBaseObject
    {
        public BaseObject(Document document)
        {
            Document = document;
            ObjectGuid = Guid.NewGuid();
            Props = new ObjectProperties();
            AllowedModifications = Modifications.Move | Modifications.ViewPlaneAlignment | Modifications.XAxisAlignment
                | Modifications.YAxisAlignment | Modifications.ZAxisAlignment | Modifications.RenderPriority
                | Modifications.Copy | Modifications.Name;
        }

        public Guid ObjectGuid { get; private set; }

        public Document Document { get; private set; }

        public int DrawingPriority { get; set; }

        public Modifications AllowedModifications { get; set; }

        public ObjectProperties Props { get; private set; }

        public override string ToString()
        {
            return string.IsNullOrEmpty(Props.ObjectName) ? GetType().Name : Props.ObjectName;
        }
    }

    /// <summary>
    /// An object that holds others.
    /// </summary>
    public class BGroup : BaseObject
    {
        public BGroup(Document document)
            : base(document)
        {
            BaseObjectList = new BaseObjectCollList();
        }

        public BaseObjectCollList BaseObjectList { get; private set; }

        /// <summary>
        /// This group or the object with that id below it, or null.
        /// </summary>
        public BaseObject Find(Guid guid)
        {
            if (ObjectGuid == guid)
                return this;
            foreach (IBaseObject child in BaseObjectList)
            {
                BGroup group = child as BGroup;
                BaseObject found = group != null ? group.Find(guid) : (child.ObjectGuid == guid ? child as BaseObject : null);
                if (found != null)
                    return found;
            }
            return null;
        }
    }

    /// <summary>
    /// A plane in the document: an origin and a normal.
    /// </summary>
    public class WorkingPlane
    {
        public WorkingPlane()
        {
            Origin = new Vector3(0, 0, 0);
            Normal = new Vector3(0, 0, 1);
        }

        /// <summary>
        /// A copy of the plane.
        /// </summary>
        public WorkingPlane(WorkingPlane plane)
        {
            Origin = new Vector3(plane.Origin);
            Normal = new Vector3(plane.Normal);
        }

        public Vector3 Origin { get; set; }

        public Vector3 Normal { get; set; }
    }

    /// <summary>
    /// A layer of the document that objects are drawn on.
    /// </summary>
    public class BFoil : BGroup
    {
        public BFoil(Document document)
            : base(document)
        {
            WorkingPlane = new WorkingPlane();
        }

        public WorkingPlane WorkingPlane { get; set; }

        /// <summary>
        /// Whether the user can draw on it (false for internal and view foils).
        /// </summary>
        public bool IsSelectable { get; set; }
    }

    /// <summary>
    /// The document's own foil, holding its viewpoints.
    /// </summary>
    public class BFoilInternal : BFoil
    {
        public BFoilInternal(Document document)
            : base(document)
        {
            Props.ObjectName = "Internal";
        }
    }

    /// <summary>
    /// The foil of a view: the view's properties.
    /// </summary>
    public class BView : BFoil
    {
        public BView(IView view, Document document, string name, WorkingPlane workingPlane, BasePropertiesCollList properties)
            : base(document)
        {
            View = view;
            Props.ObjectName = name;
            WorkingPlane = workingPlane;
            Properties = properties ?? new BasePropertiesCollList(this, 0);
        }

        public IView View { get; private set; }

        public BasePropertiesCollList Properties { get; private set; }
    }

    public class BView2D : BView
    {
        public BView2D(IView view, Document document, string name, WorkingPlane workingPlane, BasePropertiesCollList properties)
            : base(view, document, name, workingPlane, properties)
        {
        }
    }

    /// <summary>
    /// A document object's name, shown in its dialog.
    /// </summary>
    public class ObjectProperties : BaseProperties
    {
        public string ObjectName { get; set; }
    }

    /// <summary>
    /// Properties that can be edited in a dialog of their own.
    /// </summary>
    public class BaseProperties : CyDialogObject
    {
        /// <summary>
        /// Shows the dialog (OK and Cancel) over the main window.
        /// </summary>
        public DialogResult ShowDialog()
        {
            return ShowDialog(Application.MDIWindow, DialogCreateFlags.AddDefaultButton | DialogCreateFlags.AddCancelButton);
        }
    }

    /// <summary>
    /// The property sets of an object.
    /// </summary>
    public class BasePropertiesCollList : List<BaseProperties>
    {
        public BasePropertiesCollList(object owner, int capacity)
            : base(capacity)
        {
            Owner = owner;
        }

        public object Owner { get; private set; }
    }

    public class LineProperties : BaseProperties
    {
        public LineProperties()
        {
            Color = Color.Black;
            Width = 0.25;
        }

        public Color Color { get; set; }

        public double Width { get; set; }
    }

    public class FillProperties : BaseProperties
    {
        public FillProperties()
        {
            Color = Color.LightGray;
        }

        public Color Color { get; set; }
    }
}

namespace Brivelin.CyCore.Views
{
    public class View2DProperties : ObjectProperties
    {
        public View2DProperties(bool sectionView)
        {
            SectionView = sectionView;
        }

        public double Scale { get; set; }

        public bool Exact3DObjects { get; set; }

        public bool Contour3DObjects { get; set; }

        public bool SectionHiddenLine { get; set; }

        public bool SectionView { get; set; }

        public LineProperties ClipLineProps { get; set; }

        public FillProperties ClipFillProps { get; set; }
    }

    public class View3DProperties : ObjectProperties
    {
    }
}

namespace Brivelin.CyCore.Graphics3D
{
    /// <summary>
    /// The foil of a 3D view; its visualisation settings are found among its properties.
    /// </summary>
    public class BView3D : BView
    {
        public BView3D(IView view, Document document, string name, WorkingPlane workingPlane, BasePropertiesCollList properties)
            : base(view, document, name, workingPlane, properties)
        {
        }

        public SunAndMoonData SunAndMoonProps
        {
            get { return Properties.OfType<SunAndMoonData>().FirstOrDefault(); }
        }

        public ViewSettings VisuProps
        {
            get { return Properties.OfType<ViewSettings>().FirstOrDefault(); }
        }

        public RaytraceSettings RaytraceProps
        {
            get { return Properties.OfType<RaytraceSettings>().FirstOrDefault(); }
        }

        public WalkthroughSettings WalkthroughProps
        {
            get { return Properties.OfType<WalkthroughSettings>().FirstOrDefault(); }
        }
    }

    /// <summary>
    /// A named camera position (eye and target) of a document.
    /// </summary>
    public class BViewPoint : BaseObject
    {
        public BViewPoint(Document document, Vector3 eye, Vector3 target)
            : base(document)
        {
            Eye = eye;
            Target = target;
        }

        public Vector3 Eye { get; set; }

        public Vector3 Target { get; set; }

        /// <summary>
        /// Shows the viewpoint's properties; after OK the viewpoint belongs to the document.
        /// </summary>
        public DialogResult ShowDialog(IWin32Window owner)
        {
            DialogResult result = Props.ShowDialog(owner, DialogCreateFlags.AddDefaultButton | DialogCreateFlags.AddCancelButton);
            BaseObjectCollList viewPoints = Document.InternalFoil.BaseObjectList;
            if (result == DialogResult.OK && !viewPoints.Contains(this))
                viewPoints.Add(this);
            return result;
        }
    }

    /// <summary>
    /// An object made from an object file.
    /// </summary>
    public class BMeshObject : BaseObject
    {
        public BMeshObject(Document document, string fileName)
            : base(document)
        {
            FileName = fileName;
            Props.ObjectName = System.IO.Path.GetFileNameWithoutExtension(fileName ?? string.Empty);
        }

        public string FileName { get; private set; }
    }
}

namespace Brivelin.CyCore.Collections
{
    public class BaseObjectCollList : List<IBaseObject>
    {
    }

    public class StringObjectPair
    {
        public StringObjectPair(string key, object value)
        {
            Key = key;
            Value = value;
        }

        public string Key { get; private set; }

        public object Value { get; private set; }
    }

    /// <summary>
    /// Objects by unique key, in the order they were added.
    /// </summary>
    public class StringObjectDictionary : IEnumerable<StringObjectPair>
    {
        private readonly List<StringObjectPair> pairs = new List<StringObjectPair>();

        public int Count
        {
            get { return pairs.Count; }
        }

        public bool ContainsKey(string key)
        {
            return pairs.Exists(p => p.Key == key);
        }

        public void Add(string key, object value)
        {
            if (ContainsKey(key))
                throw new ArgumentException("The key '" + key + "' is present already.", "key");
            pairs.Add(new StringObjectPair(key, value));
        }

        /// <summary>
        /// The object of that key, or null.
        /// </summary>
        public object GetByKey(string key)
        {
            StringObjectPair pair = pairs.Find(p => p.Key == key);
            return pair == null ? null : pair.Value;
        }

        public IEnumerator<StringObjectPair> GetEnumerator()
        {
            return pairs.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
