/*
 * Drives a page for editing one part of a story: it holds the title, rich text, photo and video as
 * observable properties, offers commands to save, publish, unpublish, preview and manage media,
 * and saves on its own after edits. The constructor creates three shared objects (a saved signal,
 * a subject for a locally picked photo and a holder for the running upload) and passes them into
 * the commands and load handlers. Each successful save pushes the saved signal, which clears the
 * "can save" state and ends the current auto-save wait. Saving always goes through
 * DoSaveStoryPart, which reads the current property values and sends them to the story service.
 * The load handlers attach their subscriptions only on the first load.
 */
using velneNex.Umbrella;
using velneNex.Umbrella.Presentation.Messaging.Show;
using velneNex.Umbrella.Presentation.Messaging;
using velneNex.Umbrella.Presentation.Light.Extensions;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Observables;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using velneNex.Umbrella.Services.Input;
using velneNex.Umbrella.Services.Messaging;
using velneNex.Umbrella.Presentation.Navigation;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;
using System.Reactive.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.Reactive.Concurrency;
using ApplicationFramework.Extensions;
using static ApplicationFramework.Services.ContinuationService;
using ApplicationFramework.Entities;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;
using Solridex.Business.Extensions;
using Solridex.Presentation.Activities;
using Solridex.Presentation.Layout;
using Solridex.Presentation.Extensions;

namespace Solridex.Presentation.Pages.StoryEdit
{
    /// <summary>
    /// Represent the view model for the  EditStoryPartPage view.
    /// </summary>
    [SuppressMessage("velnenex.Usage", "NV2004", Justification = "reviewed")]
    public class EditStoryPartPageViewModel : ViewModelBase, IFileOpenPickerContinuable
    {
        /// <summary>
        /// Read from the navigation parameters on every access; nothing is cached here.
        /// </summary>
        public PartData CurrentPart
        {
            get
            {
                return this.GetParameter<PartData>("PartData");
            }
        }

        /// <summary>
        /// Like CurrentPart, this is read from the navigation parameters each time and supplies the
        /// story id, language, categories and details checked before publishing.
        /// </summary>
        StoryData CurrentStory
        {
            get
            {
                return this.GetParameter<StoryData>("StoryData");
            }
        }

        /// <summary>
        /// Invariant string form of the part id, used as the key in every story-service call for
        /// this part.
        /// </summary>
        string CurrentPartId
        {
            get
            {
                return this.CurrentPart.Id.ToStringInvariant();
            }
        }


        /// <summary>
        /// Holds the photo (a local file or a URL) followed by the video thumbnail URL, as built in
        /// GetAndObserveMedia.
        /// </summary>
        IDynamicProperty<object[]> Media { get { return this.GetProperty<object[]>(); } }
        IDynamicProperty<string> YoutubeId { get { return this.GetProperty<string>(); } } 
        IDynamicProperty<string> PhotoUrl { get { return this.GetProperty<string>(); } }
        IDynamicProperty<string> SaveMessage { get { return this.GetProperty<string>(); } }
        IDynamicProperty<string> Title { get { return this.GetProperty<string>(); } }
        IDynamicProperty<string> Text { get { return this.GetProperty<string>(); } }
        /// <summary>
        /// Starts null; the word count and whether Publish is enabled are derived from it.
        /// </summary>
        IDynamicProperty<string> PlainText { get { return this.GetProperty<string>(); } }
        IDynamicProperty<bool> IsEditing { get { return this.GetProperty<bool>(); } }
        /// <summary>
        /// True while a photo upload is running; it keeps the back-button handler active and
        /// triggers a warning before leaving.
        /// </summary>
        IDynamicProperty<bool> IsTransferring { get { return this.GetProperty<bool>(); } }

        IDynamicProperty<bool> IsSaveSuccess { get { return this.GetProperty<bool>(); } }
        IDynamicProperty<ChangeStoryPictureViewModel> ChangePictureViewModel { get { return this.GetProperty<ChangeStoryPictureViewModel>(); } }

        /// <summary>
        /// Set by OnRichEditLoad and reset by OnRichEditUnload, so it is true only between a first
        /// load and the next unload.
        /// </summary>
        IDynamicProperty<bool> IsFirstLoad { get { return this.GetProperty<bool>(); } }

