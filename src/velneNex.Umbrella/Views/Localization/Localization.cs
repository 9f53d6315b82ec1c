using System;
using Windows.UI.Xaml;

namespace velneNex.Umbrella.Views.Localization
{
	/// <summary>
	/// Localized resource holder.
	/// <para/>
	/// It enables the use of the <see cref="LocalizationSourceBehavior"/> from XAML.
	/// </summary>
	public static class Localization
	{
		/// <summary>
		/// A single observer reports key changes for every element that has the property.
		/// </summary>
		private static readonly DependencyPropertyObserver<string> KeyObserver = new DependencyPropertyObserver<string>();

		/// <summary>
		/// The expression gives the property name to the factory; the default key is null.
		/// </summary>
		public static readonly DependencyProperty KeyProperty = DependencyPropertyFactory.RegisterAttached(() => KeyProperty, default(string), KeyObserver);

		public static IObservable<DependencyPropertyChanged<string>> KeyObservable { get { return KeyObserver; } }

		public static void SetKey(DependencyObject obj, string value)
		{
			obj.SetValue(KeyProperty, value);
		}

		public static string GetKey(DependencyObject obj)
		{
			// Returns null for an unset or non-string value.
			return obj.GetValue(KeyProperty) as string;
		}
	}
}
