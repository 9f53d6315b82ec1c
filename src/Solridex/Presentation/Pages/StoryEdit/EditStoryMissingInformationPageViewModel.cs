/*
 * Lets a user fill in a story's title, description, category and tags, then save them back to the
 * story service. The story arrives as the "StoryData" page parameter, and title, description and
 * tags are read straight from it. The category is found by loading the "writing" categories and
 * matching the story's first category id. Each edit command opens a picker whose callback pushes
 * the picked value into the matching property. Saving stays enabled only while title and category
 * are both non-null; it sends the edited values plus the story's other fields, then completes the
 * activity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using Solridex.Presentation.Extensions;
using Solridex.Business.Contracts;
using System.Threading;
using System.Reactive.Linq;
using Solridex.Business.Entities;
using System.Reactive.Concurrency;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;

namespace Solridex.Presentation.Pages.StoryEdit
{
    public class EditStoryMissingInformationPageViewModel
        : ViewModelBase
    {

        public EditStoryMissingInformationPageViewModel()
        {

            Build
            (
                b => b.Properties
                (
                    pb => pb.Attach(Story, () => this.GetParameter<StoryData>("StoryData"))
                        .AttachCalculated(Title, Story, s => s?.Title)
                        .AttachCalculated(Description, Story, s => s?.Description)
                        .AttachCalculated(Category, Story, (s, ct) => GetStoryCategory(ct, s), false)
                        .AttachCalculated(Tags, Story, s => s?.Tags)
                        .AttachUserCommand("EditStoryTitle", EditStoryTitle)
                        .AttachUserCommand("EditStoryDescription", EditStoryDescription)
                        .AttachUserCommand("EditStoryCategory", EditStoryCategory)
                        .AttachUserCommand("EditStoryTags", EditStoryTags)
                        .AttachUserCommand("SaveChanges", ObserveCanSaveChanges, SaveChanges)
                )
            );
        }

        private IDynamicProperty<StoryData> Story
        {
            get { return this.GetProperty<StoryData>(); }
        }

        private IDynamicProperty<string> Description
        {
            get { return this.GetProperty<string>(); }
        }

        private IDynamicProperty<string> Title
        {
            get { return this.GetProperty<string>(); }
        }

        private IDynamicProperty<string[]> Tags
        {
            get { return this.GetProperty<string[]>(); }
        }

        private IDynamicProperty<SimpleCategory> Category
        {
            get { return this.GetProperty<SimpleCategory>(); }
        }

        /// <summary>
        /// CombineLatest emits nothing until both title and category have produced a value, then
        /// true only when both are non-null. An empty title string still counts as set; a story
        /// whose category id matched nothing keeps saving disabled.
        /// </summary>
        private IObservable<bool> ObserveCanSaveChanges()
        {
            return this.Title.Value
                .Select(t => t != null)
                .CombineLatest(this.Category.Value
                    .Select(c => c != null), (t, c) => t && c);
        }

        private async Task SaveChanges(CancellationToken ct)
        {
            var story = await this.Story;

            await this.BusinessServices().Story.EditStory(ct, story.Id, await Title, (await Category).Id,null,  story.Parts?.Select(p => p.Id.ToStringInvariant()).ToArray(), await Description, story.IsCompleted, story.Language.Id, await Tags, story.IsMature, story.Copyright.ToStringInvariant());

            // The activity completes only after EditStory returns; if the call throws, the page
            // stays open with the user's edits.
            await this.GetActivity().Context.Complete(ct);
        }

        private async Task<SimpleCategory> GetStoryCategory(CancellationToken ct, StoryData story)
        {
            var categories = await this.BusinessServices().Story.GetCategories(ct, "writing");
            // Only the first category id is used. With a null story or no categories the id is
            // null, no category can match, and the result is null.
            var storyCategoryId = story?.Categories?.FirstOrDefault();
            var category = categories
                .FirstOrDefault(c => c.Id.Equals(storyCategoryId?.ToStringInvariant(), StringComparison.OrdinalIgnoreCase));
            return category;
        }

        private async Task EditStoryTags(CancellationToken ct)
        {
            var tags = await this.Tags;
            // The tag picker limits the selection to 20 tags.
            await this.Services().Picker.PickStoryTagsWithMaxCount(ct, UpdateTags, tags, 20);
        }

        private async Task EditStoryTitle(CancellationToken ct)
        {
            var title = await this.Title;
            // The title is limited to 80 characters, while the description below allows 2000.
            await this.Services().Picker.PickTextInput
            (
                ct,
                UpdateTitle,
                await this.Resources().GetStringAsync("EditStoryTitle_Title"),
                title,
                false,
                80
            );
        }

        private async Task EditStoryDescription(CancellationToken ct)
        {
            var description = await this.Description;
            await this.Services().Picker.PickTextInput
            (
                ct,
                UpdateDescription,
                await this.Resources().GetStringAsync("EditStoryTitle_Description"),
                description,
                true,
                2000
            );
        }

        private async Task EditStoryCategory(CancellationToken ct)
        {
            var category = await Category;
            await this.Services().Picker.Pick<SimpleCategory>(
                    ct,
                    UpdateCategory,
                    parameters: new KeyValuePair<string, object>[]
                    {
                        new KeyValuePair<string, object>("SelectedCategory", category),
                        new KeyValuePair<string, object>("Role", "writing")
                    }
                );
        }

        private async Task UpdateTitle(CancellationToken ct, string title)
        {
            // The update callbacks finish synchronously; pushing into the property re-evaluates
            // ObserveCanSaveChanges for title and category.
            this.Title.Value.OnNext(title);
        }

        private async Task UpdateDescription(CancellationToken ct, string description)
        {
            this.Description.Value.OnNext(description);
        }

        private async Task UpdateCategory(CancellationToken ct, SimpleCategory category)
        {
            this.Category.Value.OnNext(category);
        }

        private async Task UpdateTags(CancellationToken ct, string[] tags)
        {
            // Tags are stored sorted with the default string comparer, so the saved order does not
            // depend on the order they were picked in.
            this.Tags.Value.OnNext(tags.OrderBy(t => t).ToArray());
        }
    }
}
