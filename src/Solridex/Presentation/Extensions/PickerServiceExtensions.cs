/*
 * Wraps IPickerService.Pick so that callers can request a text-input picker or a story-tag picker
 * with typed arguments instead of raw keys. Each method builds a key/value parameter array under
 * fixed string keys. It passes selectionAction and the cancellation token through unchanged. Both
 * tag methods route through one private helper, so the two tag pickers differ only in the
 * MaxTagCount value they send.
 */
using JetBrains.Annotations;
using Newtonsoft.Json;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Navigation.Pickers;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.Presentation.Extensions
{
	/// <summary>
	/// Custom picker extensions that provide specific parameters.
	/// </summary>
	public static class PickerServiceExtensions
	{
		public static Task PickTextInput
		(
			[NotNull] this IPickerService pickerService,
			CancellationToken ct,
			[NotNull] Func<CancellationToken, string, Task> selectionAction,
			[NotNull] string title,
			[CanBeNull] string information = null,
			bool acceptsReturn = false,
			[CanBeNull] int? characterLimit = 2000
		)
		{
			// A null characterLimit is sent as 0, so CharacterLimit always carries an int. A null
			// information is sent as null.
			return pickerService.Pick<string>(
				ct,
				selectionAction,
				parameters: new[] {
					new KeyValuePair<string, object>("Title", title),
					new KeyValuePair<string, object>("Information", information),
					new KeyValuePair<string, object>("AcceptsReturn", acceptsReturn),
					new KeyValuePair<string, object>("CharacterLimit", characterLimit ?? 0),
				}
			);
		}

		/// <summary>
		/// Pick storytags, without a specified max count.
		/// </summary>
		public static Task PickStoryTags
		(
			[NotNull] this IPickerService pickerService,
			CancellationToken ct,
			[NotNull] Func<CancellationToken, string[], Task> selectionAction,
			[CanBeNull] string[] initialTags
		)
		{
			// No max count is given here, so MaxTagCount is sent as null.
			return InternalPickStoryTags(pickerService, ct, selectionAction, initialTags);
		}

		/// <summary>
		/// Pick storytags, with specified maxStoryTagsCount.
		/// </summary>
		public static Task PickStoryTagsWithMaxCount
		(
			[NotNull] this IPickerService pickerService,
			CancellationToken ct,
			[NotNull] Func<CancellationToken, string[], Task> selectionAction,
			[CanBeNull] string[] initialTags,
			int maxStoryTagsCount = 20
		)
		{
			// With the default argument, MaxTagCount is sent as the boxed int 20.
			return InternalPickStoryTags(pickerService, ct, selectionAction, initialTags, maxStoryTagsCount);
		}

		private static Task InternalPickStoryTags
		(
			[NotNull] this IPickerService pickerService,
			CancellationToken ct,
			[NotNull] Func<CancellationToken, string[], Task> selectionAction,
			[CanBeNull] string[] initialTags,
			int? maxStoryTagsCount = null
		)
		{
			// initialTags and maxStoryTagsCount are sent exactly as given, null included. Unlike
			// CharacterLimit in PickTextInput, a null count is not replaced by 0.
			return pickerService.Pick<string[]>(
				ct,
				selectionAction,
				parameters: new[]
				{
					new KeyValuePair<string, object>("Tags", initialTags),
					new KeyValuePair<string, object>("MaxTagCount", maxStoryTagsCount),
				}
			);
		}
	}
}
