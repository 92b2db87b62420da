namespace Brivelin.CyGUI.Base
{
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// The placement of a form: its normal bounds, its window state and whether it is shown.
	/// </summary>
	public class CyFormProps
	{
		/// <summary>
		/// No placement: a form given these keeps its own.
		/// </summary>
		public static readonly CyFormProps Empty = new CyFormProps();

		public Rectangle Bounds;
		public FormWindowState WindowState = FormWindowState.Normal;
		public bool Visible = true;

		public bool IsEmpty
		{
			get
			{
				return Bounds.IsEmpty;
			}
		}
	}

	/// <summary>
	/// A form's placement that can be read and set as a whole.
	/// </summary>
	public interface ICyPersistFormProps
	{
		CyFormProps FormProps { get; set; }

		/// <summary>
		/// Places a form that is recreated without being shown.
		/// </summary>
		void OnInvisibleRecreation();
	}
}
