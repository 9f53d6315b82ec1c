/*
 * Lets the user pick a profile background image, then either passes it to a supplied observer or
 * uploads it. The change-picture command opens a file picker on the UI dispatcher and tags it with
 * continuation data. The picker does not return the file directly: the app later calls
 * ContinueFileOpenPicker with the chosen files. That method takes the first file and routes it. A
 * replay subject tracks whether that continuation is running, and combined with the command's
 * executing state it drives the IsChangingPicture property.
 */
using System;
using velneNex.Umbrella.Concurrency;
using Solridex.Business;
using Solridex.Business.Extensions;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using velneNex.Umbrella.Presentation.Messaging;
using Windows.Storage.Pickers;
using Windows.ApplicationModel.Activation;
using CommonServiceLocator;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using Solridex.Business.Contracts;
using Windows.Storage;
using Windows.Storage.Streams;
using System.Windows.Input;
using Solridex.Business.Entities;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using System.Windows;
using velneNex.Umbrella.Utilities;
using velneNex.Umbrella.Presentation;

namespace Solridex.Presentation.Pages.Profile
{
    /// <summary>
    /// The ViewModel to manage updating the background picture for the user's profile.
    /// </summary>
    /// <remarks>
    /// This ViewModel picks an image, then either forwards it to the given observer (when used from the edit profile page)
    /// or sends it to the backend.
    /// </remarks>
    public class ChangeProfileBackgroundPictureViewModel : ViewModelBase
    {
        public ChangeProfileBackgroundPictureViewModel(string parentPageName,
            IObservable<bool> canChangeProfileBackgroundPictureObservable = null,
            IObserver<object> profileBackgroundPicture = null)
        {
            _parentPageName = parentPageName;
            _profileBackgroundPicture = profileBackgroundPicture;
            // Registers the command, whose enabled state comes from the optional observable, and
            // the IsChangingPicture flag.
            Build(b => b
                .Properties(pb => pb
                    .AttachUserCommand(ChangePicture, () => GetAndObserveCanChangePicture(canChangeProfileBackgroundPictureObservable), ExecuteChangePicture)
                    .Attach("IsChangingPicture", ObserveIsChangingBackgroundPicture)
                )
            );
        }

        private IDynamicProperty<ICommand> ChangePicture
        {
            get { return this.GetProperty<ICommand>(); }
        }

        private async Task ExecuteChangePicture(CancellationToken ct)
        {
            await ChoosePicture(ct);
        }

        private async Task OnProfileBackgroundPicturePicked(CancellationToken ct, StorageFile file)
        {
            // An empty pick reaches here as null and is ignored silently, without an upload or an
            // error.
            if (file == null)
            {
                return;
            }
            // Both conditions must hold to forward the file. For example, a parent named
            // "EditProfile" with no observer still falls through to the backend upload.
            if (_parentPageName == "EditProfile" && _profileBackgroundPicture != null)
            {
                _profileBackgroundPicture.OnNext(file);
            }
            else
            {
                await this.BusinessServices().Profile.UpdateBackground(ct, file);
            }
        }

        // This just wraps the actual ChoosePicture(CancellationToken, FileOpenPicker) method - if we execute that overload directly, we will never
        // be able to assert anything about the file picker.
        async Task ChoosePicture(CancellationToken ct)
        {
            var fileOpenPicker = new FileOpenPicker { ViewMode = PickerViewMode.Thumbnail, SuggestedStartLocation = PickerLocationId.PicturesLibrary };
            foreach (var fileType in BusinessConstants.ImagePickerAllowedFileTypes)
            {
                fileOpenPicker.FileTypeFilter.Add(fileType);
            }

            await ChoosePicture(ct, fileOpenPicker);
        }

        private IObservable<bool> GetAndObserveCanChangePicture(IObservable<bool> canChangeProfileBackgroundPictureObservable)
        {
            // Without a caller-supplied observable, the command is enabled by a single true value.
            return canChangeProfileBackgroundPictureObservable ?? Observable.Return(true, Schedulers.Default);
        }

        private async Task ChoosePicture(CancellationToken ct, FileOpenPicker fileOpenPicker)
        {
            // The picker has to be shown from the UI thread, so the call is marshalled through the
            // view's dispatcher.
            var dispatcher = await this.GetDispatcher(ct);
            await dispatcher.Run(async _ =>
            {
                //Set ContinuationData with the information about which property must be updated by the ContinueFileOpenPicker method
                fileOpenPicker.ContinuationData.Add("EditProfilePictureType",
                    EditProfilePictureType.Background.ToStringInvariant());
                // The AndContinue picker hands its result back through the app activation path.
                // The continuation data lets that path tell a background pick apart from other
                // picture picks.
                fileOpenPicker.PickSingleFileAndContinue();
            }, ct);
        }

        public async Task ContinueFileOpenPicker(CancellationToken ct, IReadOnlyList<StorageFile> files)
        {
            try
            {
                // Raised first so IsChangingPicture stays true after the command has finished and
                // the file is still being processed.
                _isContinuing.OnNext(true);
                // A null or empty list is logged and skipped, and the finally block still clears
                // the flag.
                if (files.Safe().Empty())
                {
                    if (this.Log().IsDebugEnabled)
                    {
                        this.Log().Debug("No file picked. Moving on.");
                    }
                    return;
                }
                // Only the first file is used, and any further files are ignored.
                var file = files.First();
                await OnProfileBackgroundPicturePicked(ct, file);
            }
            catch
            {
                // Any exception from forwarding or uploading, including cancellation, ends here
                // and is shown as a generic error dialog.
                await DisplayErrorMessage(ct);
            }
            finally
            {
                _isContinuing.OnNext(false);
            }
        }

        private IObservable<bool> ObserveIsChangingBackgroundPicture()
        {
            // The result is true while either source is true. For example, a finished command
            // (false) with an active continuation (true) still yields true.
            return Observable.CombineLatest(ChangePicture.Value.ObserveIsExecuting(), _isContinuing,
                (isExecuting, isContinuing) => isExecuting || isContinuing);
        }

        private async Task DisplayErrorMessage(CancellationToken ct)
        {
            // FirstAsync waits until the dialog produces its first result, or until the token
            // cancels.
            await this.Services().AsyncMessaging.Show(ServiceLocator,
                this.Resources().GetString(null, "ChangePicture_Error_Title"),
                this.Resources().GetString(null, "ChangePicture_Error_Body"),
                MessagingButton.Ok).FirstAsync(ct);
        }

        /// <summary>
        /// Holds one value so new subscribers get the latest continuation state.
        /// </summary>
        private readonly ISubject<bool> _isContinuing = new ReplaySubject<bool>(1);
        private readonly string _parentPageName;
        /// <summary>
        /// Receives the picked StorageFile typed as object when the page forwards instead of
        /// uploading.
        /// </summary>
        private readonly IObserver<object> _profileBackgroundPicture;
    }
}
