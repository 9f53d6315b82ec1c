/*
 * Backs a password-change form: three string properties, each starting as an empty string, feed a
 * Submit command whose availability is recomputed from their latest values. When the command runs,
 * it reads the three values, passes them to the profile service's UpdatePassword call, and
 * completes the page's activity only on a successful result.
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
    public class ChangePasswordPageViewModel : ViewModelBase
    {
        public ChangePasswordPageViewModel()
        {
            Build(b =>
                b.Properties(pb =>
                    pb.Attach(NewPassword, () => "")
                        .Attach(ConfirmNewPassword, () => "")
                        .Attach(Password, () => "")
                        .AttachUserCommand("Submit", ObserveCanSubmit, Submit)));
        }

        private IDynamicProperty<string> Password
        {
            get { return this.GetProperty<string>("Password"); }
        }

        private IDynamicProperty<string> NewPassword
        {
            get { return this.GetProperty<string>("NewPassword"); }
        }

        private IDynamicProperty<string> ConfirmNewPassword
        {
            get { return this.GetProperty<string>("ConfirmNewPassword"); }
        }

        private IObservable<bool> ObserveCanSubmit()
        {
            // CombineLatest emits nothing until each of the three value streams has produced a
            // value, then re-evaluates on every change, so the command is enabled only while the
            // HasValueTrimmed check holds for all three.
            return NewPassword.Value.CombineLatest(
                ConfirmNewPassword.Value,
                Password.Value,
                (newPassword, confirmNewPassword, password) =>
                newPassword.HasValueTrimmed() &&
                confirmNewPassword.HasValueTrimmed() &&
                password.HasValueTrimmed());
        }

        private async Task Submit(CancellationToken ct)
        {
            IProfileService service = this.BusinessServices().Profile;
            string oldPass = await NewPassword;
            string password = await Password;
            string confirmNewPassword = await ConfirmNewPassword;
            // Arguments go in this order: the NewPassword value (held in oldPass), then Password,
            // then ConfirmNewPassword.
            UpdateResultData result
                = await service.UpdatePassword(ct,
                                               oldPass, password, confirmNewPassword);
            // A null or unsuccessful result leaves the page open with no further action.
            if( result != null && result.IsSuccess )
            {
                await this.GetActivity().Context.Complete(ct);
            }
        }
    }
}
