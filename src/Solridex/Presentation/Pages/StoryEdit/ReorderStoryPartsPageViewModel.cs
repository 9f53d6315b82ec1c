/*
 * View model for a page that lists a story's parts, lets the user select them to publish,
 * unpublish or delete, and saves the parts in their current display order. The constructor
 * registers dynamic properties and user commands. Story is seeded from the "StoryData" page
 * parameter and then follows story-change notifications, and Parts is built from Story. Command
 * enablement is derived from the selection state of the current Parts collection. Each action asks
 * for confirmation, calls the story business service, and then rebuilds Parts from the current
 * Story.
 */
using ApplicationFramework.Extensions;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using velneNex.Umbrella.Presentation.Messaging;
using velneNex.Umbrella.Presentation.Messaging.Show;
using velneNex.Umbrella.Services.Messaging;
using Solridex.Business;
using Solridex.Business.Contracts;
using Solridex.Business.Extensions;
using Solridex.Presentation.Activities;
using Solridex.Presentation.Content.StoryEdit;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Text;
using System.Threading.Tasks;


namespace Solridex.Presentation.Pages.StoryEdit
{
    public class ReorderStoryPartsPageViewModel : ViewModelBase
    {
        public ReorderStoryPartsPageViewModel()
        {
            // Each Attach registers a property under a name that the private accessors below look
            // up again by string, so those names must match. SaveMessage and IsSaveSuccess start
            // as null and false. Each command takes an observable for its enabled state and an
            // async body.
            Build(b => b
                .Properties(pb => pb
                    .Attach(Story, GetAndObserveStory, ib =>
                    {
                        ib.KeepSubscriptionAlive();
                    })
                    .Attach(Parts, GetObservableStoryParts)
                    .Attach("SelectedItemsCount", GetAndObserveSelectedPartsCount)
                    .Attach("CanUnpublishParts", GetAndObserveCanUnpublish)
                    .Attach(SaveMessage, () => (string)null)
                    .Attach(IsSaveSuccess, () => false)
                    .AttachUserCommand("UnpublishParts", GetAndObserveCanUnpublish, UnpublishParts)
                    .AttachUserCommand("PublishParts", GetAndObserveCanPublish, PublishParts)
                    .AttachUserCommand("DeleteParts", GetAndObserveArePartsSelected, Delete)
                    .AttachUserCommand("SaveChanges", ObserveCanSaveChanges, SaveChanges)));

        }
        /// <summary>
        /// Parts.Value is used both as an observable and as a subject: it is subscribed to for
        /// changes and pushed with OnNext in GetUpdatedStoryParts. Awaiting the property yields its
        /// current collection.
        /// </summary>
        private IDynamicProperty<ObservableCollection<ReorderStoryPartItemViewModel>> Parts { get { return this.GetProperty<ObservableCollection<ReorderStoryPartItemViewModel>>("Parts"); } }
        private IDynamicProperty<string> SaveMessage { get { return this.GetProperty<string>("SaveMessage"); } }
        private IDynamicProperty<StoryData> Story { get { return this.GetProperty<StoryData>("Story"); } }
        private IDynamicProperty<bool> IsSaveSuccess { get { return this.GetProperty<bool>("IsSaveSuccess"); } }
        /// <summary>
        /// A story counts as complete with a title, a description, at least five tags and at least
        /// one category. For example, a story with four tags returns false, so PublishParts opens
        /// the missing-information activity instead of publishing. Story must be non-null here
        /// because Title is read directly.
        /// </summary>
        private async Task<bool> GetIsStoryDetailsComplete(System.Threading.CancellationToken ct)
        {
            StoryData story = await Story;
            return story.Title.HasValue()
                && story.Description.HasValue()
                && story.Tags.Count() >= 5
                && story.Categories.Count() >= 1;
        }
        /// <summary>
        /// Builds the initial item list from the current Story value, so it can only be computed
        /// once Story has one.
        /// </summary>
        private async Task<ObservableCollection<ReorderStoryPartItemViewModel>> GetObservableStoryParts(System.Threading.CancellationToken ct)
        {
            StoryData story = await Story;
            return CreateReorderStoryPartItemViewModels(story);


        }
        /// <summary>
        /// Creates one item view model per part, in the story's own part order, through
        /// CreateItemViewModel. A null story or a null Parts list gives a null collection, not an
        /// empty one.
        /// </summary>
        private ObservableCollection<ReorderStoryPartItemViewModel> CreateReorderStoryPartItemViewModels(StoryData story)
        {
            if (story == null)
            {
                return null;
            }
            var parts = story.Parts;
            if (parts == null)
            {
                return null;
            }
            var result = parts
                .Select(p =>
                    this.CreateItemViewModel<ReorderStoryPartItemViewModel>(() =>
                        new ReorderStoryPartItemViewModel(p)))
                        .ToObservableCollection();

            return result;
        }

