namespace Brivelin.CyGUI.Base
{
	using System.Windows.Forms;

	/// <summary>
	/// A child window of the main window that shows no graphic view, such as a plug-in's own view.
	/// </summary>
	public class CyBaseChild : Form
	{
	}

	/// <summary>
	/// The window in which a running tool shows its options.
	/// </summary>
	public class ToolOptionsWindow : Form
	{
	}
}
