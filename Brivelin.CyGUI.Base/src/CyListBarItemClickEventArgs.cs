namespace Brivelin.CyGUI.Base
{
    using System;
    using System.Windows.Forms;

	/// <summary>
	/// Event arguments of ListBarItem Click event.
	/// </summary>
	public class CyListBarItemClickEventArgs : EventArgs
	{
		#region Private fields

		/// <summary>
		/// Neither field has a setter; the item and button are fixed once the event is raised.
		/// </summary>
		private CyListBarItem m_ListBarItem;
		private MouseButtons m_Button;

		#endregion // Private fields

		#region Public constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		public CyListBarItemClickEventArgs() 
        {
			m_ListBarItem = null;
			// With no button given, Left is assumed, so handlers treat a default-built event as a
			// left click.
			m_Button = MouseButtons.Left;
		}


		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="listBarItem">Target ListBarItem.</param>	
		/// <param name="button">Mouse button.</param>	
		public CyListBarItemClickEventArgs(CyListBarItem listBarItem, MouseButtons button) 
        {
			m_ListBarItem = listBarItem;
			// Stored as passed; MouseButtons is a flags enum, so a combined value is kept whole.
			m_Button = button;
		}

		#endregion // Public constructors
		
		#region Public properties

		/// <summary>
		/// Target ListBarItem.
		/// </summary>
		public CyListBarItem ListBarItem
		{
			get {
                return m_ListBarItem; 
            }
		}

	    /// <summary>
		/// Mouse button.
		/// </summary>
		public MouseButtons Button
		{
			get {
                return m_Button; 
            }
		}

		#endregion // Public properties
	}
}
