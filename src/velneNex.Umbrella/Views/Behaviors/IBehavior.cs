/*
 * Attaches a behavior to a FrameworkElement and returns an IDisposable for that attachment.
 */
namespace velneNex.Umbrella.Views.Behaviors
{
	using System;
	using Windows.UI.Xaml;

	public interface IBehavior
	{
		IDisposable AttachTo(FrameworkElement associatedObject);
	}
}
