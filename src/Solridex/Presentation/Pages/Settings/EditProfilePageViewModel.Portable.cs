/*
 * Drives a page for editing the signed-in user's profile. It loads the current user into an
 * editable item view model and tracks whether any text field or picture differs from the stored
 * profile. That drives whether saving is allowed, and saving pushes the edits to the profile
 * service. Text fields are edited through a text-input picker whose callbacks write into the
 * item's values, and file-picker results are routed to two child picture view models. On first
 * load a back-button handler is registered: while the page is active and changes are unsaved, it
 * asks whether to save, discard or cancel. A subject shared by the save command and that handler
 * pushes false into the can-save state after each successful save.
 */
using ApplicationFramework;
using ApplicationFramework.Extensions;
using static ApplicationFramework.Services.ContinuationService;
using velneNex.Umbrella;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using velneNex.Umbrella.Presentation.Messaging;
using velneNex.Umbrella.Presentation.Messaging.Show;
using velneNex.Umbrella.Services.Input;
using velneNex.Umbrella.WinRT.Utilities.Status;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using Solridex.Business.Entities;
using Solridex.Business.Extensions;
using Solridex.Presentation.Content.Settings;
using Solridex.Presentation.Extensions;
using Solridex.Presentation.Pages.Profile;
using Windows.Foundation.Collections;
using Windows.Storage;
using System.Runtime.CompilerServices;

namespace Solridex.Presentation.Pages.Settings
{
    public class EditProfilePageViewModel : ViewModelBase, IFileOpenPickerContinuableData
    {
        /// <summary>
        /// Result values given to the custom Save and Discard buttons of the back confirmation;
        /// ShowBackConfirm switches on them, so they must stay distinct from each other and from
        /// the Cancel result.
        /// </summary>
        const MessagingButtonResult SaveChangesButtonResult = (MessagingButtonResult)12;

        const MessagingButtonResult DiscardChangesButtonResult = (MessagingButtonResult)13;

        public EditProfilePageViewModel()
        {
            // Emits once after each successful save through the UpdateProfile command;
            // GetAndObserveCanSave maps each emission to false so the back handler stops
            // intercepting right after saving.
            var savedSubject = new Subject<Unit>().DisposeWith(Subscriptions);

            // Both picture properties start as empty strings, which are not StorageFile, so
            // ObserveCanSaveProfile counts them as unchanged until a file is picked. Content is
            // reloaded whenever the profile service reports a user change or the network returns,
            // and it is not cached.
            Build(b => b
                .Properties(pb => pb
                    .AttachAvvm<EditProfileItemViewModel>(Content.Name, avvmBuilder => avvmBuilder
                        .Execute(CreateEditProfileItem)
                        .RefreshTrigger(() => this.BusinessServices().Profile.ObserveUserChanged())
                        .RefreshAfterNetworkLoss()
                        .NoCache())
                    .Attach("Genders", GetGenders)
                    .Attach(ProfilePicture,
                        () => string.Empty)
                    .Attach(ProfileBackgroundPicture,
                        () => string.Empty)
                    .Attach<string>(SaveMessage,
                        () => (string)null)
                    .Attach(IsSaveSuccess,
                        () => false)
                    .AttachUserCommand("UpdateProfile", ObserveCanSaveProfile, async ct =>
                    {
                        // Reached only when UpdateProfile completes; if it throws, the exception
                        // skips the OnNext, so the can-save state is not reset after a failed
                        // save.
                        await UpdateProfile(ct);
                        savedSubject.OnNext(Unit.Default);
                    })
                    .AttachUserCommand("EditDisplayName", EditDisplayName)
                    .AttachUserCommand("EditLocation", EditLocation)
                    .AttachUserCommand("EditAboutDescription", EditAboutDescription)
                    .AttachUserCommand("EditPersonalWebsite", EditPersonalWebsite))
                .Children(cb => cb
                    .Add(
                        ChangeProfilePictureViewModel,
                        () => new ChangeProfilePictureViewModel("EditProfile", null, ProfilePicture.Value))
                    .Add(
                        ChangeProfileBackgroundPictureViewModel,
                        () => new ChangeProfileBackgroundPictureViewModel("EditProfile", null, ProfileBackgroundPicture.Value)))
                .Loaded((ct, firstLoad) => SubscribeToBackButton(ct, firstLoad, savedSubject)));
        }

