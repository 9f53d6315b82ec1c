// Part of the stand-in for the Windows Runtime.
namespace Windows.UI.Xaml.Hosting
{
	/// <summary>Hands out the composition layer behind an element. Only its namespace is used: LoadingIndicator and ImageEx import it.</summary>
	public static class ElementCompositionPreview
	{
	}
}
