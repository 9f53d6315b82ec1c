using Windows.UI.Xaml;
using Windows.UI.Xaml.Markup;

namespace velneNex.Umbrella.Views.Localization
{
	/// <summary>
	/// Localized string holder.
	/// </summary>
	[ContentProperty(Name = "Value")]
	public class LocalizedString : DependencyObject
	{
		/// <summary>
		/// The value of the dependency property
		/// </summary>
		public static readonly DependencyProperty ValueProperty =
			DependencyProperty.RegisterAttached("Value", typeof(string), typeof(LocalizedString), new PropertyMetadata(null));

		/// <summary>
		/// The scope of the dependency property
		/// </summary>
		public static readonly DependencyProperty ScopeProperty =
			DependencyProperty.RegisterAttached("Scope", typeof(string), typeof(LocalizedString), new PropertyMetadata(null));

		/// <summary>
		/// Gets or sets the value.
		/// </summary>
		/// <value>
		/// The value.
		/// </value>
		public string Value
		{
			// Both values default to null.
			get { return (string)GetValue(ValueProperty); }
			set { SetValue(ValueProperty, value); }
		}

		/// <summary>
		/// Gets or sets the scope.
		/// </summary>
		public string Scope
		{
			get { return (string)GetValue(ScopeProperty); }
			set { SetValue(ScopeProperty, value); }
		}

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>
		/// A string that represents the current object.
		/// </returns>
		public override string ToString()
		{
			// Returns null when Value is unset, so string formatting shows nothing.
			return Value;
		}
	}
}