        /// <summary>
        /// The page parameter is emitted first on the Default scheduler, so Story has a value
        /// before any change notification arrives. Each later ObserveStoryChanged emission then
        /// replaces it.
        /// </summary>
        private IObservable<StoryData> GetAndObserveStory()
        {
            return this.BusinessServices().Story
                .ObserveStoryChanged()
                .StartWith(() => this.GetParameter<StoryData>("StoryData"), velneNex.Umbrella.Concurrency.Schedulers.Default);
        }

        /// <summary>
        /// For each Parts collection, the previous subscription is dropped. On every collection
        /// change, item ids are compared position by position with Story.Parts, and the result is
        /// true when any position differs. For example, original ids [1,2,3] and current [2,1,3]
        /// pair as (2,1), (1,2), (3,3), which gives true. Zip stops at the shorter list.
        /// StartWith(false) keeps Save disabled until the first change.
        /// </summary>
        private IObservable<bool> ObserveCanSaveChanges()
        {
            return Parts.Value
                .SelectManyDisposePrevious(items =>
                    items.ObserveCollection()
                        .SelectManyDisposePrevious(async (b, ct) =>
                        {
                            var currentItems = items.Safe();
                            var story = await Story;
                            return currentItems.Zip(story.Parts, (newPart, oldPart) => newPart.SelectableItem.Id == oldPart.Id).Any(c => !c);
                        }))
                .StartWith(false);
        }

        /// <summary>
        /// Re-evaluated on each selection change of the current collection. The result is true when
        /// at least one item is selected, and it starts false.
        /// </summary>
        private IObservable<bool> GetAndObserveArePartsSelected()
        {
            return Parts?.Value
                 .SelectManyDisposePrevious(items => items
                     .ObserveSelectionChanged()
                     .Select(_ => items.Safe().Any(item => item.IsSelected)))
                 .StartWith(false);
        }

        /// <summary>
        /// After the Where filter, !item.IsSelected is always false, so the result is true exactly
        /// when every selected part is a draft with Length above zero. With nothing selected, All
        /// over an empty set is true, which is why GetAndObserveCanPublish also requires a
        /// selection. For example, selected drafts of length 120 and 0 give false.
        /// </summary>
        private IObservable<bool> GetAndObserveCanPublishParts()
        {
            return Parts.Value
                .SelectManyDisposePrevious(items => items
                    .ObserveSelectionChanged()
                    .Select(_ => items.Safe()
                        .Where(item => item.IsSelected)
                        .All(item => !item.IsSelected || item.SelectableItem.IsDraft && item.SelectableItem.Length > 0)))
                .StartWith(false);
        }
        /// <summary>
        /// The result is true when no selected part is a draft. Like the publish check, it is true
        /// for an empty selection and relies on GetAndObserveCanUnpublish to also require a
        /// selection.
        /// </summary>
        private IObservable<bool> GetAndObserveCanUnpublishParts()
        {
            return Parts.Value
                .SelectManyDisposePrevious(items => items
                    .ObserveSelectionChanged()
                    .Select(_ => items.Safe()
                        .Where(item => item.IsSelected)
                        .All(item => !item.IsSelected || !item.SelectableItem.IsDraft)))
                .StartWith(false);
        }

