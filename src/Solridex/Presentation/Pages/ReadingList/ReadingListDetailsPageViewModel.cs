/*
 * View model for a reading-list details page that exposes the list's name, cover, edit mode, story
 * selection, commands and a paged "Items" list of stories, each wrapped with this view model as
 * its parent. The first page comes from the reading-list service, and later pages are fetched by
 * URL through the search service. A shared subject carries the next-page URL between fetches:
 * every fetch writes the URL it received, and each later page reads the current value first. Edit
 * swaps in a fresh empty selection and turns edit mode on. The number of selected stories then
 * decides whether ShareStory, AddTo and RemoveStories are available. Rename and removal prompt the
 * user first and act only on the confirming button.
 */
using ApplicationFramework.Presentation;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Observables;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions;
using velneNex.Umbrella.Presentation.Messaging;
using velneNex.Umbrella.Presentation.Messaging.Prompt;
using velneNex.Umbrella.Presentation.Messaging.Show;
using velneNex.Umbrella.Services.Messaging;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Concurrency;
using Solridex.Business.Contracts;
using Solridex.Business.Extensions;
using Solridex.Presentation.Activities;
using Solridex.Presentation.Extensions;
using System.Reactive;
using System.Reactive.Subjects;
using velneNex.Umbrella.Web.Query.Cache;

namespace Solridex.Presentation.Pages.ReadingList
{
	public class ReadingListDetailsPageViewModel : ViewModelBase
	{
		public ReadingListDetailsPageViewModel()
		{
			// The empty-string seed lets a later-page request that reads the subject before any
			// URL has been written get a value at once. GetStories treats that value as having no
			// further page.
			var pageUrlSubject = new ReplayOneSubject<string>(Schedulers.Default).DisposeWith(Subscriptions);
			pageUrlSubject.OnNext("");

			// IsEditMode starts false, and SelectedStories starts as an empty collection. The
			// Items list is set to refresh, without using its cache, whenever the reading-list
			// service reports that reading lists changed.
			Build(b => b.Properties(pb => pb
				.Attach(IsEditMode, () => false)

				.Attach<bool>("CanEditReadingList", () => ObserveCanEditReadingList())

				.Attach("ReadingList", () => this.GetParameter<ReadingListData>())

				// title of the ReadingList
				.Attach(ReadingListName, () => this.GetParameter<ReadingListData>().Name)

				// optional cover picture
				.Attach(Cover, () => ReadingList.Cover)

				.AttachShareStoryCommand(null)

				.AttachUserCommand<StoryData>("Remove", (item, ct) => RemoveStory(ct, item))

				.AttachUserCommand("ShareReadingList", async ct =>
				{
					var readingList = await GetReadingList(ct);
					await this.ShareReadingList(ct, readingList);
				})

				.AttachUserCommand("Rename", Rename)
				.AttachUserCommand("Edit", Edit)
				.AttachUserCommand("ShareStory", () => ObserveCanShare(), ShareStory)
				.AttachUserCommand("AddTo", () => ObserveCanAddToOrRemove(), AddTo)
				.AttachUserCommand("RemoveStories", () => ObserveCanAddToOrRemove(), RemoveStories)
				.AttachUserCommand("DoneEdit", DoneEdit)

				.Attach(SelectedStories, () => new ObservableCollection<ParentedItem<StoryData, ReadingListDetailsPageViewModel>>())

				.AttachAvvmWithLinearPaging<ParentedItem<StoryData, ReadingListDetailsPageViewModel>>(
					"Items",
					(ct, pageNumber) => GetStories(ct, pageNumber, pageUrlSubject),
					1,
					10,
					ib => ib
						.NoCache()
						.ClearOnRemove()
						.RefreshTrigger(() => this.BusinessServices().ReadingList.ObserveReadingListsChanged(), CachePolicy.DoNotUseCacheAndCacheResponse)
						.RefreshCachePolicy(CachePolicy.DoNotUseCacheAndCacheResponse)
						.RefreshAfterNetworkLoss(),
					null)
			));
		}

		private IObservable<bool> ObserveCanShare()
		{
			// Emits the current answer immediately, then again on every change to the collection.
			// When SelectedStories publishes a new collection, as Edit does, the answer follows
			// that new collection. One selected story gives true; zero or two give false.
			return SelectedStories.Value.SelectManyDisposePrevious(items =>
				Observable.StartWith(items
					.ObserveCollection()
					.Select(_ => items.Count == 1), Schedulers.Default, new[] { items.Count == 1 }));
		}

