// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml
{
	/// <summary>Default value and change callback of a <see cref="DependencyProperty"/>.</summary>
	public class PropertyMetadata
	{
		public PropertyMetadata(object defaultValue)
		{
			DefaultValue = defaultValue;
		}

		public PropertyMetadata(object defaultValue, PropertyChangedCallback propertyChangedCallback)
		{
			DefaultValue = defaultValue;
			PropertyChangedCallback = propertyChangedCallback;
		}

		public object DefaultValue { get; }

		public PropertyChangedCallback PropertyChangedCallback { get; }

		public static PropertyMetadata Create(object defaultValue) => new PropertyMetadata(defaultValue);

		public static PropertyMetadata Create(object defaultValue, PropertyChangedCallback propertyChangedCallback) => new PropertyMetadata(defaultValue, propertyChangedCallback);
	}
}
