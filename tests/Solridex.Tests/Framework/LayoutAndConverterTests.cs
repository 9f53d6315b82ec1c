using velneNex.Umbrella.Views.Converters;
using velneNex.Umbrella.Views.Panels;
using velneNex.Umbrella.Views.Panels.Strategies;
using Windows.Foundation;
using Windows.UI.Xaml.Controls;
using Xunit;

namespace Solridex.Tests.Framework
{
	/// <summary>
	/// Views of the framework (part 009): a page layout and a number converter on plain input.
	/// </summary>
	public class LayoutAndConverterTests
	{
		/// <summary>
		/// A page with a tall title in a short window still lays out: the content gets no height
		/// instead of a negative one.
		/// </summary>
		[Fact]
		public void VariableHeaderPage_TallTitleInShortWindow_LaysOut()
		{
			var panel = new StrategyBasedPanel { Strategy = new VariableHeaderPageLayoutStrategy() };
			panel.Children.Add(new Border());
			panel.Children.Add(new Border());
			panel.Children.Add(new Border { Height = 120 });
			var content = new Border();
			panel.Children.Add(content);

			panel.Measure(new Size(480, 100));
			panel.Arrange(new Rect(0, 0, 480, 100));

			Assert.Equal(0d, content.RenderSize.Height);
		}

		/// <summary>
		/// A negative whole number is formatted like any other.
		/// </summary>
		[Fact]
		public void QuantityConverter_NegativeNumber_IsFormatted()
		{
			var converter = new FromQuantityToPrettyStringConverter();

			Assert.Equal("-3", converter.Convert(-3, typeof(string), null, "en-US"));
		}
	}
}