        IDynamicProperty<IAsyncValueViewModel<EditProfileItemViewModel>> Content => this.GetProperty<IAsyncValueViewModel<EditProfileItemViewModel>>(
        );

        IDynamicProperty<ChangeProfilePictureViewModel> ChangeProfilePictureViewModel => this.GetProperty<ChangeProfilePictureViewModel>(
        );

        IDynamicProperty<ChangeProfileBackgroundPictureViewModel> ChangeProfileBackgroundPictureViewModel => this.GetProperty<ChangeProfileBackgroundPictureViewModel>(
);

        /// <summary>
        /// Holds either the avatar from the loaded user data or a StorageFile; only a StorageFile
        /// counts as a change and is sent on save.
        /// </summary>
        IDynamicProperty<object> ProfilePicture => this.GetProperty<object>(
        );

        IDynamicProperty<object> ProfileBackgroundPicture => this.GetProperty<object>(
        );

        IDynamicProperty<string> SaveMessage => this.GetProperty<string>(
        );

        IDynamicProperty<bool> IsSaveSuccess => this.GetProperty<bool>(
        );

        string FemaleGenderTextResource => this.Resources().GetString(null, "EditProfilePage_Female");

        string MaleGenderTextResource => this.Resources().GetString(null, "EditProfilePage_Male");

        string OtherGenderTextResource => this.Resources().GetString(null, "EditProfilePage_Other");

        /// <summary>
        /// Registration happens only on the first load, so the handler is added once and lives as
        /// long as Subscriptions.
        /// </summary>
        async Task SubscribeToBackButton(CancellationToken ct, bool firstLoad, IObservable<Unit> savedSource)
        {
            if (firstLoad)
            {
                // Replay(1) keeps the latest can-save value, so late subscribers such as canHandle
                // immediately get the current state instead of waiting for the next change.
                var connectableCanSave = GetAndObserveCanSave(savedSource).Replay(1, Schedulers.Default);
                connectableCanSave.Connect().DisposeWith(Subscriptions);

                var backButtonManager = this.Services().BackButtonManager;
                var priority = default(BackButtonHandlerPriority);
                // The handler only takes the back press while the activity is active and unsaved
                // changes exist; otherwise it does not claim it.
                var canHandle = this.GetAndObserveIsActivityActive().CombineLatest(connectableCanSave, (isPrimary, canSave) => isPrimary && canSave);
                var action = new ActionAsync(ct2 => ShowBackConfirm(ct2, connectableCanSave));
                // The dispatcher is awaited so the handler, and the dialog it shows, are scheduled
                // on the UI dispatcher.
                var scheduler = await this.GetDispatcher(ct);

                backButtonManager.RegisterHandler(priority, canHandle, action, scheduler).DisposeWith(Subscriptions);
            }
        }

        /// <summary>
        /// StartWith(false) keeps the handler inactive until a real value arrives, and each save
        /// pushes false, so back navigation after saving is not intercepted until
        /// ObserveCanSaveProfile emits again.
        /// </summary>
        IObservable<bool> GetAndObserveCanSave(IObservable<Unit> savedSource) => ObserveCanSaveProfile().Merge(savedSource.Select(_ => false)).StartWith(false);

        async Task ShowBackConfirm(CancellationToken ct, IObservable<bool> canSaveObservable)
        {
            var result = await this.Services().AsyncMessaging.Show(
                ServiceLocator,
                this.Resources().GetString(null, "Settings_Back_Title"),
                this.Resources().GetString(null, "Settings_Back_Body"),
                MessagingButton.Cancel,
                new CustomMessagingButton(this.Resources().GetString(null, "Settings_Back_Save"), SaveChangesButtonResult),
                new CustomMessagingButton(this.Resources().GetString(null, "Settings_Back_Discard"), DiscardChangesButtonResult)
            ).FirstAsync(ct);

            // On Save, the activity completes only if UpdateProfile succeeds; a thrown error
            // leaves the page open. Cancel and any other result do nothing, so the user stays on
            // the page.
            switch (result)
            {
                case SaveChangesButtonResult:
                    await UpdateProfile(ct);
                    await this.GetActivity().Context.Complete(ct);
                    break;
                case DiscardChangesButtonResult:
                    await this.GetActivity().Context.Complete(ct);
                    break;
                default:
                    break;
            }
        }