        public EditStoryPartPageViewModel()
        {
            // Each successful save pushes a value here, which turns CanSave back to false and ends
            // the auto-save throttle window through TakeUntil.
            var savedSubject = this.Subscriptions.DisposeWith(new Subject<Unit>());
            // Holds the most recently picked local photo file; a null file makes
            // GetAndObserveMedia fall back to the photo URL.
            var localPhotoSubject = this.Subscriptions.DisposeWith(new ReplayOneSubject<Windows.Storage.StorageFile>(Schedulers.Default, null));
            // Assigning a new upload subscription disposes the previous one, so only the latest
            // upload can set PhotoUrl.
            var localUploadPhotoDisposable = this.Subscriptions.DisposeWith(new SerialDisposable());

            // SavePart is a manual save (isAutoSave false), so its failures are rethrown to the
            // command, and it is enabled by GetAndObserveCanSave; Publish is enabled by
            // GetAndObserveCanPublish. InitText loads the stored RTF once, while Text and
            // PlainText start null. The three Loaded handlers each get firstLoad and subscribe
            // only when it is true, so coming back to the page does not add duplicate auto-save,
            // back-button or picture subscriptions.
            this.Build(b => b
                .Properties(pb => pb
                    .Attach("FontFamily", () => "Times New Roman")
                    .Attach("FontSize", () => 20)
                    .AttachUserCommand("SavePart", () => this.GetAndObserveCanSave(savedSubject), ct => this.SaveStoryPart(ct, false, savedSubject), null)
                    .AttachUserCommand("Unpublish", ct => this.Unpublish(ct), null)
                    .AttachUserCommand("Publish", () => this.GetAndObserveCanPublish(), ct => this.ValidateAndPublishPart(ct), null)
                    .AttachUserCommand("Preview", ct => this.Preview(ct, savedSubject), null)
                    .AttachUserCommand("ShowSearchYoutubePicker", ct => this.ShowSearchYoutubePicker(ct, savedSubject, localPhotoSubject), null)
                    .AttachUserCommand("ManageMedia", ct => this.ManageMedia(ct, savedSubject, localPhotoSubject), null)
                    .Attach(this.Media, () => this.GetAndObserveMedia(localPhotoSubject))
                    .Attach(this.IsTransferring, () => false)
                    .Attach(this.Title, () => this.CurrentPart.Title)
                    .Attach("InitText", ct => this.GetPartTextRtf(ct, this.CurrentPartId))
                    .Attach(this.Text, () => null as string)
                    .Attach(this.PlainText, () => null as string)
                    .Attach("WordsCount", () => this.GetAndObserveWordsCount())
                    .Attach("CanUndo", () => false)
                    .Attach("CanRedo", () => false)
                    .Attach("UndoCount", () => 0)
                    .Attach("RedoCount", () => 0)
                    .Attach("IsBold", () => false)
                    .Attach("IsItalic", () => false)
                    .Attach("IsUnderline", () => false)
                    .Attach(this.IsSaveSuccess, () => false)
                    .Attach(this.SaveMessage, () => null as string)
                    .Attach(this.IsEditing, () => false)
                    .Attach("IsEditingWithTouch", () => this.GetAndObserveIsEditingWithTouch())
                    .Attach("IsBottomCommandBarVisible", () => this.ObserveIsBottomCommandBarVisible())
                    .Attach(this.YoutubeId, () => CurrentPart.VideoId)
                    .Attach(this.PhotoUrl, () => this.CurrentPart.PhotoUrl)
                    .Attach("SelectedMediaIndex", () => this.GetAndObserveMediaIndex())
                    .Attach("IsIndicatorVisible", () => this.GetAndObserveIsIndicatorVisible())
                    .Attach(this.IsFirstLoad, () => true, null)
                    )   
                    .Children(cb => cb
                        .Add(this.ChangePictureViewModel, () => new ChangeStoryPictureViewModel("EditStoryPart", this.CurrentPart.PhotoUrl), null)
                    )
                    .LoadedUnloaded(
                        (ct, firstLoad) => this.OnRichEditLoad(ct, firstLoad),
                        ct => this.OnRichEditUnload(ct)
                    )
                    .Loaded((ct, firstLoad) => this.SubscribeToAutoSave(ct, firstLoad, savedSubject, localPhotoSubject))
                    .Loaded((ct, firstLoad) => this.SubscribeToBackButton(ct, firstLoad, savedSubject, localPhotoSubject))
                    .Loaded((ct, firstLoad) => this.SubscribeToChangePicture(ct, firstLoad, savedSubject, localPhotoSubject, localUploadPhotoDisposable))
            );
        }

        async Task OnRichEditLoad(CancellationToken ct, bool firstLoad)
        {
            this.IsFirstLoad.Value.OnNext(firstLoad);
        }

        async Task OnRichEditUnload(CancellationToken ct)
        {
            this.IsFirstLoad.Value.OnNext(false);
        }

