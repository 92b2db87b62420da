namespace Brivelin.CyGUI.Base
{
    using System;

	/// <summary>
	/// Event arguments of ImageChanged event.
	/// </summary>
	public class ImageChangedEventArgs : EventArgs
	{
		#region Private fields

		/// <summary>
		/// Holds the new visual state only; which item changed comes from the event sender.
		/// </summary>
		private ListBarItemState m_State;

		#endregion // Private fields

		#region Public constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		public ImageChangedEventArgs() 
        {
			// Normal is the fallback when no state is passed, matching an unselected, unhovered
			// item.
			m_State = ListBarItemState.Normal;
		}		

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="itemState">An item state.</param>	
		public ImageChangedEventArgs(ListBarItemState itemState) 
        {
			m_State = itemState;
		}

		#endregion // Public constructors
		
		#region Public properties

		/// <summary>
		/// An item state.
		/// </summary>
		public ListBarItemState State
		{
			get {
                return m_State; 
            }
		}

		#endregion // Public properties
	}
}