        async Task<EditProfileItemViewModel> CreateEditProfileItem(CancellationToken ct)
        {
            var userData = await this.BusinessServices().Authentication.GetCurrentUser(ct);
            // Pushing the loaded URLs overwrites any StorageFile picked earlier, so a reload
            // caused by a user change drops unsaved picture choices.
            ProfilePicture.Value.OnNext(userData.Avatar);
            ProfileBackgroundPicture.Value.OnNext(userData.BackgroundUrl);

            return this.CreateItemViewModelTracked(
                () => new EditProfileItemViewModel(userData));
        }

        string[] GetGenders()
        {
            // The labels come from the same resources FormatGender compares against, which is what
            // lets a selected label map back to a gender code.
            return new[]
            {
                FemaleGenderTextResource, MaleGenderTextResource, OtherGenderTextResource
            };

        }

        async Task UpdateProfile(CancellationToken ct)
        {
            // The item currently held by Content is used, so edits made through the pickers into
            // that item are what get saved.
            var editProfileItem = await Content.ObserveValues().FirstAsync(ct);

            var gender = await FormatGender(ct, await editProfileItem.Gender);
            // Awaiting a property yields its current value; a URL string is not a StorageFile and
            // becomes null, so an unchanged picture is passed as null.
            var profilePicture = await ProfilePicture as StorageFile;
            var profileBackgroundPicture = await ProfileBackgroundPicture as StorageFile;

            try
            {
                var profileService = this.BusinessServices().Profile;
                // Null text fields are sent as empty strings rather than null.
                var website = await editProfileItem.Website ?? string.Empty;
                var displayName = await editProfileItem.DisplayName ?? string.Empty;
                var isBirthdayPrivate = (bool?)null;
                var birthday = (DateTimeOffset?)null;
                var isGenderPrivate = (bool?)null;
                var location = await editProfileItem.Location ?? string.Empty;
                var about = await editProfileItem.Description ?? string.Empty;

                await profileService.UpdateProfile(
                    ct,
                    displayName,
                    isBirthdayPrivate,
                    birthday,
                    isGenderPrivate,
                    gender,
                    null,
                    location,
                    null,
                    null,
                    null,
                    about,
                    profilePicture,
                    website,
                    null,
                    profileBackgroundPicture);

                UpdateSaveMessage(true);
            }
            catch (Exception)
            {
                UpdateSaveMessage(false);
                // The failure message is set first, then the exception is rethrown so callers such
                // as ShowBackConfirm skip completing the activity.
                throw;
            }
        }

        /// <summary>
        /// Maps a displayed gender label to a one-letter code by exact string comparison. For
        /// example, a blank or whitespace-only value yields "X", the male label yields "M", and a
        /// non-blank value matching no label also falls through to "X".
        /// </summary>
        async Task<string> FormatGender(CancellationToken ct, string gender)
        {
            var genderValue = "X";
            if (gender.HasValueTrimmed())
            {
                if (gender == MaleGenderTextResource)
                    genderValue = "M";
                else if (gender == FemaleGenderTextResource)
                    genderValue = "F";
                else if (gender == OtherGenderTextResource)
                    genderValue = "O";
            }
            return genderValue;
        }

        // User commands

        async Task EditDisplayName(CancellationToken ct)
        {
            // The current value is read first so the picker opens pre-filled; the picker hands the
            // entered text to UpdateDisplayName.
            var editProfileItem = await Content.ObserveValues().FirstAsync(ct);
            var oldValue = await editProfileItem.DisplayName;

            await this.Services().Picker.PickTextInput(ct, UpdateDisplayName, await this.Resources().GetStringAsync("EditDisplayNameTitle_Title"), oldValue, false, 2000);
        }

        async Task UpdateDisplayName(CancellationToken ct, string displayName)
        {
            // Content is read again rather than reusing the earlier item, so if it reloaded while
            // the picker was open, the text goes into the current item.
            var content = await Content.ObserveValues().FirstAsync(ct);
            content.DisplayName.Value.OnNext(displayName);
        }

        async Task EditLocation(CancellationToken ct)
        {
            var editProfileItem = await Content.ObserveValues().FirstAsync(ct);
            var oldValue = await editProfileItem.Location;

            await this.Services().Picker.PickTextInput(ct, UpdateLocation, await this.Resources().GetStringAsync("EditLocationTitle_Title"), oldValue, false, 2000);
        }