		private IObservable<bool> ObserveCanAddToOrRemove()
		{
			// True as soon as at least one story is selected. For example, two selected stories
			// enable AddTo and RemoveStories while ObserveCanShare stays false.
			return SelectedStories.Value.SelectManyDisposePrevious(items =>
				Observable.StartWith(items
					.ObserveCollection()
					.Select(_ => items.Count > 0), Schedulers.Default, new[] { items.Count > 0 }));
		}

		private IDynamicProperty<ObservableCollection<ParentedItem<StoryData, ReadingListDetailsPageViewModel>>> SelectedStories
		{
			get { return this.GetProperty<ObservableCollection<ParentedItem<StoryData, ReadingListDetailsPageViewModel>>>("SelectedStories"); }
		}

		public ReadingListData ReadingList { get { return this.GetParameter<ReadingListData>(); } }
		public IDynamicProperty<string> ReadingListName { get { return this.GetProperty<string>("ReadingListName"); } }
		private IDynamicProperty<bool> IsEditMode { get { return this.GetProperty<bool>("IsEditMode"); } }

		public IDynamicProperty<string> Cover { get { return this.GetProperty<string>("Cover"); } }

		private IObservable<bool> ObserveCanEditReadingList()
		{
			// CombineLatest emits only after both sources have produced a value. It is true only
			// when the list belongs to the current user and edit mode is off, so entering edit
			// mode disables editing again.
			return GetAndObserveIsCurrentUser()
				.CombineLatest(IsEditMode.Value, (isCurrentUser, isEditMode) => isCurrentUser && !isEditMode);
		}

		private IObservable<bool> GetAndObserveIsCurrentUser()
		{
			// A list without a user passes a null username through.
			return this.BusinessServices().Authentication.GetAndObserveIsCurrentUser(ReadingList.User?.SafeUsername);
		}

		private Task<ReadingListData> GetReadingList(CancellationToken ct)
		{
			return this.BusinessServices().ReadingList.GetById(ct, ReadingList.Id);
		}

		private async Task ShareStory(CancellationToken ct)
		{
			var items = await SelectedStories;
			// Single requires exactly one selected story, matching the condition in
			// ObserveCanShare that enables this command.
			var parentedItem = items.Single();
			await this.ShareStory(ct, parentedItem.Item);
		}

		private async Task AddTo(CancellationToken ct)
		{
			var items = await SelectedStories;
			var storyIds = items.Select(story => story.Item.Id).ToArray();
			await this.Activities().ShowAddToReadingLists(ct, storyIds, false);
		}

		private async Task RemoveStories(CancellationToken ct)
		{
			// FirstAsync takes the first button result reported by the dialog, honouring the
			// command's cancellation token.
			var result = await this.Services().AsyncMessaging.Show(ServiceLocator,
				this.Resources().GetString(null, "RemoveStory_Caption"),
				this.Resources().GetString(null, "RemoveStory_Text"),
				new CustomMessagingButton(this.Resources().GetString(null, "General_Cancel"), MessagingButtonResult.Cancel, MessagingResult.Cancel),
				new CustomMessagingButton(this.Resources().GetString(null, "RemoveStory_Ok"), MessagingButtonResult.Stop, MessagingResult.Continue)
			).FirstAsync(ct);

			// Only the Remove button reports Stop; Cancel reports Cancel.
			if (result == MessagingButtonResult.Stop)
			{
				// The selection is read after confirmation, so the stories deleted are the ones
				// selected when the user confirms.
				var items = await SelectedStories;
				var storyIds = items.Select(story => story.Item.Id).ToArray();

				await this.BusinessServices().ReadingList.DeleteStories(ct, ReadingList.Id, storyIds);
			}
		}

		private async Task DoneEdit(CancellationToken ct)
		{
			// Leaves the selection untouched; the next Edit replaces it anyway.
			IsEditMode.Value.OnNext(false);
		}

		private async Task Rename(CancellationToken ct)
		{
			// The prompt starts empty, and the validator accepts an entry only when
			// HasValueTrimmed holds for it.
			var vm = new PromptViewModel("", listName => AsyncValue.Return(listName.HasValueTrimmed(), Schedulers.Default))
			{
				ServiceLocator = ServiceLocator,
				Caption = this.Services().Resources.Get("RenameReadingList_Caption"),
				Text = this.Services().Resources.Get("RenameReadingList_Text"),
				OkText = this.Services().Resources.Get("RenameReadingList_OkText"),
				CancelText = this.Services().Resources.Get("General_Cancel"),
				Type = PromptViewModel.PromptType.Text
			};

			var result = await this.Services().AsyncMessaging.ShowAsync(vm).FirstAsync(ct);
			if (result == MessagingResult.Continue)
			{
				// The name is taken from the prompt only after it returned Continue.
				var enteredName = await vm.Value;

				// The ReadingList parameter keeps its old name. Only ReadingListName is updated
				// below, so the page title changes without reloading the parameter.
				await this.BusinessServices().ReadingList.Rename(ct, ReadingList.Id, enteredName);

				// notify page of changed name
				ReadingListName.Value.OnNext(enteredName);
			}
		}