        /// <summary>
        /// Publish is enabled only while the plain text has content after trimming; whitespace-only
        /// text keeps it disabled.
        /// </summary>
        IObservable<bool> GetAndObserveCanPublish()
        {
            return this.PlainText.Value.Select(text => text.HasValueTrimmed());
        }


        /// <summary>
        /// The swipe indicator appears only when both a photo and a video thumbnail are present,
        /// i.e. more than one item.
        /// </summary>
        private IObservable<bool> GetAndObserveIsIndicatorVisible()
        {
            return this.Media.Value.Select(items => items != null && items.Length > 1);
        }

        /// <summary>
        /// Chooses which media item to select after each change: -1 for none, 0 for one item, and
        /// with two items it compares the new first item to the previous first item.
        /// </summary>
        private IObservable<int> GetAndObserveMediaIndex()
        {
            return this.Media.Value.SelectWithPreviousValue((previous, current) =>
            {
                if(current.Length == 0)
                {
                    return -1;
                }   
                else if (current.Length == 1)
                {
                    return 0;
                }
                else
                {
                    // Both sides are typed as object, so == compares references. Example: previous
                    // [photo, thumbA] and current [photo, thumbB] share the same photo instance,
                    // so the result is 1 and the changed video is selected; a new photo gives 0.
                    // On the first emission previous is null, Safe() and FirstOrDefault yield no
                    // match, so the result is 0.
                    return current[0] == previous.Safe().FirstOrDefault() ? 1 : 0;
                }
            });
        }

        /// <summary>
        /// The photo slot comes first and the thumbnail second, so a photo is always at index 0
        /// when present, which GetAndObserveMediaIndex relies on.
        /// </summary>
        IObservable<object[]> GetAndObserveMedia(IObservable<Windows.Storage.StorageFile> localPhotoSource)
        {
            return this.PhotoUrl.Value
                .CombineLatest(localPhotoSource, (url, file) => file == null ? url.HasValue() ? (object) url : null : file)
                .CombineLatest(this.YoutubeId.Value, (photo, videoId) =>
                {
                    var thumbnailUrl = this.GetVideoThumbnailUrl(videoId);

                    return new[] { photo, thumbnailUrl }.Trim().ToArray();
                });
        }

        /// <summary>
        /// Waits for the child picture view model, then uploads each new cover. Skip(1) ignores the
        /// cover value already present so only a new choice starts an upload. An error is logged
        /// and ends this subscription.
        /// </summary>
        async Task SubscribeToChangePicture(CancellationToken ct, bool firstLoad, IObserver<Unit> savedObserver, ISubject<Windows.Storage.StorageFile> localPhotoSubject, SerialDisposable localSerialDisposable)
        {
            if (firstLoad == true)
            {
                var changePictureViewModel = await this.ChangePictureViewModel.GetAwaiter();
                changePictureViewModel
                    .Cover
                    .Value
                    .Skip(1)
                    .Do((photo) =>
                    {
                        this.UploadPhoto(photo, savedObserver, localPhotoSubject, localSerialDisposable);
                    })
                    .Subscribe(_ => { }, e =>
                    {
                        this.Log().Error("Observing photo changes for upload.", e);
                    })
                    .DisposeWith(this.Subscriptions);
            }
        }

        /// <summary>
        /// This method updates change whenever the text or the title changes
        /// </summary>
        async Task SubscribeToAutoSave(CancellationToken ct, bool firstLoad, ISubject<Unit> savedSubject, IObservable<Windows.Storage.StorageFile> localPhotoSource)
        {
            // While the messaging source reports a shown dialog, Never pauses saving. Otherwise
            // each pass waits for a change followed by 60 quiet seconds (Throttle) and ends early
            // when any save happens (TakeUntil), and Repeat starts the next pass. Example: edits
            // stop at t=0 with no manual save, so an auto-save runs at t=60 s.
            // SelectManyDisposePrevious cancels a save still running when a newer trigger arrives,
            // and auto-saves never rethrow, so the pipeline keeps running after a failed save.
            if (firstLoad == true)
            {
                this.Services().AsyncMessaging.GetAndObserveShown()
                    .SelectManyDisposePrevious(isMsgBoxShow => isMsgBoxShow ? Observable.Never<Unit>() : Observable.Repeat(this.ObserveHasChanges().Throttle(TimeSpan.FromSeconds(60d)).TakeUntil(savedSubject)))
                    .SelectManyDisposePrevious((unit, ct2) => this.SaveStoryPart(ct2, true, savedSubject))
                    .Subscribe(_ => { }, e => this.Log().Error("SubscribeToAutoSave", e))
                    .DisposeWith(this.Subscriptions);
            }
        }

