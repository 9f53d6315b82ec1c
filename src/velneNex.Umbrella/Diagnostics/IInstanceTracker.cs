namespace velneNex.Umbrella.Diagnostics
{
	/// <summary>
	/// Keeps track of instances (such as UI elements) to find the ones that are never collected.
	/// </summary>
	public interface IInstanceTracker
	{
		void TrackInstance(object instance, string tag);
	}
}
