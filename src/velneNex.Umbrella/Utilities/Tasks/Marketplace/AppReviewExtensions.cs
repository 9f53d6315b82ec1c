/*
 * Adapts the token-based methods of IAppReview to IAsyncValue results, with AsyncValue.FromTask
 * supplying each CancellationToken. All three are hidden from editor completion and carry the
 * Legacy attribute.
 */
using System.ComponentModel;
using System.Reactive;
using velneNex.Umbrella;

namespace velneNex.Umbrella.Utilities.Tasks.Marketplace
{
	public static class AppReviewExtensions
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Legacy("NV0044")]
		public static IAsyncValue<Unit> ReviewAsync(this IAppReview appReview, bool setAsRated = true)
		{
			// setAsRated defaults to true and is passed through unchanged.
			return AsyncValue.FromTask(ct => appReview.Review(ct, setAsRated));
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Legacy("NV0044")]
		public static IAsyncValue<bool?> TryReviewAsync(this IAppReview appReview)
		{
			return AsyncValue.FromTask(ct => appReview.TryReview(ct));
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Legacy("NV0044")]
		public static IAsyncValue<Unit> ResetCountAsync(this IAppReview appReview)
		{
			return AsyncValue.FromTask(ct => appReview.ResetCount(ct));
		}
	}
}
