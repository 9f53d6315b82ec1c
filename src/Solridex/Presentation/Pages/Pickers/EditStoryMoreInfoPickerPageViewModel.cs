/*
 * Backs a picker page that edits a story's completion flag, mature flag, language and license. The
 * incoming MoreInfo parameter supplies the values for four dynamic properties, and the license
 * title is recalculated through the licence service whenever the license changes. Two user
 * commands open pickers and push the chosen values into those properties. After loading, a
 * back-button handler is registered that turns on only while the activity is active and some value
 * differs from the parameter; when it runs, it collects the current values and completes the
 * activity context with them.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Solridex.Business.Entities;
using Solridex.Business.Contracts;
using velneNex.Umbrella.Extensions;
using System.Threading;
using System.Reactive.Linq;
using velneNex.Umbrella;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using velneNex.Umbrella.Services.Input;
using velneNex.Umbrella.Presentation.Light;
using Solridex.Presentation.Pages.Pickers;

namespace Solridex.Presentation.Pages.Pickers
{
    using ApplicationFramework.Extensions;

    public class EditStoryMoreInfoPickerPageViewModel : ViewModelBase
    {
        public StoryMoreInfoData MoreInfo
        {
            get { return this.GetParameter<StoryMoreInfoData>("MoreInfo"); }
        }

        public EditStoryMoreInfoPickerPageViewModel()
        {
            // Each attached property takes its value from the MoreInfo parameter, and LicenseTitle
            // depends on License, so picking a new license also refreshes the displayed title.
            Build(b => b
                .Properties(pb => pb
                    .Attach(IsComplete, () => MoreInfo.IsComplete)
                    .Attach(IsMature, () => MoreInfo.IsMature)
                    .Attach(Language, () => MoreInfo.Language)
                    .Attach(License, () => MoreInfo.License)
                    .AttachCalculated(LicenseTitle, License, (license, ct) => GetLicenseTitle(ct, license))
                    .AttachUserCommand("PickLanguage", PickLanguage)
                    .AttachUserCommand("PickLicense", PickLicense)
                 )
                .Loaded(RegisterBackButtonHandler)
            );
        }


        private IDynamicProperty<bool> IsComplete
        {
            get { return this.GetProperty<bool>(); }
        }

        private IDynamicProperty<bool> IsMature
        {
            get { return this.GetProperty<bool>(); }
        }

        private IDynamicProperty<LanguageData> Language
        {
            get { return this.GetProperty<LanguageData>(); }
        }

        private IDynamicProperty<StoryData> Story
        {
            get { return this.GetProperty<StoryData>(); }
        }

        private IDynamicProperty<StoryLicenseKind> License
        {
            get { return this.GetProperty<StoryLicenseKind>(); }
        }

        private IDynamicProperty<string> LicenseTitle
        {
            get { return this.GetProperty<string>(); }
        }

        /// <summary>
        /// CombineLatest emits only after all four properties have produced a value, and then gives
        /// true if any current value differs from MoreInfo. Language is compared by Id, so a
        /// different instance with the same Id counts as unchanged, and two nulls count as equal;
        /// for example, toggling IsMature from false to true yields true, and toggling it back
        /// yields false again.
        /// </summary>
        private IObservable<bool> GetAndObserveCanSaveMoreInfo()
        {
            return Observable.CombineLatest(
                IsComplete.Value,
                IsMature.Value,
                Language.Value,
                License.Value,
                (isCompleted, isMature, language, license) =>
                    MoreInfo.IsComplete != isCompleted
                    || MoreInfo.IsMature != isMature
                    || MoreInfo.Language?.Id != language?.Id
                    || MoreInfo.License != license
            );
        }

        /// <summary>
        /// A fresh StoryMoreInfoData is filled from the properties, so any of its members not set
        /// here keep the new instance's defaults rather than the parameter's values.
        /// </summary>
        private async Task SaveChanges(CancellationToken ct)
        {
            var result = new StoryMoreInfoData();

            result.IsMature     = await IsMature    .GetAwaiter();
            result.IsComplete   = await IsComplete  .GetAwaiter();
            result.Language     = await Language    .GetAwaiter();
            result.License      = await License     .GetAwaiter();

            await
                this.GetActivity().Context.Complete(ct, result);
        }

        private async Task PickLanguage(CancellationToken ct)
        {
            var pickerService = this.Services().Picker;
            var entity = await Language.GetAwaiter();
            // The current language goes to the picker under the "Entity" key; a null result leaves
            // the property untouched.
            var result = await pickerService.Pick<LanguageData>(ct, null, null, new KeyValuePair<string, object>("Entity", entity));

            if (result != null)
            {
                Language.Value.OnNext(result);
            }
        }

        private async Task PickLicense(CancellationToken ct)
        {
            var pickerService = this.Services().Picker;
            var entity = await License.GetAwaiter();
            // The nullable type lets null mean that nothing was picked, and only a real selection
            // is unwrapped and pushed into License.
            var result = await pickerService.Pick<StoryLicenseKind?>(ct, null, null, new KeyValuePair<string, object>("StoryLicense", entity));
            if (result != null)
            {
                License.Value.OnNext(result.Value);
            }
        }

        private async Task<string> GetLicenseTitle(CancellationToken ct, StoryLicenseKind licenseKind)
        {
            return await this.PresentationServices()
                .LicenceService
                .GetLicenseTitle(ct, licenseKind);
        }

        private async Task RegisterBackButtonHandler(CancellationToken ct)
        {
            var backButtonManager = this.Services().BackButtonManager;
            var priority = default(BackButtonHandlerPriority);
            // Without the canSave condition, pressing back with no changes would still run
            // SaveChanges and complete the activity.
            var isActive = this.GetAndObserveIsActivityActive()
                .CombineLatest(
                    GetAndObserveCanSaveMoreInfo(),
                    (activityActive, canSave) => activityActive && canSave);
            var handlerAction = new ActionAsync(SaveChanges);
            var scheduler = await this.GetDispatcher(ct);

            // Tying the registration to Subscriptions ends the handler together with the view
            // model's other subscriptions.
            backButtonManager
                .RegisterHandler(priority, isActive, handlerAction, scheduler)
                .DisposeWith(Subscriptions);
        }

    }
}
