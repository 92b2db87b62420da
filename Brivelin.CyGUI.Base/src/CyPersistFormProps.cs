namespace Brivelin.CyGUI.Base
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Microsoft.Win32;

	/// <summary>
	/// Keeps a form's placement: it applies the initial placement when the form loads and, when
	/// persistent, restores the placement saved under its key and saves it again when the form
	/// closes (in the user's registry).
	/// </summary>
	public class CyPersistFormProps : ICyPersistFormProps
	{
		/// <summary>
		/// What is kept: the main window's placement, or a child window's position.
		/// </summary>
		public enum PersistType
		{
			MDIParentProps,
			Position
		}

		private const string RegistryPath = @"Software\Brivelin\CyGUI\FormProps\";

		private readonly Form m_Form;
		private readonly PersistType m_Type;
		private readonly Rectangle m_Area;
		private readonly string m_Key;
		private CyFormProps m_InitialProps;

		public CyPersistFormProps(Form form, PersistType type, CyFormProps initialProps, Rectangle area)
			: this(form, type, initialProps, area, false, null)
		{
		}

		/// <param name="area">The area the form must lie in; a restored placement outside it is
		/// ignored. Empty: no limit.</param>
		/// <param name="persistent">Whether the placement is saved under key and restored from it.</param>
		public CyPersistFormProps(Form form, PersistType type, CyFormProps initialProps, Rectangle area,
			bool persistent, string key)
		{
			m_Form = form;
			m_Type = type;
			m_Area = area;
			m_Key = persistent ? key : null;
			m_InitialProps = initialProps;
			if (m_Key != null)
			{
				m_InitialProps = Read() ?? initialProps;
				m_Form.FormClosed += new FormClosedEventHandler(Form_FormClosed);
			}
			m_Form.Load += new EventHandler(Form_Load);
		}

		public CyFormProps FormProps
		{
			get
			{
				CyFormProps props = new CyFormProps();
				props.Bounds = m_Form.WindowState == FormWindowState.Normal ? m_Form.Bounds : m_Form.RestoreBounds;
				props.WindowState = m_Form.WindowState;
				props.Visible = m_Form.Visible;
				return props;
			}
			set
			{
				Apply(value);
			}
		}

		public void OnInvisibleRecreation()
		{
			Apply(m_InitialProps);
		}

		private void Form_Load(object sender, EventArgs e)
		{
			Apply(m_InitialProps);
		}

		private void Apply(CyFormProps props)
		{
			if (props == null || props.IsEmpty)
				return;
			if (!m_Area.IsEmpty && !m_Area.IntersectsWith(props.Bounds))
				return;
			m_Form.WindowState = FormWindowState.Normal;
			m_Form.StartPosition = FormStartPosition.Manual;
			if (m_Type == PersistType.Position)
				m_Form.Location = props.Bounds.Location;
			m_Form.Bounds = props.Bounds;
			m_Form.WindowState = props.WindowState;
		}

		private CyFormProps Read()
		{
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryPath + m_Key))
			{
				if (key == null)
					return null;
				CyFormProps props = new CyFormProps();
				props.Bounds = new Rectangle((int)key.GetValue("X", 0), (int)key.GetValue("Y", 0),
					(int)key.GetValue("Width", 0), (int)key.GetValue("Height", 0));
				props.WindowState = (FormWindowState)(int)key.GetValue("WindowState", 0);
				return props;
			}
		}

		private void Form_FormClosed(object sender, FormClosedEventArgs e)
		{
			CyFormProps props = FormProps;
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryPath + m_Key))
			{
				key.SetValue("X", props.Bounds.X);
				key.SetValue("Y", props.Bounds.Y);
				key.SetValue("Width", props.Bounds.Width);
				key.SetValue("Height", props.Bounds.Height);
				// A minimized window comes back in its normal state.
				key.SetValue("WindowState", (int)(props.WindowState == FormWindowState.Minimized ? FormWindowState.Normal : props.WindowState));
			}
		}
	}
}
