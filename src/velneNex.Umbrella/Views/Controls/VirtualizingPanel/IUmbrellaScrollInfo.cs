using Windows.UI.Xaml.Controls;

namespace velneNex.Umbrella.Views.Controls.VirtualizingPanel
{
	/// <summary>
	/// A panel that scrolls its own content inside a scroll viewer (its scroll owner): it gives the
	/// extent of its content and the viewport, and takes the offsets to show.
	/// </summary>
	public interface IUmbrellaScrollInfo
	{
		bool CanHorizontallyScroll { get; set; }

		bool CanVerticallyScroll { get; set; }

		double ExtentWidth { get; }

		double ExtentHeight { get; }

		double ViewportWidth { get; }

		double ViewportHeight { get; }

		double HorizontalOffset { get; }

		double VerticalOffset { get; }

		ScrollViewer ScrollOwner { get; }

		void SetHorizontalOffset(double offset);

		void SetVerticalOffset(double offset);
	}
}
