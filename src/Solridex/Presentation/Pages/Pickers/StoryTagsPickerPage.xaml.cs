/*
 * A tag picker page's view model keeps an editable list of story tags and, when picking is
 * finished, returns them. The Tags property is seeded from the "Tags" parameter, and every change
 * to it recomputes CanAddMoreTags and the placeholder text. Writing to Tag adds the trimmed value
 * unless it is already in the list. RemoveTag publishes a shorter list. CompletePicking ends the
 * activity: it completes with the current tags if they differ from the parameter, and aborts
 * otherwise.
 */
using ApplicationFramework;
using ApplicationFramework.Presentation;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.Presentation.Pages.Pickers
{
    public class StoryTagsPickerPageViewModel : ViewModelBase
    {
        public StoryTagsPickerPageViewModel ()
        {
            // The Tag property starts out empty, and each value written to it goes through AddTag.
            Build(b => b
                .Properties(pb => pb
                    .Attach(Tag, ct => Task.FromResult(string.Empty), (tag, ct) => AddTag(ct, tag))
                    .Attach(Tags, ct => GetTags(ct))
                    .AttachCalculated(CanAddMoreTags, Tags, GetCanAddMoreTags)
                    .AttachCalculated(AddTagsPlaceholderText, Tags, (t, ct) => GetPlaceholderText(ct, t), false)
                    .AttachUserCommand<ParentedItem<string, StoryTagsPickerPageViewModel>>("RemoveTag", (tag, ct) => RemoveTag(ct, tag))
                    .AttachUserCommand("CompletePicking", SaveChanges)
                )
            );
        }

        private IDynamicProperty<string> Tag => this.GetProperty<string>();
        private IDynamicProperty<ParentedItem<string, StoryTagsPickerPageViewModel>[]> Tags => this.GetProperty<ParentedItem<string, StoryTagsPickerPageViewModel>[]>();
        private IDynamicProperty<string> AddTagsPlaceholderText => this.GetProperty<string>();
        private IDynamicProperty<bool> CanAddMoreTags => this.GetProperty<bool>();
        private int? MaxTagCount => this.GetParameter<int?>(nameof(MaxTagCount));

        /// <summary>
        /// With no MaxTagCount, the answer is always true. With a maximum of 5, three tags give
        /// true and five give false. A null list gives false whenever a maximum is set, because the
        /// null length fails the comparison and HasValue is false.
        /// </summary>
        private bool GetCanAddMoreTags(ParentedItem<string, StoryTagsPickerPageViewModel>[] tags)
        {
            var maxTags = MaxTagCount;
            if (maxTags.HasValue)
            {
                var tagsLength = tags?.Length;
                if (tagsLength >= MaxTagCount.Value)
                {
                    return false;
                }
                return tagsLength.HasValue;
            }
            return true;
        }

        /// <summary>
        /// Two tags count as equal when their strings match ordinally, ignoring case, so "News" and
        /// "news" are the same tag.
        /// </summary>
        private static readonly IEqualityComparer<ParentedItem<string, StoryTagsPickerPageViewModel>> TagItemValueComparer =
           velneNex.Umbrella.Equality.FuncEqualityComparer<ParentedItem<string, StoryTagsPickerPageViewModel>>.Create(p => p.Item, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Each parameter string is wrapped in a ParentedItem whose parent is this view model,
        /// which is the form that the RemoveTag command receives.
        /// </summary>
        async Task<ParentedItem<string, StoryTagsPickerPageViewModel>[]> GetTags (CancellationToken ct)
        {
            return this.GetParameter<string[]>("Tags").Safe ()
                .Trim ()
                .Select(this.CreateParented<string, StoryTagsPickerPageViewModel>)
                .ToArray ();
        }

        async Task SaveChanges (CancellationToken ct)
        {
            var tagsParameter = this.GetParameter<string[]>("Tags");

            var tags = (await Tags).Safe().Select(item => item.Item).ToArray();

            // SequenceEqual checks order and exact case, so reordering the tags or changing only
            // their case still counts as a change and completes the activity.
            if (tagsParameter == null || !tagsParameter.SequenceEqual(tags))
            {
                await this.GetActivity().Context.Complete(ct, tags);
            }
            else
            {
                await this.GetActivity().Context.Abort(ct);
            }
        }

        async Task<string> GetPlaceholderText (CancellationToken ct, ParentedItem<string, StoryTagsPickerPageViewModel>[] tags)
        {
            // The max-reached text takes priority over the count-based texts.
            if (GetCanAddMoreTags(tags) == false)
            {
                return await this.Resources().GetStringAsync("AddStoryTags_PlaceholderMaxTagCountReached");
            }

            if (tags == null || tags.Length == 0)
            {
                var format = await this.Resources().GetStringAsync("AddStoryTags_PlaceholderInitialFormat");
                return format.InvariantCultureFormat(5);
            }

            // Four tags means exactly one slot is left out of the fixed 5, so a singular text is
            // used here.
            if (tags.Length == 4)
            {
                return await this.Resources().GetStringAsync("AddStoryTags_PlaceholderSingle");
            }

            // Two tags give a remaining count of "3". Five or more tags give an empty string.
            var remaining = tags.Length >= 5 ? "" : (5 - tags.Length).ToStringInvariant();
            var multiple = await this.Resources().GetStringAsync("AddStoryTags_PlaceholderMultipleFormat");
            return multiple.InvariantCultureFormat(remaining);
        }

        async Task AddTag(CancellationToken ct, string newTag)
        {
            if (newTag.HasValue())
            {
                var newItem = this.CreateParented(newTag.Trim());
                var tags = await Tags;
                var list = tags?.ToList() ?? new List<ParentedItem<string, StoryTagsPickerPageViewModel>>();
                // If the tag is a duplicate under the case-insensitive comparer, nothing is
                // published and the input keeps its text.
                if (list.AddDistinct(newItem, TagItemValueComparer))
                {
                    // The input is cleared before the new list is published, so the field empties
                    // as soon as the tag is accepted.
                    Tag.Value.OnNext(null);
                    Tags.Value.OnNext(list.ToArray());
                }
            }
        }

        async Task RemoveTag(CancellationToken ct, ParentedItem<string, StoryTagsPickerPageViewModel> tag)
        {
            var item = Tags.Value;
            var tags = await Tags;
            // Every item equal to the removed tag under the case-insensitive comparer is dropped
            // from the list.
            item.OnNext(tags.Except(TagItemValueComparer, tag).ToArray());
        }
    }
}
