/*
 * Backs a page for editing a story's details (title, description, category, tags, maturity,
 * completion, language, license and cover) and for launching part editing, reordering,
 * unpublishing, deleting and sharing. A null Story means the story has not been created yet. Each
 * detail is a dynamic property seeded from Story, and editor pickers overwrite it with OnNext. The
 * change-detection observables compare those values with Story to decide whether saving is
 * allowed. Saving creates or edits the story through the business services. Actions that open
 * other activities, and the back button, first offer to save unsaved changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using ApplicationFramework.Extensions;
using static ApplicationFramework.Services.ContinuationService;
using velneNex.Umbrella;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using velneNex.Umbrella.Presentation.Messaging.Show;
using velneNex.Umbrella.Presentation.Navigation.Pickers;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;
using Solridex.Presentation.Activities;
using Solridex.Presentation.Extensions;
using Windows.Storage;

using System.Threading;
using System.Diagnostics.CodeAnalysis;
using velneNex.Umbrella.Presentation.Messaging;
using System.Text;
using velneNex.Umbrella.Services.Input;
using velneNex.Umbrella.Services.Messaging;


namespace Solridex.Presentation.Pages.StoryEdit
{
	/// <summary>
	/// Also receives file-open picker continuations and passes them to the child view model that
	/// owns the cover image.
	/// </summary>
	public class EditStoryPageViewModel
		: ViewModelBase, IFileOpenPickerContinuable
	{
		public EditStoryPageViewModel()
		{
			// Shared save signal. SaveChanges raises it after a successful save, which makes the
			// cover-changed stream emit false so a saved cover stops counting as an unsaved
			// change. It is disposed with Subscriptions.
			var hasSavedCoverSubject = new Subject<Unit>()
				.DisposeWith(Subscriptions);

			// Story keeps its subscription alive so every derived property keeps following story
			// updates from the business services. Commands that need the save signal receive it
			// through lambdas, because it is a local here.
			Build(b => b
				.Children(cb => cb
					.Add(ChangeStoryPictureViewModel, () => new ChangeStoryPictureViewModel(
						"CreateStory",
						this.GetParameter<StoryData>("StoryData")?.Cover)
					)
				)
				.Properties(pb => pb
					.Attach(Story, GetAndObserveStory, ib => ib.KeepSubscriptionAlive())
					.Attach("CanUnpublishStory", GetAndObserveCanUnpublishStory)
					.Attach(SaveMessage, () => default(string))
					.Attach(IsSaveSuccess, () => false)
					.AttachCalculated(Title, Story, s => s?.Title)
					.AttachCalculated(Description, Story, s => s?.Description)
					.AttachCalculated(Category, Story, (s, ct) => GetStoryCategory(ct, s))
					.AttachCalculated(Parts, Story, s => s?.Parts)
					.AttachCalculated(Tags, Story, s => s?.Tags)
					.AttachCalculated(IsCompleted, Story, s => s?.IsCompleted ?? false)
					.AttachCalculated(IsMature, Story, s => s?.IsMature ?? false)
					.AttachCalculated(Language, Story, (s, ct) => GetStoryLanguage(ct, s))
					.AttachCalculated(License, Story, s => (StoryLicenseKind?)s?.Copyright ?? StoryLicenseKind.NotSpecified)
					.Attach(CanSaveStory, () => GetAndObserveCanSaveStory(hasSavedCoverSubject))

					.AttachUserCommand("EditStoryTitle", EditStoryTitle)
					.AttachUserCommand("EditStoryDescription", EditStoryDescription)
					.AttachUserCommand("EditStoryCategory", EditStoryCategory)
					.AttachUserCommand("EditStoryTags", EditStoryTags)
					.AttachUserCommand("ShowMoreInfo", ShowMoreInfo)
					.AttachUserCommand("ShowEditPart", (PartData p, CancellationToken ct) => ShowEditPart(ct, p, hasSavedCoverSubject))
					.AttachUserCommand("AddStoryPart", ct => AddStoryPart(ct, hasSavedCoverSubject))
					.AttachUserCommand("ReorderStoryParts", GetAndObserveCanReorderStoryParts, ct => ReorderStoryParts(ct, hasSavedCoverSubject))
					.AttachUserCommand("UnpublishStory", GetAndObserveCanUnpublishStory, UnpublishStory)
					.AttachUserCommand("DeleteStory", GetAndObserveCanDeleteStory, DeleteStory)
					.AttachUserCommand("SaveChanges", () => GetAndObserveCanSaveStory(hasSavedCoverSubject), ct => SaveChanges(ct, hasSavedCoverSubject))
					.AttachUserCommand("ShareStory", ShareStory)
				)
				.Loaded(ct =>
					RegisterBackButtonHandler(ct, hasSavedCoverSubject)
				)
			);
		}

		#region Properties

		/// <summary>
		/// Each accessor looks its property up by name, so the string must match the name used when
		/// the property is attached in the constructor.
		/// </summary>
		private IDynamicProperty<bool> IsSaveSuccess => this.GetProperty<bool>("IsSaveSuccess");

		/// <summary>
		/// Holds the navigation parameter at first and then any story pushed by the business
		/// services; null means the story has not been created yet.
		/// </summary>
		private IDynamicProperty<StoryData> Story => this.GetProperty<StoryData>("Story");

		private IDynamicProperty<PartData[]> Parts => this.GetProperty<PartData[]>("Parts");

		private IDynamicProperty<string> Description => this.GetProperty<string>("Description");

		private IDynamicProperty<string> Title => this.GetProperty<string>("Title");

		private IDynamicProperty<string[]> Tags => this.GetProperty<string[]>("Tags");

		private IDynamicProperty<LanguageData> Language => this.GetProperty<LanguageData>("Language");

		private IDynamicProperty<StoryLicenseKind> License => this.GetProperty<StoryLicenseKind>("License");

		private IDynamicProperty<bool> IsCompleted => this.GetProperty<bool>("IsCompleted");

		private IDynamicProperty<bool> IsMature => this.GetProperty<bool>("IsMature");

		private IDynamicProperty<SimpleCategory> Category => this.GetProperty<SimpleCategory>("Category");

		private IDynamicProperty<ChangeStoryPictureViewModel> ChangeStoryPictureViewModel => this.GetProperty<ChangeStoryPictureViewModel>("ChangeStoryPictureViewModel");

		private IDynamicProperty<string> SaveMessage => this.GetProperty<string>("SaveMessage");

		private IDynamicProperty<bool> CanSaveStory => this.GetProperty<bool>("CanSaveStory");
		#endregion

		#region Utilities

		/// <summary>
		/// Emits true while any edited value differs from the latest story. Because of
		/// SelectManyDisposePrevious, each new story restarts the comparison against fresh values.
		/// </summary>
		[SuppressMessage("velnenex.Usage", "NV2005:Excessive cyclomatic complexity",
			Justification = "Complex Class brings upon complex cases")]
		IObservable<bool> GetAndObserveStoryChanged()
		{
			// CombineLatest emits only after all eight properties have produced a value. Since &&
			// binds tighter than ||, a language difference counts only when the story already has
			// a language id. The tag comparison depends on order, which is why UpdateTags sorts.
			return Story.Value.SelectManyDisposePrevious(story =>
				Observable.CombineLatest(
					Title.Value,
					Description.Value,
					Category.Value,
					Tags.Value,
					IsCompleted.Value,
					IsMature.Value,
					Language.Value,
					License.Value,
					(title,
						description,
						category,
						tags,
						isCompleted,
						isMature,
						language,
						license) => story?.Title != title ||
						story?.Description != description ||
						story?.Categories?.FirstOrDefault().ToStringInvariant() != category?.Id ||
						!(story?.Tags?.SequenceEqual(tags.Safe())).GetValueOrDefault() ||
						story?.IsCompleted != isCompleted ||
						story?.IsMature != isMature ||
						(story?.Language?.Id.HasValue()).GetValueOrDefault() &&
						story?.Language?.Id != language?.Id ||
						story?.Copyright != (int)license
				)
			);
		}

		/// <summary>
		/// Emits true when the picture view model holds a cover file and false on each save signal.
		/// A saved cover stays unchanged until Cover emits again.
		/// </summary>
		IObservable<bool> GetAndObserveCoverChanged(IObservable<Unit> hasSavedCoverObserver)
		{
			return Observable.Merge(
				 ChangeStoryPictureViewModel.Value
					 .SelectManyDisposePrevious(vm =>
						 vm.Cover.Value
						 .Select(c => c != null)
					 ),
				   hasSavedCoverObserver.Select(_ => false)
			);
		}

		/// <summary>
		/// The result is true only while the activity is active. A new story counts as saveable
		/// without edits unless checkForChangesOnNewStory is true. Example: Story is null and the
		/// flag is false, so the result is true. With the flag true, the result depends only on
		/// real edits.
		/// </summary>
		IObservable<bool> GetAndObserveCanSaveStory(IObservable<Unit> hasSavedCoverObserver,
		bool checkForChangesOnNewStory = false)
		{
			return Observable.CombineLatest(
				this.GetAndObserveIsActivityActive(),
				GetAndObserveStoryChanged(),
				GetAndObserveCoverChanged(hasSavedCoverObserver),
				Story.Value.Select(story => story == null),
				(isViewActive, isStoryChanged, isCoverChanged, isNewStory) =>
					isViewActive &&
					(isNewStory && !checkForChangesOnNewStory || isStoryChanged || isCoverChanged)
			);
		}

		/// <summary>
		/// Unpublishing needs at least one part that is not a draft; a null story or null parts
		/// give false.
		/// </summary>
		IObservable<bool> GetAndObserveCanUnpublishStory()
		{
			return Story.Value.Select(s =>
				s?.Parts?.Any(p => !p.IsDraft) == true
			);
		}

		/// <summary>
		/// Reordering needs two or more published parts. A null story makes the comparison null
		/// &gt; 1, which is false.
		/// </summary>
		IObservable<bool> GetAndObserveCanReorderStoryParts()
		{
			return Story.Value.Select(s =>
				s?.Parts?.Where(p => !p.IsDraft).Count() > 1
			);
		}

		IObservable<bool> GetAndObserveCanDeleteStory()
		{
			return Story.Value.Select(s => s != null);
		}

		/// <summary>
		/// The navigation parameter is emitted first on the default scheduler, and later story
		/// changes from the business service follow it.
		/// </summary>
		IObservable<StoryData> GetAndObserveStory()
		{
			return this.BusinessServices().Story.ObserveStoryChanged()
				.StartWith(() => this.GetParameter<StoryData>("StoryData"), Schedulers.Default);
		}

		/// <summary>
		/// Reads the current cover file from the child picture view model, which may be null when
		/// no new cover was picked.
		/// </summary>
		async Task<Windows.Storage.StorageFile> GetCoverFile(CancellationToken ct)
		{
			var changeStoryPictureViewModel = await ChangeStoryPictureViewModel.GetAwaiter();
			var coverFile = await changeStoryPictureViewModel.Cover.GetAwaiter();

			return coverFile;
		}

		/// <summary>
		/// Uses the story's own language, or else the user's current language, and returns the
		/// matching entry from the full language list, compared by id ignoring case. It returns
		/// null when nothing matches.
		/// </summary>
		async Task<LanguageData> GetStoryLanguage(CancellationToken ct, StoryData story)
		{
			var languages = await this.BusinessServices()
				.Languages.GetLanguages(ct);

			var currentLanguage = story?.Language
				?? await this.BusinessServices().Languages.GetCurrentLanguage(ct);

			return languages.FirstOrDefault(
				l => l.Id.Equals(currentLanguage.Id,
					StringComparison.OrdinalIgnoreCase)
			);
		}

		/// <summary>
		/// Looks only at the story's first category id, turned into an invariant string, and
		/// matches it case-insensitively against the "writing" categories. A null story or a story
		/// with no categories yields null.
		/// </summary>
		async Task<SimpleCategory> GetStoryCategory(CancellationToken ct, StoryData story)
		{
			var categories = await this.BusinessServices().Story.GetCategories
				(ct, "writing");

			var storyCategoryId = story?.Categories?.FirstOrDefault();

			return categories.FirstOrDefault(
				c => c.Id.Equals(storyCategoryId?.ToStringInvariant(),
					StringComparison.OrdinalIgnoreCase)
			);
		}

		/// <summary>
		/// Note:
		/// 	The actions were defined in this order to ensure which actions is displayed on the bottom
		/// </summary>
		async Task<CustomMessagingButton[]> GetDeleteStoryActionButtons
			(CancellationToken ct, bool canUnpublishStory)
		{
			// The unpublish button is tagged with the DeleteText result, which DeleteStory routes
			// to UnpublishStory. When unpublishing isn't allowed, the middle entry is null, and
			// Trim is applied before the array is returned.
			var deleteStoryMessagingButtons = new[]
			{
				new CustomMessagingButton(
					this.Resources().GetString(null, "General_Cancel"),
					MessagingButtonResult.SubmitAction,
					MessagingResult.Cancel),
				canUnpublishStory
					? new CustomMessagingButton(
						this.Resources().GetString(null, "EditStoryPart_Unpublish_Caption"),
						MessagingButtonResult.DeleteText)
					: null,
				new CustomMessagingButton(
					this.Resources().GetString(null, "EditStory_DeleteText"),
					MessagingButtonResult.SubmitAction)
			}.Trim().ToArray();

			return deleteStoryMessagingButtons;
		}

		/// <summary>
		/// Adds one localized line per missing field and trims the trailing line break. Example: an
		/// empty title and a null category give two lines, with no newline at the end.
		/// </summary>
		string GetRequiredStoryParametersErrorMessage(string title, SimpleCategory category)
		{
			var errorMessage = new StringBuilder();
			if (!title.HasValue())
			{
				errorMessage.AppendLine(
					this.Resources().GetString(null, "SaveStoryChanges_MissingInformation_StoryTitle")
				);
			}
			if (category == null)
			{
				errorMessage.AppendLine(
					this.Resources().GetString(null, "SaveStoryChanges_MissingInformation_Category")
				);
			}

			return errorMessage.ToString().TrimEnd('\n', '\r');
		}

		/// <summary>
		/// The unpublish option is decided once, when the dialog opens. It does not follow later
		/// story updates.
		/// </summary>
		async Task DeleteStory(CancellationToken ct)
		{
			var canUnpublishStory = await GetAndObserveCanUnpublishStory().FirstAsync(ct);

			var buttons = await GetDeleteStoryActionButtons(ct, canUnpublishStory);
			var buttonResult = await this.Services().AsyncMessaging.Show(
				ServiceLocator,
				this.Resources().GetString(null, "EditStory_DeleteStory_Title"),
				this.Resources().GetString(null, "EditStory_DeleteStory_Body"),
				buttons).FirstAsync(ct);

			// Deleting uses the current story's id and then completes this activity, leaving the
			// page.
			if (buttonResult == MessagingButtonResult.SubmitAction)
			{
				var story = await this.Story.GetAwaiter();

				await this.BusinessServices().Story.DeleteStory(ct, story.Id);
				await this.GetActivity().Context.Complete(ct);
			}
			else if (buttonResult == MessagingButtonResult.DeleteText)
			{
				await UnpublishStory(ct);
			}
		}

		/// <summary>
		/// The story is read before the save prompt so the code can tell afterwards whether it was
		/// just created.
		/// </summary>
		async Task AddStoryPart(CancellationToken ct, ISubject<Unit> hasSavedCoverSource)
		{
			var ensuredStory = await this.Story.GetAwaiter();

			var storyWithNewPart = await PromptToEnsureNoUnsavedStoryChanges(
				ct, hasSavedCoverSource);

			if (storyWithNewPart != null)
			{
				// A story created just now already gets an untitled part from CreateStory. Using
				// it avoids a second empty part. Otherwise a new part is created on the server.
				storyWithNewPart = storyWithNewPart.Parts?.Length > 0 && ensuredStory == null ?
					storyWithNewPart : await this.BusinessServices().Story.CreateStoryPart(
						ct,
						storyWithNewPart,
						this.Resources().GetString(null, "CreateStory_UntitledStoryPartTitle")
					);

				// The part to open is taken to be the last one in the returned story.
				var newPart = storyWithNewPart?.Parts?.LastOrDefault();

				if (newPart != null)
				{
					var story = await this.Activities().ShowEditStoryPart(
						ct,
						newPart,
						storyWithNewPart);
					// When the part editor completes, the story is refreshed through UpdateStory
					// so this page sees the new part.
					story.Context.Completion.RegisterCompleteCallback(GoBackOnSave);
				}

				async Task GoBackOnSave(CancellationToken ct2, object returnValue)
				{
					await this.BusinessServices().Story.UpdateStory(ct2, storyWithNewPart.Id);
				}
			}
		}

		/// <summary>
		/// Opens the reorder activity only once any pending changes are saved, and refreshes the
		/// story when that activity completes.
		/// </summary>
		async Task ReorderStoryParts(CancellationToken ct, ISubject<Unit> hasSavedCoverSource)
		{
			var ensuredStory = await PromptToEnsureNoUnsavedStoryChanges(
				ct, hasSavedCoverSource);

			if (ensuredStory != null)
			{
				var story = await this.Activities().ShowReorderStoryParts(
					ct,
					ensuredStory);

				story.Context.Completion.RegisterCompleteCallback(
					async (ct2, _) => await this.BusinessServices().Story.UpdateStory(ct2, ensuredStory.Id)
				);
			}
		}

		/// <summary>
		/// Returns the story that later actions should use. When the story is new or has unsaved
		/// edits, the user is asked to save. Cancelling returns null, and a save blocked by missing
		/// title or category also returns null. Callers stop on null.
		/// </summary>
		async Task<StoryData> PromptToEnsureNoUnsavedStoryChanges
			(CancellationToken ct, ISubject<Unit> hasSavedCoverSource)
		{
			var canSaveStory = await this.CanSaveStory.GetAwaiter();
			var story = await this.Story.GetAwaiter();

			if (story == null || canSaveStory)
			{
				var saveConfirmResult = await this.ShowConfirmationMessage(
					ct,
					"EditStory_Save_Confirmation_Title",
					"EditStory_Save_Confirmation_Body",
					"EditStory_Save_Confirmation_Ok",
					"General_Cancel");

				//Save changes if the user confirms, otherwise return to the original page
				return saveConfirmResult == MessagingButtonResult.SubmitAction ?
					await SaveChanges(ct, hasSavedCoverSource)
					: null;
			}
			// Nothing unsaved, so the current story is used as it is.
			return story;
		}

		/// <summary>
		/// Reads every edited value at call time. A missing language falls back to the user's
		/// current language. The license is sent as its integer value in invariant text.
		/// </summary>
		async Task<StoryData> SaveChanges(CancellationToken ct, ISubject<Unit> hasSavedCoverSource = null)
		{
			var storyWithNewPart = await this.Story.GetAwaiter();
			var title = await this.Title.GetAwaiter();
			var description = await this.Description.GetAwaiter();
			var category = await this.Category.GetAwaiter();
			var coverFile = await this.GetCoverFile(ct);
			var tags = await this.Tags.GetAwaiter();
			var isMature = await IsMature.GetAwaiter();
			var isComplete = await IsCompleted.GetAwaiter();
			var language = await Language.GetAwaiter() ?? await this.BusinessServices().Languages.GetCurrentLanguage(ct);
			var license = await this.License.GetAwaiter();

			// Title and category are required for both create and edit. Without them nothing is
			// sent and null is returned once the popup closes.
			if (title.HasValue() && category != null)
			{
				try
				{
					// A null story is created together with an untitled first part. Only an
					// existing story gets its part ids and completion flag sent along.
					var story = storyWithNewPart == null ?
						await this.BusinessServices().Story.CreateStory(
							ct,
							title,
							category,
							this.Resources().GetString(null, "CreateStory_UntitledStoryPartTitle"),
							coverFile,
							description,
							language.Id,
							tags,
							isMature,
							((int)license).ToStringInvariant())
							:
						await this.BusinessServices().Story.EditStory(
							ct,
							storyWithNewPart.Id,
							title,
							category.Id,
							coverFile,
							storyWithNewPart?.Parts?.Select(p => p.Id.ToStringInvariant()).ToArray(),
							description,
							isComplete,
							language.Id,
							tags,
							isMature,
							((int)license).ToStringInvariant());

					UpdateSaveMessage(isSuccess: true);
					// The save signal is raised only after a successful service call, so a failed
					// save leaves the cover marked as changed.
					hasSavedCoverSource?.OnNext();
					return story;
				}
				catch (Exception)
				{
					UpdateSaveMessage(isSuccess: false);
					// The failure message is shown and the exception is rethrown, so callers such
					// as the back handler can react.
					throw;
				}
			}
			else
			{
				await ShowMissingInformationPopup(ct, title, category);
				return null;
			}
		}

		Task ShowMissingInformationPopup(CancellationToken ct, string title, SimpleCategory category)
		{
			return this.Services().AsyncMessaging.Show(
				ServiceLocator,
				this.Resources().GetString(null, "SaveStoryChanges_MissingInformation_Title"),
				GetRequiredStoryParametersErrorMessage(title, category),
				MessagingButton.Ok).FirstAsync(ct);
		}

		/// <summary>
		/// Only published parts are unpublished. Their count picks the wording. Example: three
		/// published parts select the plural title and a body formatted with 3.
		/// </summary>
		async Task UnpublishStory(CancellationToken ct)
		{
			var story = await this.Story.GetAwaiter();
			var publishedParts = story.Parts.Where(p => !p.IsDraft).ToArray();
			var storyCount = publishedParts.Count();

			var unpublishConfirmResult = await this.Services().AsyncMessaging.Show(
				ServiceLocator,
				storyCount == 1
					? this.Resources().GetString(null, "EditStory_Unpublish_Title_Single")
					: this.Resources().GetString(null, "EditStory_Unpublish_Title_Many"),
				storyCount == 1
					? this.Resources().GetString(null, "EditStory_Unpublish_Body_Single")
					: this.Resources().GetString(null, "EditStory_Unpublish_Body_ManyFormat").InvariantCultureFormat(storyCount),
				new CustomMessagingButton(
					this.Resources().GetString(null, "General_Cancel"),
					MessagingButtonResult.SubmitAction,
					MessagingResult.Cancel),
				new CustomMessagingButton(
					this.Resources().GetString(null, "EditStory_UnpublishText"),
					MessagingButtonResult.SubmitAction)).FirstAsync(ct);

			if (unpublishConfirmResult == MessagingButtonResult.SubmitAction)
			{
				await this.BusinessServices().Story.UnpublishStoryParts(ct, story.Id, publishedParts);
			}
		}

		async Task EditStoryTags(CancellationToken ct)
		{
			var tags = await Tags.GetAwaiter();

			// Opens the tag picker seeded with the current tags and a limit of 20. Results arrive
			// through UpdateTags.
			await this.Services().Picker.PickStoryTagsWithMaxCount(ct, UpdateTags, tags, 20);
		}

		/// <summary>
		/// Opens the text picker seeded with the current title. The entered text comes back through
		/// UpdateTitle.
		/// </summary>
		async Task EditStoryTitle(CancellationToken ct)
		{
			var title = await Title.GetAwaiter();

			await this.Services().Picker.PickTextInput(
				ct,
				UpdateTitle,
				await this.Resources().GetStringAsync("EditStoryTitle_Title"),
				title,
				false,
				80
			);
		}

		/// <summary>
		/// Same flow as the title editor, with the description, the description caption and its own
		/// flag and limit.
		/// </summary>
		async Task EditStoryDescription(CancellationToken ct)
		{
			var description = await Description.GetAwaiter();

			await this.Services().Picker.PickTextInput(
				ct,
				 UpdateDescription,
				await this.Resources().GetStringAsync("EditStoryTitle_Description"),
				description,
				true,
				2000
			);
		}

		/// <summary>
		/// Shares whatever story is current, which may be null for a story not yet created.
		/// </summary>
		async Task ShareStory(CancellationToken ct)
		{
			var story = await Story.GetAwaiter();

			await this.ShareStory(ct, story);
		}

		/// <summary>
		/// The picker gets the selected category and the "writing" role. This is the same role used
		/// to load categories, so the returned category can be matched again on reload.
		/// </summary>
		async Task EditStoryCategory(CancellationToken ct)
		{
			var category = await Category.GetAwaiter();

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

		async Task UpdateTitle(CancellationToken ct, string title)
		{
			//We don't need to worry about reUploading the cover because title isn't tied to the cover
			Title.Value.OnNext(title);
		}

		async Task UpdateDescription(CancellationToken ct, string description)
		{
			Description.Value.OnNext(description);
		}

		async Task UpdateCategory(CancellationToken ct, SimpleCategory category)
		{
			//We don't need to worry about reUploading the cover because category isn't tied to the cover
			Category.Value.OnNext(category);
		}

		async Task UpdateTags(CancellationToken ct, string[] tags)
		{
			//We don't need to worry about reUploading the cover because tag isn't tied to the cover

			//The Picker will give us tags as they were originally in the       
			//StoryTagSelectionPopup when they were first retrieved, this means
			//That if the users previously had an unordered list of tags the   
			//We need to sort the list when its sent in below, otherwise       
			//We will falsly detect changes.                                   
			Tags.Value.OnNext(tags.OrderBy(t => t).ToArray());
		}

		/// <summary>
		/// A null result resets the fields to false, a null language and NotSpecified. A null
		/// language does not count as a change unless the story has a language id.
		/// </summary>
		async Task UpdateMoreInfo(CancellationToken ct, StoryMoreInfoData data)
		{
			IsMature.Value.OnNext(data?.IsMature == true);
			IsCompleted.Value.OnNext(data?.IsComplete == true);
			Language.Value.OnNext(data?.Language);
			License.Value.OnNext(data?.License ?? StoryLicenseKind.NotSpecified);
		}

		/// <summary>
		/// The chosen part is opened against the story returned by the save prompt, not against the
		/// value held before saving.
		/// </summary>
		async Task ShowEditPart(CancellationToken ct, PartData p, ISubject<Unit> hasSavedCoverSource)
		{
			var ensuredStory = await PromptToEnsureNoUnsavedStoryChanges(ct, hasSavedCoverSource);

			if (ensuredStory != null)
			{
				await this.Activities().ShowEditStoryPart(
					ct,
					p,
					ensuredStory);
			}
		}

		/// <summary>
		/// Snapshots the current values into a new object for the picker. Edits come back through
		/// UpdateMoreInfo, so values stay unchanged until the picker reports a result.
		/// </summary>
		async Task ShowMoreInfo(CancellationToken ct)
		{
			var moreInfo = new StoryMoreInfoData();

			moreInfo.IsMature = await this.IsMature.GetAwaiter();
			moreInfo.IsComplete = await this.IsCompleted.GetAwaiter();
			moreInfo.Language = await this.Language.GetAwaiter();
			moreInfo.License = await this.License.GetAwaiter();

			await this.Services().Picker.Pick<StoryMoreInfoData>(
				ct,
				UpdateMoreInfo,
				parameters: new KeyValuePair<string, object>[]
				{
					new KeyValuePair<string, object>("MoreInfo", moreInfo),
				}
			);
		}

		/// <summary>
		/// Registered when the page loads. The handler is enabled only by real edits, because the
		/// flag is true, so leaving a new untouched story does not prompt. The registration is
		/// disposed with Subscriptions.
		/// </summary>
		async Task RegisterBackButtonHandler(CancellationToken ct,
			IObservable<Unit> hasSavedCoverObservable)
		{
			this.Services().BackButtonManager.RegisterHandler(
				BackButtonHandlerPriority.Page,
				GetAndObserveCanSaveStory(hasSavedCoverObservable, true),
				new ActionAsync(SaveChangesOnBack),
				await this.GetDispatcher(ct)).DisposeWith(Subscriptions);
		}

		/// <summary>
		/// Leaves the page only after a successful save or an explicit discard. Cancel does
		/// nothing.
		/// </summary>
		async Task SaveChangesOnBack(CancellationToken ct)
		{
			var saveBeforeLeavingResult = await PromptToSaveChangesOnBack(ct);

			if (saveBeforeLeavingResult == MessagingButtonResult.UnpublishText)
			{
				try
				{
					// This call passes no save signal, so the cover-changed stream is not reset.
					// The page completes right after, so nothing waits for it.
					if (await SaveChanges(ct) == null) { return; }
				}
				catch (Exception error)
				{
					await this.LogAndDisplayError(ct, $"EditStoryPart_Back_Save", error);
					return;
				}
				await this.GetActivity().Context.Complete(ct);
			}
			else if (saveBeforeLeavingResult == MessagingButtonResult.DeleteText)
			{
				await this.GetActivity().Context.Complete(ct);
			}
		}

		/// <summary>
		/// The button results act as tags. UnpublishText means save and DeleteText means discard,
		/// and SaveChangesOnBack matches them.
		/// </summary>
		async Task<MessagingButtonResult> PromptToSaveChangesOnBack(CancellationToken ct)
		{
			return await this.Services().AsyncMessaging.Show(
				ServiceLocator,
				this.Resources().GetString(null, "EditStoryPart_Back_Title"),
				this.Resources().GetString(null, "EditStoryPart_Back_Body"),
				MessagingButton.Cancel,
				new CustomMessagingButton(
					this.Resources().GetString(null, "EditStoryPart_Back_Save"),
					MessagingButtonResult.UnpublishText),
				new CustomMessagingButton(
					this.Resources().GetString(null, "EditStoryPart_Back_Discard"),
					MessagingButtonResult.DeleteText)
			).FirstAsync(ct);
		}

		/// <summary>
		/// The message is cleared before being set, so two saves in a row with the same outcome
		/// still produce a new transition to the message text.
		/// </summary>
		void UpdateSaveMessage(bool isSuccess)
		{
			IsSaveSuccess.Value.OnNext(isSuccess);
			SaveMessage.Value.OnNext(null);
			var message = this.Resources().GetString(
									null,
									isSuccess ? "EditStory_Notification_SaveSucceed"
									: "EditStory_Notification_SaveFailed");

			SaveMessage.Value.OnNext(message);
		}

		#endregion

		/// <summary>
		/// The cover is owned by the child picture view model, so picked files are handed straight
		/// to it.
		/// </summary>
		public async Task ContinueFileOpenPicker(CancellationToken ct, IReadOnlyList<StorageFile> files)
		{
			var changeStoryPictureViewModel = await ChangeStoryPictureViewModel.GetAwaiter();
			await changeStoryPictureViewModel.ContinueFileOpenPicker(ct, files);
		}
	}
}
