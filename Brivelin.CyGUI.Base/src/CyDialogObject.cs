namespace Brivelin.CyGUI.Base
{
	using System;
	using System.Collections.Generic;
	using System.Reflection;
	using System.Windows.Forms;

	/// <summary>
	/// How a dialog object's dialog is built.
	/// </summary>
	[Flags]
	public enum DialogCreateFlags
	{
		None = 0,
		AddDefaultButton = 1,
		AddCancelButton = 2,
		AddHelpButton = 4,
		SetUpdatable = 8,
		LoadValues = 16
	}

	/// <summary>
	/// Data that is edited in a dialog of its own. The dialog has a page per public property whose
	/// value is itself a dialog object (or a single page for the object), each with a property grid.
	/// Values are edited in place; Cancel puts back the values the pages had when it opened.
	/// </summary>
	public class CyDialogObject
	{
		public DialogResult ShowDialog(IWin32Window owner, DialogCreateFlags flags)
		{
			return ShowDialog(owner, flags, 0);
		}

		public virtual DialogResult ShowDialog(IWin32Window owner, DialogCreateFlags flags, int page)
		{
			List<object> pages = new List<object>();
			foreach (PropertyInfo property in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (typeof(CyDialogObject).IsAssignableFrom(property.PropertyType) && property.GetIndexParameters().Length == 0)
					pages.Add(property.GetValue(this, null));
			}
			if (pages.Count == 0)
				pages.Add(this);

			List<Action> undo = new List<Action>();
			using (Form dialog = new Form())
			{
				dialog.Name = "CyDialogObject";
				dialog.Text = GetType().Name;
				dialog.StartPosition = FormStartPosition.CenterParent;
				dialog.ShowInTaskbar = false;
				TabControl tabs = new TabControl();
				tabs.Dock = DockStyle.Fill;
				foreach (object pageObject in pages)
				{
					undo.Add(Snapshot(pageObject));
					TabPage tabPage = new TabPage(pageObject.GetType().Name);
					PropertyGrid grid = new PropertyGrid();
					grid.Dock = DockStyle.Fill;
					grid.SelectedObject = pageObject;
					tabPage.Controls.Add(grid);
					tabs.TabPages.Add(tabPage);
				}
				tabs.SelectedIndex = Math.Max(0, Math.Min(page, pages.Count - 1));
				dialog.Controls.Add(tabs);

				FlowLayoutPanel buttons = new FlowLayoutPanel();
				buttons.Dock = DockStyle.Bottom;
				buttons.FlowDirection = FlowDirection.RightToLeft;
				buttons.AutoSize = true;
				if ((flags & DialogCreateFlags.AddCancelButton) != 0)
					dialog.CancelButton = AddButton(buttons, "Cancel", DialogResult.Cancel);
				if ((flags & DialogCreateFlags.AddDefaultButton) != 0)
					dialog.AcceptButton = AddButton(buttons, "OK", DialogResult.OK);
				dialog.Controls.Add(buttons);

				DialogResult result = dialog.ShowDialog(owner);
				if (result != DialogResult.OK)
				{
					foreach (Action restore in undo)
						restore();
				}
				return result;
			}
		}

		private static Button AddButton(FlowLayoutPanel panel, string text, DialogResult result)
		{
			Button button = new Button();
			button.Text = text;
			button.DialogResult = result;
			panel.Controls.Add(button);
			return button;
		}

		// Returns what puts back the current values of the object's writable properties.
		private static Action Snapshot(object target)
		{
			List<KeyValuePair<PropertyInfo, object>> values = new List<KeyValuePair<PropertyInfo, object>>();
			foreach (PropertyInfo property in target.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0)
					values.Add(new KeyValuePair<PropertyInfo, object>(property, property.GetValue(target, null)));
			}
			return delegate
			{
				foreach (KeyValuePair<PropertyInfo, object> value in values)
					value.Key.SetValue(target, value.Value, null);
			};
		}
	}
}
