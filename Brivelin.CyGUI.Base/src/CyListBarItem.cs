namespace Brivelin.CyGUI.Base
{
	/// <summary>
	/// An item of a list bar, passed on by the list bar item events.
	/// </summary>
	public class CyListBarItem
	{
	}
}
