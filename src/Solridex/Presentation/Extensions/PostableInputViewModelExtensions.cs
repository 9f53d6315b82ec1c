/*
 * Adds posting helpers to view models that expose a ContentToPost stream. The helpers read the
 * current text, post it trimmed, reset it to an empty string on success and observe whether
 * postable text is present.
 */
using JetBrains.Annotations;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;
using velneNex.Umbrella.Presentation.Light;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Solridex.Business.Contracts;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using Solridex.Presentation.Pages.Comments;

namespace Solridex.Presentation.Extensions
{
	public static class PostableInputViewModelExtensions
	{
		/// <summary>
		/// Awaits the first value of ContentToPost, so the stream must emit a value before posting
		/// starts, or the wait ends only when ct cancels.
		/// </summary>
		[SuppressMessage("velnenex.usage", "NV0063", Justification = "The type that is actually extended is IPostableInputViewModel")]
		public static async Task<TResponse> PostAndClearContent<TViewModel, TResponse>
		(
			this TViewModel vm,
			CancellationToken ct,
			[NotNull] Func<CancellationToken, string, Task<TResponse>> postContent
		)
			where TViewModel : ViewModelBase, IPostableInputViewModel
			where TResponse : ResponseBase
		{
			// Get the content to post
			var content = await vm.ContentToPost.Value.FirstAsync(ct);

			// Post the content
			var response = await postContent(ct, content.Trim());

			// Clear the content if the post succeeded
			if (response != null && response.IsSuccess)
			{
				// Only a non-null, successful response clears the text. A failed or null response
				// leaves the text in place.
				vm.ClearPostContent();
			}

			// Null and failed responses are still returned to the caller unchanged.
			return response;
		}

		public static void ClearPostContent(this IPostableInputViewModel vm)
		{
			vm.ContentToPost.Value.OnNext("");
		}

		/// <summary>
		/// Observes when there is content to post.
		/// </summary>
		public static IObservable<bool> ObserveCanPostContent(this IPostableInputViewModel vm)
		{
			// Each value pushed to ContentToPost maps through HasValueTrimmed, so
			// ClearPostContent's empty string also pushes a fresh result.
			return vm.ContentToPost.Value.Select(content => content.HasValueTrimmed());
		}
	}
}
