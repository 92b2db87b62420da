// Working replacement for Infragistics.Win (Appearance, ValueList, DefaultableBoolean and the shared
// enums), written on plain WinForms for this project; not the vendor's code.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
    /// <summary>A boolean that can also be left at its default.</summary>
    public enum DefaultableBoolean
    {
        Default,
        True,
        False
    }

    public enum UIElementBorderStyle
    {
        Default,
        None
    }

    public enum TextTrimming
    {
        Default,
        EllipsisCharacter
    }

    public enum ToolTipDisplayStyle
    {
        Default,
        Office2007
    }

    public enum ToolTipImage
    {
        Default,
        None,
        Custom
    }

    /// <summary>
    /// Look of an element. Image is an Image, an int index into the owner's image list or a string
    /// key in it.
    /// </summary>
    public class Appearance
    {
        private object image;
        private TextTrimming textTrimming;

        public object Image
        {
            get { return image; }
            set { image = value; OnChanged(); }
        }

        public TextTrimming TextTrimming
        {
            get { return textTrimming; }
            set { textTrimming = value; OnChanged(); }
        }

        internal event EventHandler Changed;

        private void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Turns an Image value (Image, index or key) into an image of the list.</summary>
        internal static Image ResolveImage(object image, ImageList imageList)
        {
            if (image is Image direct)
                return direct;
            if (imageList == null)
                return null;
            if (image is int index)
                return index >= 0 && index < imageList.Images.Count ? imageList.Images[index] : null;
            if (image is string key && key.Length > 0)
                return imageList.Images.ContainsKey(key) ? imageList.Images[key] : null;
            return null;
        }
    }

    /// <summary>A list of value/text pairs, e.g. the items of a combo box tool.</summary>
    public class ValueList
    {
        private int selectedIndex = -1;

        public ValueList()
        {
            ValueListItems = new ValueListItemsCollection(this);
        }

        /// <summary>The designer passes an id; it has no meaning here.</summary>
        public ValueList(int key) : this()
        {
        }

        public ValueListItemsCollection ValueListItems { get; }

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                if (selectedIndex == value)
                    return;
                selectedIndex = value;
                OnChanged();
            }
        }

        internal event EventHandler Changed;

        internal void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class ValueListItem
    {
        public object DataValue { get; set; }

        public string DisplayText { get; set; }

        public override string ToString()
        {
            return DisplayText ?? (DataValue == null ? string.Empty : DataValue.ToString());
        }
    }

    public class ValueListItemsCollection : IEnumerable<ValueListItem>
    {
        private readonly List<ValueListItem> items = new List<ValueListItem>();
        private readonly ValueList owner;

        internal ValueListItemsCollection(ValueList owner)
        {
            this.owner = owner;
        }

        public int Count
        {
            get { return items.Count; }
        }

        public ValueListItem this[int index]
        {
            get { return items[index]; }
        }

        public ValueListItem Add(ValueListItem item)
        {
            items.Add(item);
            owner.OnChanged();
            return item;
        }

        public void Clear()
        {
            items.Clear();
            owner.SelectedIndex = -1;
            owner.OnChanged();
        }

        internal int IndexOf(ValueListItem item)
        {
            return items.IndexOf(item);
        }

        public IEnumerator<ValueListItem> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>Places docked controls of this replacement next to the form's MDI client area.</summary>
    internal static class MdiClientOrder
    {
        /// <summary>
        /// Moves the control to the front of its parent's z-order. WinForms docks the controls from
        /// the back to the front and gives the MdiClient the space left at the end, so the control
        /// is docked innermost: right beside the client area, inside the menus, toolbars and
        /// status bar.
        /// </summary>
        public static void DockInnermost(Control control)
        {
            control.BringToFront();
        }
    }
}
