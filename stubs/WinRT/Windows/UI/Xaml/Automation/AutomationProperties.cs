// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Automation
{
	/// <summary>Attached properties that describe an element to assistive technology.</summary>
	public static class AutomationProperties
	{
		public static DependencyProperty NameProperty { get; } = DependencyProperty.RegisterAttached("Name", typeof(string), typeof(AutomationProperties), new PropertyMetadata(string.Empty));

		public static string GetName(DependencyObject element) => (string)element.GetValue(NameProperty);

		public static void SetName(DependencyObject element, string value) => element.SetValue(NameProperty, value);
	}
}
