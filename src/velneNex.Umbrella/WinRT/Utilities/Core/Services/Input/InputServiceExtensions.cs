using System.Diagnostics.CodeAnalysis;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation;
using Windows.Foundation;

namespace velneNex.Umbrella.WinRT.Utilities.Core.Services.Input
{
	/// <summary>
	/// Extensions for the input service.
	/// </summary>
	public static class InputServiceExtensions
	{
		/// <summary>
		/// Gets the last known pointer position. 
		/// </summary>
		/// <param name="inputService">The InputService.</param>
		/// <returns>The Point value.</returns>
		[SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Acceptable complexity.")]
		public static IAsyncValue<Point> LaskKnownPointerPosition(this IInputService inputService)
		{
			// Passes the input service's pointer position through as an async value, with no
			// caching or default.
			return inputService.PointerPosition().AsAsyncValue();
		}
	}
}
