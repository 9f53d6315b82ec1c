/*
 * Backs the library page, which has a library tab and an archive tab. A replay-one subject holds
 * the array of currently selected item view models. The constructor creates it and hands it to
 * every command handler. Tapping a story either toggles its selection while manage mode is on, or
 * opens it for reading. The Archive, Unarchive, Delete and AddTo commands are enabled only while
 * the selection is non-empty; each reads a snapshot of it, acts through the library services and
 * then calls ClearManageMode. ClearManageMode switches manage mode off in memory settings and
 * empties the selection, and it also runs on unload, on a handled back press and from the handler
 * attached to CurrentLibraryMode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Observables;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using velneNex.Umbrella.Presentation.Messaging;
using velneNex.Umbrella.Services.Input;
using velneNex.Umbrella.Services.Messaging;

using Solridex.Business.Contracts;
using Solridex.Business.Entities;
using Solridex.Business.Extensions;
using Solridex.Presentation.Activities;
using Solridex.Presentation.Content.Library;
using Solridex.Presentation.Entities;

namespace Solridex.Presentation.Pages.Library
{
	/// <summary>
	/// Page view model whose bindable state lives in dynamic properties declared in the
	/// constructor's builder and read back through the private accessors below.
	/// </summary>
	public class LibraryPageViewModel : ViewModelBase
	{
		public LibraryPageViewModel()
		{
			// The subject is owned by this view model and disposed with Subscriptions, so it lives
			// only as long as the page's subscriptions.
			var selectedStoriesSubject = new ReplayOneSubject<LibraryItemViewModel[]>(Schedulers.Default, default(ReplayOneSubjectMode)).DisposeWith(Subscriptions);
			// Seeding an empty array means FirstAsync in the command handlers and the
			// SelectedStoriesCount projection always have a value before anything is selected, so
			// the count starts at 0.
			selectedStoriesSubject.OnNext(new LibraryItemViewModel[0]);

			// Four commands share one canExecute stream from ObserveSelectedStoriesAny, so they
			// switch on and off together as the selection changes. SelectStory and
			// SelectArchiveStory differ only in the isInArchiveTab flag.
			Build(b => b
				.Children(cb => cb
					.Add("LibraryListContent", new LibraryListViewModel())
                	.Add("ArchiveListContent", new ArchiveListViewModel())
				)
				.Properties(pb => pb
					.Attach("LibraryDownloadPercent", () => this.BusinessServices().Library.GetAndObserveLibraryDownloadPercent(), innerBuilder: null)
					.AttachUserCommand("ToggleManageMode", ct => this.Services().MemorySettings.ToggleIsInManageMode(ct), innerBuilder: null)
					.AttachUserCommand<LibraryItemViewModel>("SelectStory", (item, ct) => SelectStory(ct, item, selectedStoriesSubject, false), innerBuilder: null)
					.AttachUserCommand<LibraryItemViewModel>("SelectArchiveStory", (item, ct) => SelectStory(ct, item, selectedStoriesSubject, true), innerBuilder: null)
					.AttachUserCommand("Archive", () => ObserveSelectedStoriesAny(selectedStoriesSubject), ct => ArchiveSelectedStories(ct, selectedStoriesSubject), innerBuilder: null)
					.AttachUserCommand("Unarchive", () => ObserveSelectedStoriesAny(selectedStoriesSubject), ct => UnarchiveSelectedStories(ct, selectedStoriesSubject), innerBuilder: null)
	                .AttachUserCommand("Delete", () => ObserveSelectedStoriesAny(selectedStoriesSubject), ct => DeleteSelectedStories(ct, selectedStoriesSubject), innerBuilder: null)
                    .AttachUserCommand("AddTo", () => ObserveSelectedStoriesAny(selectedStoriesSubject), ct => ShowAddTo(ct, selectedStoriesSubject), innerBuilder: null)					
                    .AttachUserCommand("SortLibrary", ExecutePickSortCategory, innerBuilder: null)
                    .AttachUserCommand("GoToLibrary", async _ => CurrentLibraryMode.Value.OnNext(LibraryMode.Library), innerBuilder: null)
                    .AttachUserCommand("RefreshLibrary", ct => RefreshLibrary(ct), innerBuilder: null)
					.Attach(IsInManageMode, () => this.Services().MemorySettings.GetAndObserveIsInManageMode(), innerBuilder: null)
					.Attach(CurrentLibraryMode, ct => Task.FromResult(LibraryMode.Library), (mode, ___) => ClearManageMode(___, selectedStoriesSubject), innerBuilder: null)					
					.AttachCalculated(IsManageLibrary, IsInManageMode, CurrentLibraryMode, (isManage, mode) => isManage && mode == LibraryMode.Library, innerBuilder: null)
					.AttachCalculated(IsManageArchive, IsInManageMode, CurrentLibraryMode, (isManage, mode) => isManage && mode == LibraryMode.Archive, innerBuilder: null)
					.Attach(SelectedStoriesCount, () => selectedStoriesSubject.Select(items => items.Count()), innerBuilder: null)
					.AttachCalculated(ManageTitle, SelectedStoriesCount, (count, ct) => FormatManageModeTitle(ct, count), innerBuilder: null)
					.AttachIsCommandBarVisible(IsPickerVisible)
					.Attach(IsPickerVisible, () => false, innerBuilder: null)
				)
				.Loaded(ct => OnBackButtonClearSelectedItems(ct, selectedStoriesSubject))
				.Unloaded(ct => ClearManageMode(ct, selectedStoriesSubject))
			);
        }
        
        #region Dynamic Properties Accessors

		/// <summary>
		/// Each accessor looks up the dynamic property registered under the accessor's own name in
		/// Build, so renaming one without changing its registration breaks the binding.
		/// </summary>
		IDynamicProperty<bool> IsInManageMode => this.GetProperty<bool>();
		IDynamicProperty<bool> IsManageLibrary => this.GetProperty<bool>();
		IDynamicProperty<bool> IsManageArchive => this.GetProperty<bool>();
		IDynamicProperty<int> SelectedStoriesCount => this.GetProperty<int>();
		IDynamicProperty<string> ManageTitle => this.GetProperty<string>();
		IDynamicProperty<LibraryMode> CurrentLibraryMode => this.GetProperty<LibraryMode>();
		IDynamicProperty<bool> IsPickerVisible => this.GetProperty<bool>();

		#endregion

		/// <summary>
		/// Delegates entirely to the library service; cancellation flows through unchanged.
		/// </summary>
		private async Task RefreshLibrary(CancellationToken ct)
		{
			await this.BusinessServices().Library
				.Refresh(ct);
		}

        /// <summary>
        /// IsPickerVisible is true only while the picker is awaited, and it drives command bar
        /// visibility through AttachIsCommandBarVisible.
        /// </summary>
        private async Task ExecutePickSortCategory(CancellationToken ct) 
        {
            IsPickerVisible.Value.OnNext(true);
            var category = await this.Services().Picker.Pick<SortCategory>(
                ct, parameters: null);
            IsPickerVisible.Value.OnNext(false);
            
            // None comes back when nothing was picked, and in that case the sort stays
            // unchanged.
            if(category != SortCategory.None) {
                await this.BusinessServices().SortService.SetLibrarySortCategory(ct, category);
            }
        }
        
        /// <summary>
        /// Maps each selection snapshot to whether it has any items, for example an empty array
        /// gives false and disables the bulk commands.
        /// </summary>
        private IObservable<bool> ObserveSelectedStoriesAny(IObservable<LibraryItemViewModel[]> selectedItems)
        {
			return selectedItems.Select(items => items.Any());
		}

		/// <summary>
		/// Registers a back button handler that is active only while manage mode is on, so a back
		/// press in manage mode clears it instead of navigating. The registration is disposed with
		/// Subscriptions.
		/// </summary>
		private async Task OnBackButtonClearSelectedItems(CancellationToken ct, IObserver<LibraryItemViewModel[]> selectedStoriesSubject)
		{
			var backButtonManager = this.Services().BackButtonManager;
			var backButtonHandlerPriority = default(BackButtonHandlerPriority);
			var canHandleBackButtonPressed = this.Services().MemorySettings.GetAndObserveIsInManageMode();
			var onBackButtonActivated = new ActionAsync(cancel => this.ClearManageMode(cancel, selectedStoriesSubject));

			// The handler's scheduler is the view's dispatcher, which is only available
			// asynchronously, so this runs from Loaded rather than the constructor.
			var scheduler = await this.GetDispatcher(ct);
			backButtonManager.RegisterHandler(backButtonHandlerPriority, canHandleBackButtonPressed, onBackButtonActivated, scheduler).DisposeWith(Subscriptions);
		}
		
		/// <summary>
		/// Manage mode is switched off before the selection is emptied. Item view models keep their
		/// own IsSelected values; only the shared array is reset.
		/// </summary>
		private async Task ClearManageMode(CancellationToken ct, IObserver<LibraryItemViewModel[]> selectedStoriesSubject)
		{
		    await this.Services().MemorySettings.SetIsInManageMode(ct, false);
		    
		    selectedStoriesSubject.OnNext(new LibraryItemViewModel[0]);
		}
		
		/// <summary>
		/// Delete goes through RemoveFromLibrary, so it removes from the library or from the
		/// archive depending on the current tab.
		/// </summary>
		private Task DeleteSelectedStories(CancellationToken ct, ReplayOneSubject<LibraryItemViewModel[]> selectedStoriesSubject)
		{
			return this.ApplyToSelectedStories(
				ct, 
				selectedStoriesSubject, 
				this.RemoveFromLibrary, 
				captionKey: "RemoveStory_Caption",
				textKey: "RemoveStory_Text_StringFormat",
				cancelKey: "RemoveStory_Cancel",
				confirmKey: "RemoveStory_Ok");
		}

		private Task ArchiveSelectedStories(CancellationToken ct, ReplayOneSubject<LibraryItemViewModel[]> selectedStoriesSubject)
		{
			return this.ApplyToSelectedStories(
				ct, 
				selectedStoriesSubject, 
				(ct2, selectedStories) => this.BusinessServices().Library.Archive(ct2, selectedStories), 
				captionKey: "ArchiveStory_Caption",
				textKey: "ArchiveStory_Text_StringFormat",
				cancelKey: "ArchiveStory_Cancel",
				confirmKey: "ArchiveStory_Ok");
		}

		/// <summary>
		/// Unarchive passes silentlyIfNotAdded true, so stories that are not in the archive are
		/// skipped without an error.
		/// </summary>
		private Task UnarchiveSelectedStories(CancellationToken ct, ReplayOneSubject<LibraryItemViewModel[]> selectedStoriesSubject)
		{
			return this.ApplyToSelectedStories(
				ct, 
				selectedStoriesSubject, 
				(ct2, selectedStories) => this.BusinessServices().Library.RemoveFromArchive(ct2, selectedStories, silentlyIfNotAdded: true), 
				captionKey: "UnarchiveStory_Caption",
				textKey: "UnarchiveStory_Text_StringFormat",
				cancelKey: "ArchiveStory_Cancel",
				confirmKey: "UnarchiveStory_Ok");
		}
		
        /// <summary>
        /// Shared flow for the confirmed bulk commands. It takes one snapshot of the selection,
        /// asks for confirmation, applies the change to that snapshot and then leaves manage mode.
        /// If the user cancels, nothing is applied and manage mode and the selection stay as they
        /// were.
        /// </summary>
        private async Task ApplyToSelectedStories(CancellationToken ct, ReplayOneSubject<LibraryItemViewModel[]> selectedStoriesSubject, Func<CancellationToken, StoryData[], Task> applyChangeToSelectedStories, string captionKey, string textKey, string cancelKey, string confirmKey)
		{
			var items = await selectedStoriesSubject.FirstAsync(ct);

			// The change callbacks work on the underlying StoryData, not the view models.
			StoryData[] selectedStories = items.Select(story => story.Story).ToArray();

			// With one story selected, the dialog names it by title. With, say, three stories, it
			// uses the LibraryPage_TheseStories phrase instead.
			string storyNameText = selectedStories.Length == 1 ? selectedStories.First().Title : await this.Resources().GetStringAsync("LibraryPage_TheseStories");

			var result = await this.ShowConfirmation(
				ct,
				captionKey: captionKey, 
				textKey: textKey, 
				cancelKey: cancelKey, 
				confirmKey: confirmKey,
				storyNameText: storyNameText);

			if (result != MessagingButtonResult.OK) return;

			await applyChangeToSelectedStories(ct, selectedStories);

			await this.ClearManageMode(ct, selectedStoriesSubject);
		}

		/// <summary>
		/// Passes only story ids to the reading list activity. The activity's result is not
		/// inspected: manage mode is cleared once the activity returns, whatever the user chose.
		/// </summary>
		private async Task ShowAddTo(CancellationToken ct, ReplayOneSubject<LibraryItemViewModel[]> selectedStoriesSubject)
		{
			var items = await selectedStoriesSubject.FirstAsync(ct);

			var selectedStories = items.Select(story => story.Story.Id).ToArray();

			var result = await this.Activities().ShowAddToReadingLists(ct, selectedStories, isFromLibrary: true);

			await this.ClearManageMode(ct, selectedStoriesSubject);
		}

		/// <summary>
		/// Builds a two-button dialog from resource keys. The text resource is a format string
		/// whose {0} is the story name text, formatted with the invariant culture.
		/// </summary>
		private async Task<MessagingButtonResult> ShowConfirmation(
			CancellationToken ct, 
			string captionKey, 
			string textKey, 
			string cancelKey, 
			string confirmKey, 
			string storyNameText
		) {
			var asyncMessagingService = this.Services().AsyncMessaging;
			var serviceLocator = ServiceLocator;

			string caption = await this.Resources().GetStringAsync(captionKey);
			var culture = System.Globalization.CultureInfo.InvariantCulture;
			var resource = await this.Resources().GetStringAsync(textKey);

			var text = string.Format(culture, resource, storyNameText);

			var cancelLabel = await this.Resources().GetStringAsync(cancelKey);
			var cancelButton = new velneNex.Umbrella.Presentation.Messaging.Show.CustomMessagingButton(cancelLabel, MessagingButtonResult.Cancel, velneNex.Umbrella.Services.Messaging.MessagingResult.Cancel);

			var confirmLabel = await this.Resources().GetStringAsync(confirmKey);
			var confirmButton = new velneNex.Umbrella.Presentation.Messaging.Show.CustomMessagingButton(confirmLabel, MessagingButtonResult.OK, velneNex.Umbrella.Services.Messaging.MessagingResult.OK);

			// Cancel is listed first and confirm second; each button carries the result value
			// returned when it is chosen.
			var buttons = new MessagingButton[] { cancelButton, confirmButton };

			// Only the first result from the messaging stream is awaited and returned to the
			// caller.
			return await asyncMessagingService.Show(serviceLocator, caption, text, buttons).FirstAsync(ct);
		}

		/// <summary>
		/// Reads manage mode once. In manage mode the tap toggles selection; otherwise it opens the
		/// story, or offers removal if the story has been deleted.
		/// </summary>
		private async Task SelectStory(CancellationToken ct, LibraryItemViewModel storyViewModel, ISubject<LibraryItemViewModel[]> selectedStoriesSubject, bool isInArchiveTab)
		{
			bool isInManageMode = await this.Services().MemorySettings.GetAndObserveIsInManageMode().FirstAsync(ct);

			if (isInManageMode)
			{
				var wasSelected = await storyViewModel.IsSelected;
				// The item's own IsSelected flag is flipped alongside the shared array so the
				// item's visual state and the selection count stay in step.
				storyViewModel.IsSelected.Value.OnNext(!wasSelected);

				// The selection is rebuilt from the current snapshot. For example, with [A, B]
				// selected, tapping B publishes [A] and tapping C publishes [A, B, C].
				var selectedItems = await selectedStoriesSubject.FirstAsync(ct);
				List<LibraryItemViewModel> list = selectedItems.ToList();

				if (list.Contains(storyViewModel))
				{
					list.Remove(storyViewModel);
				}
				else
				{
					list.Add(storyViewModel);
				}

				selectedStoriesSubject.OnNext(list.ToArray());

				return;
			}

			// A deleted story is not opened; the user is asked whether to remove it instead.
			if (storyViewModel.Story.IsDeleted)
			{
				await ShowRemoveDeletedStory(ct, storyViewModel);

				return;
			}

			var currentReadingPosition = await storyViewModel.GetCurrentReadingPosition(ct);

			await this.Activities().ShowStoryReading(ct, storyViewModel.Story, currentReadingPosition);

			// After reading returns, a story opened from the archive tab is taken out of the
			// archive; silentlyIfNotAdded tolerates it not being there.
			if (isInArchiveTab)
			{
				await this.BusinessServices().Library.RemoveFromArchive(ct, new[] { storyViewModel.Story }, silentlyIfNotAdded: true);

				return;
			}
		}

		/// <summary>
		/// Same dialog layout as ShowConfirmation, but the text format receives two arguments: {0}
		/// is the story title and {1} is the author's SafeUsername. Only OK leads to removal.
		/// </summary>
		private async Task ShowRemoveDeletedStory(CancellationToken ct, LibraryItemViewModel storyViewModel)
		{
			var asyncMessagingService = this.Services().AsyncMessaging;
			var serviceLocator = this.ServiceLocator;

			var caption = await this.Resources().GetStringAsync("RemoveDeletedStory_Caption");

			var culture = System.Globalization.CultureInfo.InvariantCulture;
			var resource = await this.Resources().GetStringAsync("RemoveDeletedStory_Text_StringFormat");

			var text = string.Format(culture, resource, storyViewModel.Story.Title, storyViewModel.Story.User.SafeUsername);

			var cancelLabel = await this.Resources().GetStringAsync("RemoveStory_Cancel");
			var cancelButton = new velneNex.Umbrella.Presentation.Messaging.Show.CustomMessagingButton(cancelLabel, MessagingButtonResult.Cancel, velneNex.Umbrella.Services.Messaging.MessagingResult.Cancel);

			var removeLabel = await this.Resources().GetStringAsync("RemoveStory_Ok");
			var removeButton = new velneNex.Umbrella.Presentation.Messaging.Show.CustomMessagingButton(removeLabel, MessagingButtonResult.OK, velneNex.Umbrella.Services.Messaging.MessagingResult.OK);

			var buttons = new MessagingButton[] { cancelButton, removeButton };

			var result = await asyncMessagingService.Show(serviceLocator, caption, text, buttons).FirstAsync(ct);

			if (result != MessagingButtonResult.OK)
			{
				return;
			}

			await RemoveFromLibrary(ct, storyViewModel.Story);
		}

		/// <summary>
		/// Chooses the removal call from the current tab: library mode removes from the library,
		/// archive mode removes from the archive with silentlyIfNotAdded false. Any other mode
		/// value does nothing.
		/// </summary>
		private async Task RemoveFromLibrary(CancellationToken ct, params StoryData[] stories)
		{
			var currentMode = await this.CurrentLibraryMode;

			switch (currentMode)
			{
				case LibraryMode.Library:
					await this.BusinessServices().Library.Remove(ct, stories);
					break;
				case LibraryMode.Archive:
					await this.BusinessServices().Library.RemoveFromArchive(ct, stories, silentlyIfNotAdded: false);
					break;
			}
		}

		/// <summary>
		/// Produces the manage-mode title from the count. For example, 0 gives the
		/// LibraryPage_SelectItems prompt, and 2 formats LibraryPage_Selected_StringFormat with 2.
		/// </summary>
		private async Task<string> FormatManageModeTitle(CancellationToken ct, int selectedStoriesCount)
		{
			if (selectedStoriesCount == 0)
			{
				return await this.Resources().GetStringAsync("LibraryPage_SelectItems");
			}
			else
			{
				var culture = System.Globalization.CultureInfo.InvariantCulture;
				return string.Format(culture, await this.Resources().GetStringAsync("LibraryPage_Selected_StringFormat"), selectedStoriesCount);
			}
		}
	}
}
