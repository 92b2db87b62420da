/*
 * Carries an UnRedoState, given at construction and settable later, plus an optional UnRedoInfo
 * string that stays null until set.
 */
using System;

namespace CyroLor
{
	public class UnRedoEventArgs : EventArgs
	{
		private UnRedoState _unRedoState;
		private string _unRedoInfo;

		public UnRedoEventArgs(UnRedoState unRedoState)
		{
			_unRedoState = unRedoState;
		}

		public UnRedoState UnRedoState
		{
			get { return _unRedoState; }
			set { _unRedoState = value; }
		}

		public string UnRedoInfo
		{
			get { return _unRedoInfo; }
			set { _unRedoInfo = value; }
		}
	}
}
