// Part of the stand-in for the Windows Runtime.
using System;
using System.Linq;
using Windows.UI.Xaml.Markup;

namespace Windows.UI.Xaml
{
	/// <summary>A set of property values applied to an element when it is given the style.</summary>
	[ContentProperty(Name = "Setters")]
	public sealed class Style : DependencyObject
	{
		public Style()
		{
		}

		public Style BasedOn { get; set; }

		public SetterBaseCollection Setters { get; } = new SetterBaseCollection();

		internal void ApplyTo(DependencyObject target)
		{
			BasedOn?.ApplyTo(target);
			foreach (var setter in Setters.OfType<Setter>())
			{
				if (setter.Property != null && !(target is FrameworkElement fe && fe.HasLocalValue(setter.Property))) target.SetValue(setter.Property, setter.Value);
			}
		}
	}
}