		private async Task Edit(CancellationToken ct)
		{
			// The selection is replaced before edit mode turns on. Because the Observe methods
			// follow the new collection, the selection commands stay disabled until a story is
			// picked.
			SelectedStories.Value.OnNext(new ObservableCollection<ParentedItem<StoryData, ReadingListDetailsPageViewModel>>());
			IsEditMode.Value.OnNext(true);
		}

		private async Task RemoveStory(CancellationToken ct, StoryData item)
		{
			// A story without a title is formatted into the message as an empty string.
			var result = await this.Services().AsyncMessaging.Show(ServiceLocator,
				this.Resources().GetString(null, "RemoveStory_Caption"),
				this.Resources().GetString(null, "RemoveStory_Text_StringFormat").InvariantCultureFormat(item.Title ?? ""),
				new CustomMessagingButton(this.Resources().GetString(null, "General_Cancel"), MessagingButtonResult.Cancel, MessagingResult.Cancel),
				new CustomMessagingButton(this.Resources().GetString(null, "RemoveStory_Ok"), MessagingButtonResult.Stop, MessagingResult.Continue)).FirstAsync(ct);

			// Only the Remove button reports Stop; Cancel reports Cancel.
			if (result == MessagingButtonResult.Stop)
			{
				await this.BusinessServices().ReadingList.DeleteStories(ct, ReadingList.Id, new[] { item.Id });
			}
		}

		private async Task<ParentedItem<StoryData, ReadingListDetailsPageViewModel>[]> GetStories(CancellationToken ct, int pageNumber, ISubject<string> pageUrlSubject)
		{
			// Page 0 is the initial load from the reading list. Any other page depends on the URL
			// recorded by the previous fetch.
			if (pageNumber == 0)
			{
				return await GetStories(ct, pageUrlSubject);
			}
			else
			{
				// get current url value and pass it
				var url = await pageUrlSubject.FirstAsync(ct);

				// A blank URL, such as the seeded empty string or a missing NextUrl, yields an
				// empty page instead of a request.
				if (url.HasValueTrimmed())
				{
					return await GetNextPageStories(ct, url, pageUrlSubject);
				}
				else
				{
					return new ParentedItem<StoryData, ReadingListDetailsPageViewModel>[] { };
				}
			}
		}

		private async Task<ParentedItem<StoryData, ReadingListDetailsPageViewModel>[]> GetStories(CancellationToken ct, IObserver<string> pageUrlObserver)
		{
			var storiesData = await this.BusinessServices().ReadingList.GetStories(ct, ReadingList.Id);

			// also get cover
			var cover = await Cover;
			// The cover is filled from the first story only when no cover is set yet. This happens
			// only on the page-0 path.
			if (cover == null || !cover.HasValue())
			{
				Cover.Value.OnNext(storiesData?.Stories.FirstOrDefault()?.Cover);
			}

			// NextUrl is written even when it is null. A following page then finds no value and
			// returns an empty array.
			pageUrlObserver.OnNext(storiesData?.NextUrl);
			// A null response or a null story list both produce an empty array.
			return storiesData?.Stories.Safe().Select(item => new ParentedItem<StoryData, ReadingListDetailsPageViewModel>(item, this)).ToArray() ?? new ParentedItem<StoryData, ReadingListDetailsPageViewModel>[] { };
		}

		private async Task<ParentedItem<StoryData, ReadingListDetailsPageViewModel>[]> GetNextPageStories(CancellationToken ct, string url, IObserver<string> pageUrlObserver)
		{
			// Later pages come from the URL returned by the previous page, which is why the search
			// service is used here.
			var storiesData = await this.BusinessServices().Search.FindStoriesByUrl(ct, url);

			pageUrlObserver.OnNext(storiesData?.NextUrl);
			return storiesData?.Stories.Safe().Select(item => new ParentedItem<StoryData, ReadingListDetailsPageViewModel>(item, this)).ToArray() ?? new ParentedItem<StoryData, ReadingListDetailsPageViewModel>[] { };
		}
	}
}