        /// <summary>
        /// Selection-change counts are merged with a count taken as soon as a new Parts collection
        /// arrives. This gives a value, such as 0 for a freshly rebuilt list with nothing selected,
        /// before any selection changes.
        /// </summary>
        public IObservable<int> GetAndObserveSelectedPartsCount()
        {
            return Parts.Value
                .SelectManyDisposePrevious(items => items
                    .ObserveSelectionChanged()
                    .Select(_ => items.Safe().Where(item => item.IsSelected).Count()))
                .Merge(Parts.Value
                    .Select(items => items.Safe().Where(item => item.IsSelected).Count()));

        }
        /// <summary>
        /// CombineLatest emits only after both inputs have emitted. Both start with false, so the
        /// command begins disabled.
        /// </summary>
        public IObservable<bool> GetAndObserveCanUnpublish()
        {
            return GetAndObserveCanUnpublishParts()
                .CombineLatest(GetAndObserveArePartsSelected(), (canUnpublish, arePartsSelected) => canUnpublish && arePartsSelected);
        }
        /// <summary>
        /// Publishing needs both a non-empty selection and every selected part passing the draft
        /// and length check.
        /// </summary>
        public IObservable<bool> GetAndObserveCanPublish()
        {
            return GetAndObserveCanPublishParts()
                .CombineLatest(GetAndObserveArePartsSelected(), (canPublish, arePartsSelected) => canPublish && arePartsSelected);
        }

        /// <summary>
        /// Returns every part in the current display order. SaveChanges sends this order and Delete
        /// compares against it.
        /// </summary>
        private async Task<PartData[]> GetParts(System.Threading.CancellationToken ct)
        {
            PartData[] result = null;
            var parts = await Parts;
            result = parts.Select(selectedItem => selectedItem.SelectableItem).ToArray();

            return result;
        }

        /// <summary>
        /// Returns the selected parts in display order, using the same item view models as
        /// GetParts.
        /// </summary>
        private async Task<PartData[]> GetSelectedParts(System.Threading.CancellationToken ct)
        {
            PartData[] result = null;
            var parts = await Parts;
            result = parts.Where(selectedItem => selectedItem.IsSelected).Select(selectedItem => selectedItem.SelectableItem).ToArray();

            return result;
        }

        /// <summary>
        /// The dialog text is chosen by count. Exactly one part uses the Single strings; any other
        /// count uses the Many strings, with the count formatted into the body. For example, 3
        /// selected parts gives Title_Many and Body_ManyFormat filled with 3.
        /// </summary>
        private async Task UnpublishParts(System.Threading.CancellationToken ct)
        {

            PartData[] selectedParts = await GetSelectedParts(ct);

            int? selectedPartsCount = selectedParts?.Count();
            var dialogResult = await this.Services().AsyncMessaging.Show(ServiceLocator,
                selectedPartsCount == 1 ? this.Resources().GetString(null, "EditStory_Unpublish_Title_Single") : this.Resources().GetString(null, "EditStory_Unpublish_Title_Many"),
                selectedPartsCount == 1 ? this.Resources().GetString(null, "EditStory_Unpublish_Body_Single") : this.Resources().GetString(null, "EditStory_Unpublish_Body_ManyFormat").InvariantCultureFormat(selectedPartsCount),
                new MessagingButton[]{
                        new CustomMessagingButton(this.Resources().GetString(null, "General_Cancel"), MessagingButtonResult.Cancel, MessagingResult.Neutral),
                        new CustomMessagingButton(this.Resources().GetString(null, "EditStory_UnpublishText"), MessagingButtonResult.None, MessagingResult.Positive)
                        }).FirstAsync(ct);
            // Only the Unpublish button is built with MessagingButtonResult.None, so this check
            // tells Cancel apart from the Unpublish button.
            if (dialogResult == MessagingButtonResult.None)
            {
                var story = this.BusinessServices().Story;
                var storyId = (await Story).Id;
                await story.UnpublishStoryParts(ct, storyId, selectedParts.ToArray());
                // Rebuilds the items from whatever Story holds now, in the story's part order. Any
                // unsaved reordering on screen is replaced by that order.
                await GetUpdatedStoryParts(ct);
            }
        }

