/*
 * Attached properties that push a ScrollMode both onto the element itself, as the ScrollViewer
 * attached property, and onto the first ScrollViewer found among its descendants. The work happens
 * only in the change callbacks, so setting Disabled, which equals the default, changes nothing.
 * The descendant is looked up when the value changes; if none exists then, only the element itself
 * receives the mode.
 */
using System.Diagnostics.CodeAnalysis;
using System.Reactive.Linq;
using velneNex.Umbrella.Views.Behaviors;
using velneNex.Umbrella.Views.Extensions;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using velneNex.Umbrella.Presentation.Extensions;
using velneNex.Umbrella.Extensions;

namespace ApplicationFramework.Behaviors
{
	/// <summary>
	/// A behavior that provides a way to dynamically set the value of the attached properties
	/// used to control the scrolling behavior of UIElements backed by a ScrollViewer.
	/// </summary>
	public static class ForceScrollModeBehavior
	{
		/// <summary>
		/// VerticalScrollMode attached dependency property. 
		/// </summary>
		public static readonly DependencyProperty VerticalScrollModeProperty =
			DependencyProperty.RegisterAttached("VerticalScrollMode", typeof(ScrollMode), typeof(ForceScrollModeBehavior), new PropertyMetadata(ScrollMode.Disabled, OnVerticalScrollModeChanged));

		public static ScrollMode GetVerticalScrollMode(FrameworkElement obj)
		{
			return (ScrollMode)obj.GetValue(VerticalScrollModeProperty);
		}

		public static void SetVerticalScrollMode(FrameworkElement obj, ScrollMode value)
		{
			obj.SetValue(VerticalScrollModeProperty, value);
		}

		private static void OnVerticalScrollModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// NewValue is a boxed ScrollMode; the nullable cast yields null only for a value that
			// isn't one, which the HasValue check skips.
			var scrollMode = e.NewValue as ScrollMode?;
			if (scrollMode.HasValue)
			{
				// Sets the value twice: on the element for templates that read the attached
				// property from it, and directly on the inner ScrollViewer found below.
				d?.SetValue(ScrollViewer.VerticalScrollModeProperty, scrollMode);
				d?.FindFirstChild<ScrollViewer>(includeAllDescendents: true)?.SetValue(ScrollViewer.VerticalScrollModeProperty, scrollMode);
			}
		}

		/// <summary>
		/// HorizontalScrollMode attached dependency property. 
		/// </summary>
		public static readonly DependencyProperty HorizontalScrollModeProperty =
			DependencyProperty.RegisterAttached("HorizontalScrollMode", typeof(ScrollMode), typeof(ForceScrollModeBehavior), new PropertyMetadata(ScrollMode.Disabled, OnHorizontalScrollModeChanged));

		public static ScrollMode GetHorizontalScrollMode(FrameworkElement obj)
		{
			return (ScrollMode)obj.GetValue(HorizontalScrollModeProperty);
		}

		public static void SetHorizontalScrollMode(FrameworkElement obj, ScrollMode value)
		{
			obj.SetValue(HorizontalScrollModeProperty, value);
		}

		/// <summary>
		/// Mirrors OnVerticalScrollModeChanged for the horizontal axis.
		/// </summary>
		private static void OnHorizontalScrollModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var scrollMode = e.NewValue as ScrollMode?;
			if (scrollMode.HasValue)
			{
				d?.SetValue(ScrollViewer.HorizontalScrollModeProperty, scrollMode);
				d?.FindFirstChild<ScrollViewer>(includeAllDescendents: true)?.SetValue(ScrollViewer.HorizontalScrollModeProperty, scrollMode);
			}
		}
	}
}
