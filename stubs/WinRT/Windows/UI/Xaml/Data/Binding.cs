// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Data
{
	/// <summary>Ties a target property to a source property found by path (from Source, or from the target's DataContext).</summary>
	public class Binding : BindingBase
	{
		public Binding()
		{
		}

		public PropertyPath Path { get; set; }

		public object Source { get; set; }

		public BindingMode Mode { get; set; } = BindingMode.OneWay;

		public IValueConverter Converter { get; set; }

		public object ConverterParameter { get; set; }

		public string ConverterLanguage { get; set; } = string.Empty;

		public RelativeSource RelativeSource { get; set; }

		public string ElementName { get; set; }

		public UpdateSourceTrigger UpdateSourceTrigger { get; set; }

		public object FallbackValue { get; set; }

		public object TargetNullValue { get; set; }
	}
}
