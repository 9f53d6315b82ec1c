/*
 * Pairs a Types string with a DataTemplate; content written in XAML goes into DataTemplate through
 * ContentProperty.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Markup;

using velneNex.Umbrella.Views.Activities;

namespace velneNex.Umbrella.Views
{
	[ContentProperty(Name = "DataTemplate")]
	public class MatchType 
	{
		public string Types
		{
			get;
			set;
		}

		public DataTemplate DataTemplate 
		{
			get; 
			set; 
		}
	}
}
