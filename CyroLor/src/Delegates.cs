namespace CyroLor {
	/// <summary>Called when loading or saving a scene has finished.</summary>
	public delegate void LoadingFinishedFunc(object sender, LoadingFinishedEventArgs e);

	/// <summary>Called when the progress of loading a scene has changed.</summary>
	public delegate void LoadingProgressChangedFunc(object sender, LoadingProgressChangedEventArgs e);

	/// <summary>Called when the status text has changed.</summary>
	public delegate void StatusTextChangedFunc(object sender, StatusTextChangedEventArgs e);

	/// <summary>Called when the undo or redo list has changed.</summary>
	public delegate void UnRedoChangedFunc(object sender, UnRedoEventArgs e);
}
