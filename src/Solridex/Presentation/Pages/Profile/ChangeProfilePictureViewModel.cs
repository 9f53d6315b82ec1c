using System;
using velneNex.Umbrella.Logging;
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
    /// The ViewModel to manage updating the profile picture (avatar) of the user.
    /// </summary>
    /// <remarks>
    /// Like <see cref="ChangeProfileBackgroundPictureViewModel"/>: it picks an image, then either forwards it to the
    /// given observer (when used from the edit profile page) or sends it to the backend.
    /// </remarks>
    public class ChangeProfilePictureViewModel : ViewModelBase
    {
        public ChangeProfilePictureViewModel(string referrer,
            IObservable<bool> isCurrentUserProfile = null,
            IObserver<object> profilePicture = null)
        {
            _referrer = referrer;
            _profilePicture = profilePicture;
            Build(b => b
                .Properties(pb => pb
                    .AttachUserCommand(ChangePicture, () => GetAndObserveCanChangePicture(isCurrentUserProfile), ExecuteChangePicture)
                    .Attach("IsChangingPicture", ObserveIsChangingPicture)
                )
            );
        }

        private IDynamicProperty<ICommand> ChangePicture
        {
            get { return this.GetProperty<ICommand>(); }
        }

        private async Task ExecuteChangePicture(CancellationToken ct)
        {
            var fileOpenPicker = new FileOpenPicker { ViewMode = PickerViewMode.Thumbnail, SuggestedStartLocation = PickerLocationId.PicturesLibrary };
            foreach (var fileType in BusinessConstants.ImagePickerAllowedFileTypes)
            {
                fileOpenPicker.FileTypeFilter.Add(fileType);
            }

            var dispatcher = await this.GetDispatcher(ct);
            // The picker has to be shown on the UI thread. The continuation comes back through
            // the page named by "Page", which hands the files to ContinueFileOpenPicker.
            await dispatcher.Run(async _ =>
            {
                fileOpenPicker.ContinuationData.Add("Page", _referrer);
                fileOpenPicker.ContinuationData.Add("EditProfilePictureType",
                    EditProfilePictureType.Profile.ToStringInvariant());
                fileOpenPicker.PickSingleFileAndContinue();
            }, ct);
        }

        private IObservable<bool> GetAndObserveCanChangePicture(IObservable<bool> isCurrentUserProfile)
        {
            // Only one's own picture can be changed; with no observable given, the command can always run.
            return isCurrentUserProfile ?? Observable.Return(true, Schedulers.Default);
        }

        /// <summary>
        /// Called once the picker returns. An empty or null list means the user cancelled.
        /// </summary>
        public async Task ContinueFileOpenPicker(CancellationToken ct, IReadOnlyList<StorageFile> files)
        {
            try
            {
                _isContinuing.OnNext(true);
                if (files.Safe().Empty())
                {
                    return;
                }

                var file = files.First();
                if (_referrer == "EditProfile" && _profilePicture != null)
                {
                    _profilePicture.OnNext(file);
                }
                else
                {
                    await this.BusinessServices().Profile.UpdateProfilePic(ct, file);
                }
            }
            catch (Exception e)
            {
                this.Log().Error("Changing the profile picture failed.", e);
                await this.Services().AsyncMessaging.Show(ServiceLocator,
                    this.Resources().GetString(null, "ChangePicture_Error_Title"),
                    this.Resources().GetString(null, "ChangePicture_Error_Body"),
                    MessagingButton.Ok).FirstAsync(ct);
            }
            finally
            {
                _isContinuing.OnNext(false);
            }
        }

        private IObservable<bool> ObserveIsChangingPicture()
        {
            return Observable.CombineLatest(ChangePicture.Value.ObserveIsExecuting(), _isContinuing,
                (isExecuting, isContinuing) => isExecuting || isContinuing);
        }

        private readonly ISubject<bool> _isContinuing = new BehaviorSubject<bool>(false);
        private readonly string _referrer;
        private readonly IObserver<object> _profilePicture;
    }
}
