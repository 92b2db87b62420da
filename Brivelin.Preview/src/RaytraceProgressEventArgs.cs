using System;
using System.Runtime.InteropServices;

namespace Brivelin.Preview
{
	/// <summary>
	/// This class extends the System.EventArgs class to add raytrace-specific variables
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public class RaytraceProgressEventArgs : EventArgs, IRaytraceProgressEventArgs
	{
		/// <summary>
		/// Abort is only a request: the renderer must read this flag back after raising the event,
		/// so setting it has effect only while the same instance is still being checked.
		/// </summary>
		private bool abort;
		private double progress;

		/// <summary>
		/// Constructor, resets the abort flag and the progress
		/// </summary>
		public RaytraceProgressEventArgs() : base()
		{
			this.abort = false;
			this.progress = 0.0;
		}

		/// <summary>
		/// Flag indicating if the rendering operation should be aborted
		/// </summary>
		public bool Abort
		{
			get
			{
				return this.abort;
			}
			set
			{
				this.abort = value;
			}
		}
		/// <summary>
		/// The rendering progress, between 0.0 (0%) and 1.0 (100%)
		/// </summary>
		public double Progress
		{
			get
			{
				return this.progress;
			}
			set
			{
				// No clamping is done here, so values outside 0.0 to 1.0 are stored as given.
				this.progress = value;
			}
		}
	}
}