        async Task UpdateLocation(CancellationToken ct, string location)
        {
            var content = await Content.ObserveValues().FirstAsync(ct);
            content.Location.Value.OnNext(location);
        }

        async Task EditAboutDescription(CancellationToken ct)
        {
            var editProfileItem = await Content.ObserveValues().FirstAsync(ct);

            var oldValue = await editProfileItem.Description;
            
            // This call differs from the other three edit commands only in passing true instead of
            // false.
            await this.Services().Picker.PickTextInput(ct, UpdateAboutDescription, await this.Resources().GetStringAsync("EditAboutTitle_Title"), oldValue, true, 2000);
        }

        async Task UpdateAboutDescription(CancellationToken ct, string description)
        {
            var content = await Content.ObserveValues().FirstAsync(ct);
            content.Description.Value.OnNext(description);
        }

        async Task EditPersonalWebsite(CancellationToken ct)
        {
            var editProfileItem = await Content.ObserveValues().FirstAsync(ct);

            var oldValue = await editProfileItem.Website;

            await this.Services().Picker.PickTextInput(ct, UpdatePersonalWebsite, await this.Resources().GetStringAsync("EditWebsiteTitle_Title"), oldValue, false, 2000);
        }

        async Task UpdatePersonalWebsite(CancellationToken ct, string website)
        {
            var content = await Content.ObserveValues().FirstAsync(ct);
            content.Website.Value.OnNext(website);
        }

        /// <summary>
        /// CombineLatest emits only after all three sources have produced a value. For example,
        /// unchanged text fields with a picked StorageFile profile picture yield true, enabling
        /// save.
        /// </summary>
        IObservable<bool> ObserveCanSaveProfile()
        {
            return ObserveProfileTextFieldsChanged()
                .CombineLatest(
                    ProfilePicture.Value.Select(value => value != null && value is StorageFile),
                    ProfileBackgroundPicture.Value.Select(value => value != null && value is StorageFile),
                    (fieldsChanged, profilePictureChanged, profileBackgroundPictureChanged) => fieldsChanged || profilePictureChanged || profileBackgroundPictureChanged);
        }

        IObservable<bool> ObserveProfileTextFieldsChanged()
        {
            // SelectManyDisposePrevious switches to the newest item's comparison and drops the old
            // one when Content reloads; DistinctUntilChanged suppresses repeated equal results.
            return Content.ObserveValues()
                .SelectManyDisposePrevious(userProfileSettings => userProfileSettings.GetAndObserveIsDifferentFromCurrentUser())
                .DistinctUntilChanged();
        }

        /// <summary>
        /// The continuation data names which picture the picker was opened for; the parsed value
        /// selects the child view model that receives the files, and any other value is only logged
        /// at debug level.
        /// </summary>
        public async Task ContinueFileOpenPicker(CancellationToken ct, IReadOnlyList<StorageFile> files, ValueSet continuationData)
        {
            object value;
            continuationData.TryGetValue("EditProfilePictureType", out value);
            switch ((EditProfilePictureType)Enum.Parse(typeof(EditProfilePictureType), value.ToString()))
            {
                case EditProfilePictureType.Background:
                    await (await ChangeProfileBackgroundPictureViewModel).ContinueFileOpenPicker(ct, files);
                    break;
                case EditProfilePictureType.Profile:
                    await (await ChangeProfilePictureViewModel).ContinueFileOpenPicker(ct, files);
                    break;
                default:
                    if (this.Log().IsDebugEnabled)
                        this.Log().Debug("No picture type defined in EditProfilePageViewModel.WPA81.cs");
                    break;
            }
        }        

        public IStatusAggregator StatusAggregator => this.Services().StatusAggregator;

        void UpdateSaveMessage(bool isSuccess)
        {
            // The success flag is set before the text so anything reacting to the text sees the
            // matching flag.
            IsSaveSuccess.Value.OnNext(isSuccess);
            // Pushing null before the text makes each call produce a new value even when the
            // message equals the previous one.
            SaveMessage.Value.OnNext(null);
            var textResource = isSuccess ? "EditProfile_Notification_SaveSucceed" : "EditProfile_Notification_SaveFailed";
            var textValue = this.Resources().GetString(null, textResource);
            SaveMessage.Value.OnNext(textValue);
        }
    }
}