        /// <summary>
        /// After confirmation, complete stories are published at once. Otherwise a
        /// missing-information activity is opened, and the same selected parts are published when
        /// that child activity completes.
        /// </summary>
        private async Task PublishParts(System.Threading.CancellationToken ct)
        {

            PartData[] selectedParts = await GetSelectedParts(ct);

            int? selectedPartsCount = selectedParts?.Count();
            var dialogResult = await this.Services().AsyncMessaging.Show(ServiceLocator,
                selectedPartsCount == 1 ? this.Resources().GetString(null, "EditStory_Publish_Title_Single") : this.Resources().GetString(null, "EditStory_Publish_Title_Many"),
                selectedPartsCount == 1 ? this.Resources().GetString(null, "EditStory_Publish_Body_Single") : this.Resources().GetString(null, "EditStory_Publish_Body_ManyFormat").InvariantCultureFormat(selectedPartsCount),
                new MessagingButton[]{
                    new CustomMessagingButton(this.Resources().GetString(null, "General_Cancel"), MessagingButtonResult.Cancel, MessagingResult.Neutral),
                    new CustomMessagingButton(this.Resources().GetString(null, "EditStory_PublishText"), MessagingButtonResult.None, MessagingResult.Positive)
                }).FirstAsync(ct);
            // Only the Publish button carries MessagingButtonResult.None, so this branch is taken
            // only when that button closes the dialog.
            if (dialogResult == MessagingButtonResult.None)
            {
                // Completeness is checked only after the user confirms, so a cancelled dialog
                // never opens the missing-information activity.
                if (await GetIsStoryDetailsComplete(ct))
                {
                    await PublishParts(ct, selectedParts);
                }
                else
                {
                    var activity = this.Activities();
                    var story = await Story;
                    var child = await activity.ShowEditStoryMissingInformation(ct, story);
                    // The callback receives its own cancellation token from the child's completion
                    // rather than reusing ct. It captures selectedParts as they were when Publish
                    // was confirmed.
                    child.Context.Completion.RegisterCompleteCallback(
                            async (ct2, returnValue) => await PublishParts(ct2, selectedParts));
                }
            }
        }

        /// <summary>
        /// This overload passes the whole StoryData to PublishStoryParts, where unpublish and
        /// delete pass only the story id. It then refreshes the item list.
        /// </summary>
        private async Task PublishParts(System.Threading.CancellationToken ct, PartData[] parts)
        {
            var story = this.BusinessServices().Story;
            var storyData = await Story;
            await story.PublishStoryParts(ct, storyData, parts);
            await GetUpdatedStoryParts(ct);
        }

