namespace Brivelin.CyGUI.Base
{
    using System;

	/// <summary>
	/// Event arguments of ListBarItem event.
	/// </summary>
	public class CyListBarItemEventArgs : EventArgs
	{
		#region Private fields


		/// <summary>
		/// Set only by a constructor and exposed read-only, so handlers all see the same item for
		/// one event.
		/// </summary>
		private CyListBarItem m_ListBarItem;

		#endregion // Private fields

		#region Public constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		public CyListBarItemEventArgs() 
        {
			// Left null here, so handlers must check ListBarItem before using it.
			m_ListBarItem = null;
		}		

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="listBarItem">Target ListBarItem.</param>	
		public CyListBarItemEventArgs(CyListBarItem listBarItem) 
        {
			m_ListBarItem = listBarItem;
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

		#endregion // Public properties
	}
}
