using velneNex.Umbrella.Views.Behaviors;
using velneNex.Umbrella.Views.Converters;
using velneNex.Umbrella.Views.Panels;
using velneNex.Umbrella.Views.Panels.Strategies;
using Solridex.Presentation.Layout;
using Solridex.Views.Behaviors;
using Solridex.Views.Converters;
using Windows.Foundation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Xunit;

namespace Solridex.Tests.Framework
{
	/// <summary>
	/// Views of the framework (part 009): a page layout and a number converter on plain input;
	/// views of the app: a page state converter and a status bar style behavior.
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

		/// <summary>A tablet's page state gives the value set for it on the tablet.</summary>
		[Theory]
		[InlineData(PageState.Tablet | PageState.Landscape | PageState.Big, "tablet landscape")]
		[InlineData(PageState.Tablet | PageState.Portrait | PageState.Big, "tablet big")]
		[InlineData(PageState.Tablet | PageState.Portrait | PageState.Small, "tablet small")]
		public void PageStateConverter_TabletState_GivesTheTabletValue(PageState state, string expected)
		{
			var converter = new PageStateToCustomValueConverter
			{
				TabletLandscapeValue = "tablet landscape",
				TabletBigValue = "tablet big",
				TabletSmallValue = "tablet small",
				DefaultValue = "default",
			};

			Assert.Equal(expected, converter.Convert(state, typeof(object), null, "en-US"));
		}

		/// <summary>A status bar style behavior set to big when it attaches gives its element the big style.</summary>
		[Fact]
		public void StatusBarStyleBehavior_AttachedWhileBig_AppliesTheBigStyle()
		{
			var big = new Style();
			var behavior = new StatusBarPageStateStyleBehavior { SmallWithStatusBarStyle = new Style(), SmallWithoutStatusBarStyle = new Style(), BigStyle = big, IsSmall = false };
			var element = new Border();

			((IBehavior)behavior).AttachTo(element);

			Assert.Same(big, element.Style);
		}
	}
}
