/*
 * Attached properties that let an element capture its templated parent. Setting IsDiscoveryEnabled
 * to true binds InstanceValue once to the templated parent, and setting it to false clears it.
 * InstanceValue can also be set directly on any DependencyObject.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;

namespace velneNex.Umbrella.Components.Search.Views
{
	public static class TemplatedParent
	{
		public static readonly DependencyProperty InstanceValueProperty = DependencyProperty.RegisterAttached(
			"InstanceValue", typeof(object), typeof(TemplatedParent), new PropertyMetadata(null));
		
		public static void SetInstanceValue(DependencyObject element, object value)
		{
			element.SetValue(InstanceValueProperty, value);
		}

		public static object GetInstanceValue(DependencyObject element)
		{
			return element.GetValue(InstanceValueProperty);
		}

		private static readonly DependencyProperty IsDiscoveryEnabledProperty = DependencyProperty.RegisterAttached(
		"IsDiscoveryEnabled", typeof(bool), typeof(FrameworkElement), new PropertyMetadata(default(bool), OnIsDiscoveryEnabledChanged));

		private static void OnIsDiscoveryEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// The cast succeeds because the public setter only accepts a FrameworkElement, which
			// is also where SetBinding lives.
			var element = (FrameworkElement)d;

			if ((bool)e.NewValue)
			{
				// OneTime reads the templated parent when the binding resolves and does not follow
				// later changes.
				element.SetBinding(InstanceValueProperty, new global::Windows.UI.Xaml.Data.Binding { RelativeSource = new RelativeSource { Mode = RelativeSourceMode.TemplatedParent }, Mode = BindingMode.OneTime });
			}
			else
			{
				// ClearValue removes the binding along with any local value, so InstanceValue goes
				// back to its null default.
				element.ClearValue(InstanceValueProperty);
			}
		}

		public static bool GetIsDiscoveryEnabled(FrameworkElement presenter)
		{
			return (bool)presenter.GetValue(IsDiscoveryEnabledProperty);
		}

		public static void SetIsDiscoveryEnabled(FrameworkElement presenter, bool isEnabled)
		{
			presenter.SetValue(IsDiscoveryEnabledProperty, isEnabled);
		}
	}
}
