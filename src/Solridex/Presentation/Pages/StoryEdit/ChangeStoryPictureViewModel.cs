/*
 * Lets the user pick a new cover picture for a story and exposes the cover state to the view. The
 * constructor builds the dynamic properties: a command that opens the file picker, the picked
 * Cover file, the CoverUrl passed in, and the calculated HasImage and CoverText. Picking happens
 * in two phases: ExecuteChangePicture launches the picker with PickSingleFileAndContinue, and
 * ContinueFileOpenPicker later receives the chosen files and pushes the first one into Cover.
 * _isContinuing tracks the second phase so that ObserveIsChangingPicture can report activity
 * across both.
 */
using velneNex.Umbrella.Presentation;
using velneNex.Umbrella.Presentation.Light;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Solridex.Business;
using Windows.Storage.Pickers;
using Windows.Storage;
using velneNex.Umbrella.Presentation.Messaging;
using velneNex.Umbrella.Extensions;
using Solridex.Business.Extensions;

namespace Solridex.Presentation.Pages.StoryEdit
{
    public class ChangeStoryPictureViewModel : ViewModelBase
    {
        private readonly string _parentPageName;
        /// <summary>
        /// Replays the latest flag to new subscribers. It emits nothing until
        /// ContinueFileOpenPicker first runs, so the CombineLatest in ObserveIsChangingPicture
        /// produces no value before then.
        /// </summary>
        private readonly ISubject<bool> _isContinuing = new ReplaySubject<bool>(1);

        public ChangeStoryPictureViewModel(string parentPageName, string coverUrl)
        {
            _parentPageName = parentPageName;

            this.Build(b => b
                .Properties(pb => pb
                    .AttachUserCommand(ChangeCoverPicture, ExecuteChangePicture)

                    .AttachCalculated(CoverText, Cover,
                        (c, ct) => GetCoverText(ct, c, coverUrl))

                    .Attach<StorageFile>(Cover,
                        () => (StorageFile)null)

                    .Attach(CoverUrl,
                        () => coverUrl)

                    .AttachCalculated(HasImage, Cover, CoverUrl,
                        (cover, coverUri) => (cover != null) || coverUri.HasValueTrimmed())
                )
            );
        }

        private IDynamicProperty<bool> HasImage
        {
            get
            { return this.GetProperty<bool>("HasImage"); }
        }

        private IDynamicProperty<string> CoverUrl
        {
            get
            { return this.GetProperty<string>("CoverUrl"); }
        }

        private IDynamicProperty<string> CoverText
        {
            get
            { return this.GetProperty<string>("CoverText"); }
        }

        private IDynamicProperty<ICommand> ChangeCoverPicture
        {
            get
            { return this.GetProperty<ICommand>("ChangeCoverPicture"); }
        }

        public IDynamicProperty<StorageFile> Cover
        {
            get
            { return this.GetProperty<StorageFile>("Cover"); }
        }

        /// <summary>
        /// Builds the resource key from the parent page name plus a suffix. For example,
        /// "StoryEdit" with no file and no URL looks up "StoryEdit_NoCover".
        /// </summary>
        private async Task<string> GetCoverText(CancellationToken ct, StorageFile cover, string coverUrl)
        {
            return await this.Resources()
                    .GetStringAsync(_parentPageName + ((cover != null) || coverUrl.HasValue()
                        ? "_HasCover"
                        : "_NoCover"));
        }

        public async Task<StorageFile> GetCover(CancellationToken ct)
        {
            return await this.Cover;
        }

        public async Task ExecuteChangePicture(CancellationToken ct)
        {
            // Pick image from library
            FileOpenPicker fileOpenPicker = new FileOpenPicker();

            fileOpenPicker.ViewMode = PickerViewMode.Thumbnail;
            fileOpenPicker.SuggestedStartLocation = PickerLocationId.PicturesLibrary;

            // Only the file types allowed by the business layer can be picked.
            foreach (var filter in BusinessConstants.ImagePickerAllowedFileTypes)
            {
                fileOpenPicker.FileTypeFilter.Add(filter);
            }

            await ChangePicturePartial(ct, fileOpenPicker);
        }

        private async Task OnCoverPicturePicked(CancellationToken ct, StorageFile file)
        {
            if (file != null)
            {
                // A null file leaves the previous cover unchanged.
                Cover.Value.OnNext(file);
            }
        }

        private async Task ChangePicturePartial(CancellationToken ct, FileOpenPicker fileOpenPicker)
        {
            var scheduler = await this.GetDispatcher(ct);
            // The picker is launched on the UI dispatcher.
            await scheduler.Run(async (ct2) =>
            {
                // The "Page" entry tells the continuation which page should receive the result.
                // PickSingleFileAndContinue returns at once, so the command's execution ends
                // before the user has picked anything.
                fileOpenPicker.ContinuationData.Add("Page", _parentPageName);
                fileOpenPicker.PickSingleFileAndContinue();
            },
            ct);
        }

        public async Task ContinueFileOpenPicker(CancellationToken ct, IReadOnlyList<StorageFile> files)
        {
            try
            {
                // Marks the continuation phase as busy. The finally block resets it on every exit
                // path, including an empty result or an exception.
                _isContinuing.OnNext(true);

                if (files.Safe().Empty())
                {
                    if (this.Log().IsDebugEnabled)
                    {
                        this.Log().Debug("No file picked. Moving on.");
                    }

                    return;
                }

                // Only the first file is used, even if several arrive.
                var file = files.First();
                await OnCoverPicturePicked(ct, file);
            }
            catch (Exception)
            {
                // Any failure while applying the file is turned into an error dialog rather than
                // rethrown.
                await DisplayErrorMessage(ct);
            }
            finally
            {
                _isContinuing.OnNext(false);
            }
        }

        private IObservable<bool> ObserveIsChangingPicture()
        {
            // Reports busy while either the picker command is running or a continuation is in
            // progress.
            return ChangeCoverPicture.Value
                .ObserveIsExecuting()
                .CombineLatest(_isContinuing,
                    (isExecuting, isContinuing) => isExecuting || isContinuing);
        }

        private async Task DisplayErrorMessage(CancellationToken ct)
        {
            // FirstAsync makes the await complete when the dialog yields its first result.
            await this.Services().AsyncMessaging
                .Show(ServiceLocator, 
                    caption: this.Resources().GetString(null, "ChangePicture_Error_Title"),
                    text: this.Resources().GetString(null, "ChangePicture_Error_Body"), 
                    buttons: MessagingButton.Ok)
                .FirstAsync(ct);
        }
    }
}
