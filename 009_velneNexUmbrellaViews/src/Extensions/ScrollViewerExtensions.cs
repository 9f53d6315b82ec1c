using System.Threading;
using System.Threading.Tasks;
using Windows.UI.Xaml.Controls;

namespace velneNex.Umbrella.Views.Extensions
{
	/// <summary>
	/// Extensions to <see cref="ScrollViewer"/>.
	/// </summary>
	public static class ScrollViewerExtensions
	{
		/// <summary>
		/// Scrolls back to the start (top left, no zoom), without animation. Call it on the
		/// dispatcher of the scroll viewer.
		/// </summary>
		public static Task ResetScroll(this ScrollViewer scrollViewer, CancellationToken ct)
		{
			ct.ThrowIfCancellationRequested();

			scrollViewer.ChangeView(0, 0, 1f, true);

			return Task.CompletedTask;
		}
	}
}
