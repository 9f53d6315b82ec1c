// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Controls
{
	/// <summary>Chooses a DataTemplate for an item; subclasses override SelectTemplateCore.</summary>
	public class DataTemplateSelector
	{
		public DataTemplateSelector()
		{
		}

		public DataTemplate SelectTemplate(object item, DependencyObject container) => SelectTemplateCore(item, container);

		public DataTemplate SelectTemplate(object item) => SelectTemplateCore(item);

		protected virtual DataTemplate SelectTemplateCore(object item, DependencyObject container) => SelectTemplateCore(item);

		protected virtual DataTemplate SelectTemplateCore(object item) => null;
	}
}