        private async Task SubscribeToBackButton(CancellationToken ct, bool firstLoad, IObservable<Unit> savedSource, IObservable<Windows.Storage.StorageFile> localPhotoSource)
        {
            if (firstLoad)
            {
                // A fresh subscription to GetAndObserveCanSave always starts with false, so the
                // back handler and ShowBackConfirm read this replayed, already connected copy to
                // get the current state instead. The connection is disposed with the page.
                var connectableCanSave = this.GetAndObserveCanSave(savedSource).Replay(1, Schedulers.Default);
                connectableCanSave.Connect().DisposeWith(this.Subscriptions);

                var backbuttonManager = this.Services().BackButtonManager;
                var backbuttonPriority = BackButtonHandlerPriority.Low;

                // The custom back handling applies only while this activity is active and there
                // are unsaved changes or an upload is running. Example: active, canSave false and
                // isTransferring true gives true.
                var shouldHandleObservable = this.GetAndObserveIsActivityActive()
                    .CombineLatest(connectableCanSave, this.IsTransferring.Value, (isPrimary, canSave, isTransferring) => isPrimary && ((canSave) || (isTransferring)));

                var backButtonAction = new ActionAsync(async (ct2) => await this.ShowBackConfirm(ct2, connectableCanSave));

                // The handler is registered with the dispatcher scheduler obtained here, so the
                // confirmation dialogs are run through it.
                var scheduler = await this.GetDispatcher(ct);

                backbuttonManager
                    .RegisterHandler(
                        backbuttonPriority,
                        shouldHandleObservable,
                        backButtonAction,
                        scheduler
                    )
                    .DisposeWith(this.Subscriptions);
            }
        }

        /// <summary>
        /// Returns null for a blank id, which GetAndObserveMedia passes on as a missing thumbnail;
        /// otherwise it formats the id into the thumbnail URL pattern with invariant culture.
        /// </summary>
        string GetVideoThumbnailUrl(string youtubeId)
        {
            if (!youtubeId.HasValueTrimmed())
            {
                return null;
            }
            return "https://img.youtube.com/vi/{0}/default.jpg".InvariantCultureFormat(youtubeId);
        }

        /// <summary>
        /// Unlike the thumbnail helper, a blank id gives an empty string, so saving or publishing
        /// after removing a video sends an empty video URL.
        /// </summary>
        private string GetVideoUrl(string youtubeId)
        {
            if (!youtubeId.HasValueTrimmed())
            {
                return string.Empty;
            }
            return "https://www.youtube.com/watch?v={0}".InvariantCultureFormat(youtubeId);
        }

        /// <summary>
        /// A null pick leaves the video unchanged and skips saving. Otherwise the new video id is
        /// stored and saved as an auto-save, so a failure shows a message instead of throwing.
        /// </summary>
        async Task ShowSearchYoutubePicker(CancellationToken ct, IObserver<Unit> savedObserver, IObservable<Windows.Storage.StorageFile> localPhotoSource)
        {
            var youtubeId = await this.Services().Picker.Pick<YoutubeItemData>(ct, parameters: null);

            if(youtubeId != null)
            {
                this.YoutubeId.Value.OnNext(youtubeId?.Id?.VideoId);

                await SaveStoryPart(ct, true, savedObserver);
            }
        }

        IObservable<int> GetAndObserveWordsCount()
        {
            return this.PlainText.Value.Select(plainText => this.CalculateWordsCount(plainText));
        }

        /// <summary>
        /// Environment.NewLine is listed besides \r and \n; RemoveEmptyEntries drops the empty
        /// pieces left between adjacent separators.
        /// </summary>
        private static readonly string[] WordCountSeparators = new string[] { " ", "\r", "\n", "\t", "\v", Environment.NewLine };

        /// <summary>
        /// Null or whitespace text counts as 0. Example: "  one two\r\nthree " trims to "one
        /// two\r\nthree" and splits into "one", "two", "three", giving 3.
        /// </summary>
        private int CalculateWordsCount(string plainText)
        {
            return plainText.IsNullOrWhiteSpace() ? 0 : plainText
                .Trim()
                .Split(WordCountSeparators, StringSplitOptions.RemoveEmptyEntries)
                .Length;
        }

        /// <summary>
        /// Get the text of the part to display in editor
        /// </summary>
        Task<string> GetPartTextRtf(CancellationToken ct, string partId)
        {
            // Supplies the InitText value loaded once when the page is built; edits flow back
            // through the Text property.
            return this.BusinessServices().Story.GetStoryPartTextAsRtf(ct, partId);
        }

        Task<string> GetPartTextString(CancellationToken ct, string partId)
        {
            return this.BusinessServices().Story.GetStoryPartTextString(ct, partId);
        }

