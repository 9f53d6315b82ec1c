// Part of the stand-in for the Windows Runtime.
namespace Windows.UI.Core.AnimationMetrics
{
	/// <summary>The kinds of animation the system's animation metrics describe. Only its namespace is used: LoadingIndicator imports it.</summary>
	public enum AnimationEffect
	{
	}
}