        /// <summary>
        /// Pushing a new collection into Parts makes every SelectManyDisposePrevious chain above
        /// switch to it, so selection and save state are recomputed for the new items.
        /// </summary>
        private async Task GetUpdatedStoryParts(System.Threading.CancellationToken ct)
        {
            var oldItems = Parts.Value;
            var story = await Story;
            var newItems = CreateReorderStoryPartItemViewModels(story);
            oldItems.OnNext(newItems);
        }
        /// <summary>
        /// Sends all parts in their current order to EditStory and then completes the activity.
        /// GetParts runs outside the try, so only failures in the edit or completion set the
        /// failure message; the exception is rethrown after that.
        /// </summary>
        private async Task SaveChanges(System.Threading.CancellationToken ct)
        {
            PartData[] parts = await GetParts(ct);
            try
            {
                var story = this.BusinessServices().Story;
                var storyData = await Story;
                await story.EditStory(ct, storyData, parts.ToArray());
                await this.GetActivity().Context.Complete(ct);
            }
            catch (Exception)
            {
                UpdateSaveMessage(false);
                throw;
            }

        }
        /// <summary>
        /// If at least one part would remain after removing the selection, only the selected parts
        /// are deleted. Otherwise the whole story is deleted. For example, with 3 parts of which 3
        /// are selected, Except is empty and DeleteStory runs.
        /// </summary>
        private async Task Delete(System.Threading.CancellationToken ct)
        {

            PartData[] parts = await GetParts(ct);
            PartData[] selectedParts = await GetSelectedParts(ct);

            if (parts.Except(selectedParts).ToArray().Any())
            {

                await DeleteStoryParts(ct, selectedParts);

            }
            else
            {
                await DeleteStory(ct);
            }
        }
        /// <summary>
        /// Confirms, deletes the story by id, and then navigates to the stories list instead of
        /// refreshing this page.
        /// </summary>
        private async Task DeleteStory(System.Threading.CancellationToken ct)
        {

            var dialogResult = await this.Services().AsyncMessaging.Show(ServiceLocator,
                this.Resources().GetString(null, "EditStory_DeleteStory_Title"),
                this.Resources().GetString(null, "EditStory_DeleteStory_Body"),
                new MessagingButton[]{
                        new CustomMessagingButton(this.Resources().GetString(null, "General_Cancel"), MessagingButtonResult.Cancel, MessagingResult.Neutral),
                        new CustomMessagingButton(this.Resources().GetString(null, "EditStory_DeleteText"), MessagingButtonResult.None, MessagingResult.Positive)
                        }).FirstAsync(ct);
            // Cancel returns MessagingButtonResult.Cancel and Delete returns None here, so the
            // result separates them.
            if (dialogResult == MessagingButtonResult.None)
            {
                var story = this.BusinessServices().Story;
                var storyId = (await Story).Id;
                await story.DeleteStory(ct, storyId);
                await this.Activities().ShowEditStories(ct);
            }

        }

        /// <summary>
        /// The count picks the singular or plural resource keys. The count is formatted into the
        /// body in both cases, and only the part ids are sent to the service.
        /// </summary>
        private async Task DeleteStoryParts(System.Threading.CancellationToken ct, PartData[] partsToDelete)
        {

            int selectedPartsCount = partsToDelete.Count();
            var dialogResult = await this.Services().AsyncMessaging.Show(ServiceLocator,
                this.Resources().GetString(null, selectedPartsCount == 1 ? "EditStory_DeletePart_Title_Single" : "EditStory_DeletePart_Title_Many"),
                this.Resources().GetString(null, selectedPartsCount == 1 ? "EditStory_DeletePart_Body_Single" : "EditStory_DeletePart_Body_ManyFormat").InvariantCultureFormat(selectedPartsCount),
                new MessagingButton[]{
                        new CustomMessagingButton(this.Resources().GetString(null, "General_Cancel"), MessagingButtonResult.Cancel, MessagingResult.Neutral),
                        new CustomMessagingButton(this.Resources().GetString(null, "EditStory_DeleteText"), MessagingButtonResult.None, MessagingResult.Positive)
                        }).FirstAsync(ct);
            // Only the Delete button maps to MessagingButtonResult.None, so this branch runs only
            // for that choice.
            if (dialogResult == MessagingButtonResult.None)
            {
                int[] partIdsToDelete = partsToDelete.Select(p => p.Id).ToArray();
                var story = this.BusinessServices().Story;
                var storyId = (await Story).Id;
                await story.DeleteStoryParts(ct, storyId, partIdsToDelete);
                await GetUpdatedStoryParts(ct);
            }

        }

        /// <summary>
        /// IsSaveSuccess is pushed before the text, so by the time SaveMessage changes the flag
        /// already matches it.
        /// </summary>
        private void UpdateSaveMessage(bool isSuccess)
        {
            IsSaveSuccess.Value.OnNext(isSuccess);
            //To display the message again, the value must change first
            SaveMessage.Value.OnNext(null);
            string message = this.Resources().GetString(null, isSuccess ? "ReorderStoryParts_Notification_SaveSucceed" : "ReorderStoryParts_Notification_SaveFailed");
            SaveMessage.Value.OnNext(message);
        }
    }

}
