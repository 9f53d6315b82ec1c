// Part of the stand-in for the Windows Runtime.
namespace Windows.Phone.UI.Input
{
	/// <summary>A press of the back button; setting <see cref="Handled"/> stops the default action (leaving the app).</summary>
	public sealed class BackPressedEventArgs
	{
		internal BackPressedEventArgs()
		{
		}

		public bool Handled { get; set; }
	}
}
