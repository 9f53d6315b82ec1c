using velneNex.Umbrella.Extensions;
using System;
using Windows.UI.Xaml;

namespace velneNex.Umbrella.Views.Behaviors
{
	/// <summary>
	/// Represents a behavior that may be attached to any <see cref="FrameworkElement"/>.
	/// </summary>
	public interface IBehavior
	{
		/// <summary>
		/// Gets or sets the datacontext of the behavior.
		/// </summary>
		object DataContext
		{
			get;
			set;
		}

		/// <summary>
		/// Attaches the current behavior to the specified element.
		/// </summary>
		/// <param name="associatedObject">The element the current behavior has to be attached to.</param>
		/// <returns>A disposable that allows to stop the element attachment.</returns>
		IDisposable AttachTo(FrameworkElement associatedObject);
	}

	/// <summary>
	/// Empty base kept only for compatibility; behaviors in collections derive from the generic
	/// BehaviorBase instead.
	/// </summary>
	[LegacyAttribute("NV0041")]
	public abstract class BehaviorBase : DependencyObject
	{

	}
}
