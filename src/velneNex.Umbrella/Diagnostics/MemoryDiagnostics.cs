namespace velneNex.Umbrella.Diagnostics
{
	/// <summary>
	/// Memory diagnostics of the application. Instance tracking is off while no tracker is set.
	/// </summary>
	public static class MemoryDiagnostics
	{
		/// <summary>
		/// The tracker that receives the instances marked for tracking; null when tracking is off.
		/// </summary>
		public static IInstanceTracker InstanceTracker { get; set; }
	}
}
