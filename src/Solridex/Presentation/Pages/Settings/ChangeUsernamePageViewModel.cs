/*
 * Backs a username-change form: Username and Password properties, both starting empty, gate a
 * Submit command that is enabled once both pass the HasValueTrimmed check. Submit reads both
 * values, calls the profile service's UpdateUsername, and completes the activity only when the
 * result is non-null and successful.
 */
using Solridex.Business.Contracts;
using Solridex.Presentation.Services;

using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;

using System;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.Presentation.Pages.Settings
{
    public class ChangeUsernamePageViewModel : ViewModelBase
    {
        public ChangeUsernamePageViewModel()
        {
            Build(
                b => b.Properties(pb => pb
                .Attach(Username, () => "")
                .Attach(Password, () => "")
                .AttachUserCommand("Submit", ObserveCanSubmit, Submit)));
        }

        private IDynamicProperty<string> Password
        {
            get { return this.GetProperty<string>("Password"); }
        }

        private IDynamicProperty<string> Username
        {
            get { return this.GetProperty<string>("Username"); }
        }

        private IObservable<bool> ObserveCanSubmit()
        {
            return Username.Value.CombineLatest(Password.Value, (userName, password) =>
                userName.HasValueTrimmed() &&
                password.HasValueTrimmed());
        }

        private async Task Submit(CancellationToken ct)
        {
            IProfileService service = this.BusinessServices().Profile;
            string oldPass = await Username;
            string password = await Password;
            // The Username value, held in oldPass, is passed first and the Password value second;
            // the same cancellation token goes to the service and to Complete.
            UpdateResultData result = await service.UpdateUsername(ct, oldPass, password);
            if (result != null && result.IsSuccess)
            {
                await this.GetActivity().Context.Complete(ct);
            }
        }
    }
}
