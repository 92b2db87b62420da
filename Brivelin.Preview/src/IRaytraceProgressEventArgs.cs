namespace Brivelin.Preview
{
	/// <summary>
	/// Raytrace progress data, as seen by the receivers of the progress event
	/// </summary>
	public interface IRaytraceProgressEventArgs
	{
		/// <summary>
		/// Flag indicating if the rendering operation should be aborted
		/// </summary>
		bool Abort { get; set; }

		/// <summary>
		/// The rendering progress, between 0.0 (0%) and 1.0 (100%)
		/// </summary>
		double Progress { get; set; }
	}
}