        /// <summary>
        /// Called when user selects a picture
        /// </summary>
        /// <param name="photo">Selected photo</param>
        private void UploadPhoto(Windows.Storage.StorageFile photo, IObserver<Unit> savedObserver, ISubject<Windows.Storage.StorageFile> localPhotoSubject, SerialDisposable localUploadPhotoSerialDisposable)
        {
            //Update property to show the new image right away
            if (photo != null)
            {
                // The local file is pushed first so Media shows the image at once, before the
                // upload has returned a URL.
                localPhotoSubject.OnNext(photo);

                // Keeps the back handler active and makes ShowBackConfirm warn about the running
                // upload.
                this.IsTransferring.Value.OnNext(true);

                // Replacing the serial disposable's content disposes any earlier upload, so a
                // slower earlier upload cannot overwrite PhotoUrl later. When the upload returns,
                // the first URL becomes PhotoUrl, or null if there is none, and the part is
                // auto-saved. The local file stays in localPhotoSubject, so Media keeps showing it
                // ahead of the URL.
                localUploadPhotoSerialDisposable.Disposable = this.ObserveUploadImage(photo)
                    .SelectManyDisposePrevious(async (result, ct) =>
                     {
                         this.PhotoUrl.Value.OnNext(result?.Urls?.FirstOrDefault());

                         await this.SaveStoryPart(ct, true, savedObserver);
                     })
                    .Subscribe(_ =>
                    {
                        // IsTransferring is reset once a result arrives, and also on error after
                        // the failure is logged.
                        this.IsTransferring.Value.OnNext(false);
                    },
                    e =>
                    {
                        this.Log().Error("Uploading Image.", e);
                        this.IsTransferring.Value.OnNext(false);
                    });
            }
        }

        private IObservable<UploadImageOperationResultData> ObserveUploadImage(Windows.Storage.StorageFile photo)
        {
            // FromAsync starts the upload only when subscribed and cancels its token when the
            // subscription is disposed.
            return Observable.FromAsync(ct => this.BusinessServices().Story.UploadStoryPartImage(ct, this.CurrentPartId, photo));
        }

