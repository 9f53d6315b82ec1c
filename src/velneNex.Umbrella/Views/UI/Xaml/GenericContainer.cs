/*
 * Content control created by DataTemplateBuilder's XAML; setting TemplateId calls the builder
 * registered under that id and shows the element it returns.
 */
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Markup;

namespace velneNex.Umbrella.Views.UI.Xaml
{
	[Windows.UI.Xaml.Data.Bindable]
	public class GenericContainer : ContentControl
	{
		private int _templateId;

		public int TemplateId
		{
			get
			{
				return _templateId;
			}
			set
			{
				_templateId = value;
				Content = DataTemplateBuilder.GetTemplateBuilder(value)();
			}
		}
	}
}