        /// <summary>
        /// On success it signals savedObserver, which resets CanSave and ends the auto-save wait,
        /// then shows a success message. On failure it shows the failure message and logs the
        /// error. Manual saves rethrow, so callers such as Preview stop, while auto-saves swallow
        /// the error so their pipelines keep running.
        /// </summary>
        async Task SaveStoryPart(CancellationToken ct, bool isAutoSave, IObserver<Unit> savedObserver)
        {
            try
            {
                await this.DoSaveStoryPart(ct);

                savedObserver.OnNext();

                this.UpdateSaveMessage(isAutoSave, true);
            }
            catch (Exception ex)
            {
                this.UpdateSaveMessage(isAutoSave, false);

                this.Log()
                    .ErrorIfEnabled(() => "Error in SaveStoryPart", ex);

                if (!isAutoSave)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Example: title and description set, 4 tags and 2 categories gives false because at least
        /// 5 tags are required; at least one category is also needed.
        /// </summary>
        private bool GetIsStoryDetailsComplete()
        {
            return
                this.CurrentStory.Title.HasValue() &&
                this.CurrentStory.Description.HasValue() &&
                this.CurrentStory.Tags.Count() >= 5 &&
                this.CurrentStory.Categories.Count() >= 1;
        }

        /// <summary>
        /// When details are missing, the missing-information activity is shown and the callback
        /// publishes when it completes. The callback ignores the returned value and does not check
        /// the details again.
        /// </summary>
        async Task ValidateAndPublishPart(CancellationToken ct)
        {
            var isStoryDetailsComplete = this.GetIsStoryDetailsComplete();

            if (isStoryDetailsComplete)
            {
                await this.Publish(ct);
            }
            else
            {
                var activity = await
                    this
                    .Activities()
                    .ShowEditStoryMissingInformation(ct, CurrentStory);

                activity.Context.Completion.RegisterCompleteCallback(new ActionAsync<object>(async (ct2, returnValue) =>
                {
                    await this.Publish(ct2);
                }));
            }
        }

        async Task Publish(CancellationToken ct)
        {
            // The story's own language is used when set; otherwise the current language is
            // fetched.
            var language = this.CurrentStory.Language ?? await this.BusinessServices().Languages.GetCurrentLanguage(ct);

            var photo = await this.PhotoUrl.GetAwaiter();
            var youtube = await this.YoutubeId.GetAwaiter();

            var youtubeUrl = this.GetVideoUrl(youtube);

            var storyService = this.BusinessServices().Story;
            // Categories[0] needs at least one category, which GetIsStoryDetailsComplete checks on
            // the direct path. The awaited arguments are read in order at call time, so the latest
            // title and text are sent.
            var storyUpdateTask = storyService.PublishStoryPart(ct
                , this.CurrentPartId
                , await this.Title.GetAwaiter()
                , this.CurrentStory.Id
                , this.CurrentStory.Categories[0].ToStringInvariant()
                , language.Id
                , await this.Text.GetAwaiter()
                , photo
                , youtubeUrl);

            await storyUpdateTask;

            // Completing the activity closes the page once publishing succeeds; a failed publish
            // throws before this line.
            await this.GetActivity().Context.Complete(ct);
        }

        /// <summary>
        /// Only the Unpublish button leads to the service call and closing the page; Cancel or any
        /// other result leaves everything unchanged.
        /// </summary>
        async Task Unpublish(CancellationToken ct)
        {
            var confirmation = await this.Services().AsyncMessaging.Show(
                this.ServiceLocator,
                this.Resources().GetString("EditStory_Unpublish_Title_Single"),
                this.Resources().GetString("EditStory_Unpublish_Body_Single"),
                new CustomMessagingButton(
                    this.Resources().GetString("General_Cancel"),
                    MessagingButtonResult.Cancel,
                    MessagingResult.Cancel
                ),
                new CustomMessagingButton(
                    this.Resources().GetString("EditStory_UnpublishText"),
                    MessagingButtonResult.Unpublish,
                    MessagingResult.Accept
                )
            ).FirstAsync().ToTask(ct);

            if (confirmation == MessagingButtonResult.Unpublish)
            {
                await this.BusinessServices().Story.UnpublishStoryPart(ct, this.CurrentStory.Id, this.CurrentPartId);

                await this.GetActivity().Context.Complete(ct);
            }
        }

        async Task Preview(CancellationToken ct, IObserver<Unit> savedObserver)
        {
            // A manual save runs first and rethrows on failure, so the preview never opens with
            // unsaved text.
            await this.SaveStoryPart(ct, false, savedObserver);

            var story = await this.BusinessServices().Story.GetStory(ct, this.CurrentStory.Id, true, true);

            // Opens the reader at this part's position within the freshly loaded story.
            var activity = await this.Activities().ShowStoryReading(ct, story, new ReadingPosition(story.Id, CurrentPart.Id), true);
        }

        /// <summary>
        /// Shows the two prepared buttons under a body text chosen by GetManageMediaBodyKey, and
        /// returns the first result the dialog reports.
        /// </summary>
        async Task<MessagingButtonResult> ShowManageMedia(CancellationToken ct, bool hasPhoto, bool hasVideo, CustomMessagingButton videoButton, CustomMessagingButton photoButton)
        {
            var confirmation = await this.Services().AsyncMessaging.Show(
                this.ServiceLocator,
                this.Resources().GetString("EditStoryPart_ManageMedia_Title"),
                this.Resources().GetString(GetManageMediaBodyKey(hasPhoto, hasVideo)),
                new[] { videoButton, photoButton }
            ).FirstAsync().ToTask(ct);

            return confirmation;
        }

        public IObservable<bool> GetAndObserveIsEditingWithTouch()
        {
            // True only while input is touch and the editor is in editing mode; either one turning
            // false makes it false.
            return this.Services().UserInteraction.ObserveInteractionMode()
                .Select(mode => mode == InteractionMode.Touch)
                .CombineLatest(this.IsEditing.Value, (isTouch, isEditing) => isTouch && isEditing);
        }

        public IObservable<bool> ObserveIsBottomCommandBarVisible()
        {
            // The bottom bar shows only in the Small page state when not editing.
            return this.Services().PageState.ObserveState()
                .CombineLatest(this.IsEditing.Value, (pageState, isEditing) => pageState.HasFlag(PageState.Small) && !isEditing);
        }

        /// <summary>
        /// Example: photo only gives the photo body, and video only or neither gives the video
        /// body, because the fallback branch is taken whenever hasPhoto is false.
        /// </summary>
        private string GetManageMediaBodyKey(bool hasPhoto, bool hasVideo)
        {
            if (hasPhoto && hasVideo)
            {
                return "EditStoryPart_ManageMedia_PhotoAndVideo_Body";
            }

            return hasPhoto ? "EditStoryPart_ManageMedia_Photo_Body" : "EditStoryPart_ManageMedia_Video_Body";
        }

        async Task ManageMedia(CancellationToken ct, IObserver<Unit> savedObserver, ISubject<Windows.Storage.StorageFile> localPhotoSubject)
        {
            var removePhotoText = this.Resources().GetString("EditStoryPart_ManageMedia_Button_RemovePhoto");
            var removeVideoText = this.Resources().GetString("EditStoryPart_ManageMedia_Button_RemoveVideo");
            var addPhotoText = this.Resources().GetString("EditStoryPart_ManageMedia_Button_AddPhoto");
            var addVideoText = this.Resources().GetString("EditStoryPart_ManageMedia_Button_AddVideo");

            var hasPhoto = (await this.PhotoUrl.GetAwaiter()).HasValueTrimmed();
            var hasVideo = (await this.YoutubeId.GetAwaiter()).HasValueTrimmed();
            // Each button switches between add and remove based on the current state. Example: a
            // photo and no video gives "Remove photo" and "Add video".
            var videoButton = hasVideo ?
                    new CustomMessagingButton(removeVideoText, MessagingButtonResult.RemoveVideo, MessagingResult.Accept)
                    : new CustomMessagingButton(addVideoText, MessagingButtonResult.AddVideo, MessagingResult.Accept);
            var photoButton = hasPhoto ?
                    new CustomMessagingButton(removePhotoText, MessagingButtonResult.RemovePhoto, MessagingResult.Accept)
                    : new CustomMessagingButton(addPhotoText, MessagingButtonResult.AddPhoto, MessagingResult.Accept);

            var manageMediaButton = await this.ShowManageMedia(ct, hasPhoto, hasVideo, videoButton, photoButton);

            await this.ProcessManageMediaAnswer(ct, manageMediaButton, savedObserver, localPhotoSubject);
        }

        async Task ProcessManageMediaAnswer(CancellationToken ct, MessagingButtonResult result, IObserver<Unit> savedObserver, ISubject<Windows.Storage.StorageFile> localPhotoSubject)
        {
            // Results not listed here, such as a dismissed dialog, do nothing. AddPhoto only
            // starts the child's picker; the upload itself is started by SubscribeToChangePicture
            // when the child's Cover changes.
            switch (result)
            {
                case MessagingButtonResult.AddPhoto:
                    var changePictureViewModel = await this.ChangePictureViewModel.GetAwaiter();

                    await changePictureViewModel.ExecuteChangePicture(ct);
                    break;
                case MessagingButtonResult.RemovePhoto:
                    await this.ShowConfirmRemoveMedia(ct, true, savedObserver, localPhotoSubject);
                    break;
                case MessagingButtonResult.AddVideo:
                    await this.ShowSearchYoutubePicker(ct, savedObserver, localPhotoSubject);
                    break;
                case MessagingButtonResult.RemoveVideo:
                    await this.ShowConfirmRemoveMedia(ct, false, savedObserver, localPhotoSubject);
                    break;
            }
        }

        async Task ShowConfirmRemoveMedia(CancellationToken ct, bool removePhoto, IObserver<Unit> savedObserver, ISubject<Windows.Storage.StorageFile> localPhotoSubject)
        {
            var confirmation = await this.Services().AsyncMessaging.Show(this.ServiceLocator,
                this.Resources().GetString(@"EditStoryPart_RemoveMedia_Title"),
                this.Resources().GetString(@"EditStoryPart_RemoveMedia_Body"),
                MessagingButton.Cancel,
                new CustomMessagingButton(
                    this.Resources().GetString(@"EditStoryPart_RemoveMedia_OK"),
                    MessagingButtonResult.Remove,
                    MessagingResult.Accept
                )
            ).FirstAsync().ToTask(ct);

            if (confirmation == MessagingButtonResult.Remove)
            {
                // Both the URL and the local file are cleared, because a local file would
                // otherwise still win over the empty URL in Media.
                if (removePhoto)
                {
                    this.PhotoUrl.Value.OnNext(string.Empty);
                    localPhotoSubject.OnNext(null);
                }
                else
                {
                    this.YoutubeId.Value.OnNext(string.Empty);
                }
                
                // The removal is saved as an auto-save, so a failure shows a message instead of
                // throwing.
                await this.SaveStoryPart(ct, true, savedObserver);
            }
        }

        IObservable<bool> GetAndObserveCanSave(IObservable<Unit> savedSource)
        {
            // Starts false, turns true on any title or text change and false after each save.
            // Example: edit, then save, then edit again gives false, true, false, true.
            return Observable.Merge(
                this.ObserveHasChanges().Select(_ => true),
                savedSource.Select(_ => false)
            ).StartWith(false);
        }

        /// <summary>
        /// This property observable returns an event for each modification made to the story
        /// </summary>
        IObservable<Unit> ObserveHasChanges()
        {
            // Skip(1) drops each property's initial value so loading the page does not count as a
            // change; DistinctUntilChanged ignores repeats of the same value.
            return Observable.Merge(
                this.Text.Value.Trim().Skip(1).DistinctUntilChanged(),
                this.Title.Value.Skip(1).DistinctUntilChanged()
            ).SelectUnit();
        }

        async Task DoSaveStoryPart(CancellationToken ct)
        {
            var text = await this.Text.GetAwaiter();
            var title = await this.Title.GetAwaiter();

            var photo = await this.PhotoUrl.GetAwaiter();
            var youtube = await this.YoutubeId.GetAwaiter();

            var youtubeUrl = this.GetVideoUrl(youtube);

            var storyService = this.BusinessServices().Story;
            // The category is read with FirstOrDefault instead of an index, so an empty category
            // list does not throw at this step the way Publish would.
            await storyService.SaveStoryPart(ct
                , CurrentPartId
                , text
                , title
                , CurrentStory.Id
                , CurrentStory.Categories?.FirstOrDefault().ToStringInvariant()
                , photo
                , youtubeUrl);
        }

        async Task ShowBackConfirm(CancellationToken ct, IObservable<bool> canSaveObservable)
        {
            // While an upload runs the user must confirm first; Cancel keeps the page open, and Ok
            // goes on to the unsaved-changes check.
            if (await this.IsTransferring.GetAwaiter())
            {
                var transferResult = await this.ShowConfirmationMessage(ct, "ImageTransferring_Back_Title", "ImageTransferring_Back_Body", "ImageTransferring_Back_Ok", "General_Cancel");

                if (transferResult == MessagingButtonResult.Cancel)
                {
                    return;
                }
            }

            // Reads the replayed CanSave value, so this is the current state rather than the
            // initial false.
            if (await canSaveObservable.FirstAsync(ct))
            {
                //We give a choice to save or not to save.
                var result = await this.Services().AsyncMessaging.Show(
                    this.ServiceLocator, this.Resources().GetString("EditStoryPart_Back_Title"),
                    this.Resources().GetString("EditStoryPart_Back_Body"),
                    MessagingButton.Cancel,
                    new CustomMessagingButton(
                        this.Resources().GetString("EditStoryPart_Back_Save"),
                        MessagingButtonResult.Save,
                        MessagingResult.Accept
                    ),
                    new CustomMessagingButton(
                        this.Resources().GetString("EditStoryPart_Back_Discard"),
                        MessagingButtonResult.Discard,
                        MessagingResult.Accept
                    )
                ).FirstAsync().ToTask(ct);

                switch (result)
                {
                    case MessagingButtonResult.Save:
                        try
                        {
                            // Calls DoSaveStoryPart directly, so no saved signal or save message
                            // is produced before the page closes. On failure the error is shown
                            // and the page stays open.
                            await this.DoSaveStoryPart(ct);

                        }
                        catch (Exception ex)
                        {
                            await this.LogAndDisplayError(ct, "EditStoryPart_Back_Save", ex, false, true, true);

                            return;
                        }

                        await this.GetActivity().Context.Complete(ct);
                        break;
                    case MessagingButtonResult.Discard:
                        // Discard closes the page without saving; Cancel or any other result falls
                        // through and leaves the page open.
                        await this.GetActivity().Context.Complete(ct);
                        break;
                }
            }
            else
            {
                //No need to confirm if there is no changes.
                await this.GetActivity().Context.Complete(ct);
            }
        }
        
        void UpdateSaveMessage(bool isAutoSave, bool isSuccess)
        {
            this.IsSaveSuccess.Value.OnNext(isSuccess);

            //We reset the message before assigning it in order to make sure the UI will react to the property change.
            this.SaveMessage.Value.OnNext(null);

            // Example: success on an auto-save picks the auto-save message, success on a manual
            // save picks the save message, and any failure picks the failure message.
            var message = this.Resources().GetString(isSuccess ? (isAutoSave ? "EditStoryPart_Notification_AutoSaveSucceed" : "EditStoryPart_Notification_SaveSucceed"): "EditStoryPart_Notification_SaveFailed");

            this.SaveMessage.Value.OnNext(message);
        }

        /// <summary>
        /// Passes the files selected in the file open picker on to the picture view model.
        /// </summary>
        /// <param name="ct">The cancellation token.</param>
        /// <param name="files">The selected files.</param>
        public async Task ContinueFileOpenPicker(CancellationToken ct, IReadOnlyList<Windows.Storage.StorageFile> files)
        {
            // Waits for the child picture view model, then hands the files to it; the child's
            // Cover change is then picked up by SubscribeToChangePicture.
            var changePictureViewModel = await this.ChangePictureViewModel.GetAwaiter();
            await changePictureViewModel.ContinueFileOpenPicker(ct, files);
        } 
    }
}
