/*
 * Backs a change-email form made of three text fields (new email, confirmation and password), each
 * of which starts as an empty string. Submit is enabled only while all three fields pass
 * HasValueTrimmed. It then reads the fields, sends them to the profile service's UpdateEmail, and
 * completes the current activity when a successful result comes back.
 */
using System;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions;
using Solridex.Presentation.Extensions;
using Solridex.Business.Contracts;

namespace Solridex.Presentation.Pages.Settings
{
    public class ChangeEmailPageViewModel : ViewModelBase
    {
        public ChangeEmailPageViewModel()
        {
            Build(b => b.Properties(pb => pb
                .Attach(NewEmail, () => "")
                .Attach(ConfirmNewEmail, () => "")
                .Attach(Password, () => "")
                .AttachUserCommand("Submit", ObserveCanSubmit, Submit)
            ));
        }

        IDynamicProperty<string> Password { get { return this.GetProperty<string>("Password"); } }

        IDynamicProperty<string> NewEmail { get { return this.GetProperty<string>("NewEmail"); } }

        IDynamicProperty<string> ConfirmNewEmail { get { return this.GetProperty<string>("ConfirmNewEmail"); } }

        IObservable<bool> ObserveCanSubmit()
        {
            return NewEmail.Value.CombineLatest(
                ConfirmNewEmail.Value,
                Password.Value,
                (newEmail, confirmNewEmail, password) => newEmail.HasValueTrimmed() && confirmNewEmail.HasValueTrimmed() && password.HasValueTrimmed());
        }

        async Task Submit(CancellationToken ct)
        {
            // The profile service is fetched at submit time rather than being stored when the view
            // model is built.
            var profile = this.BusinessServices().Profile;

            var newEmail = await NewEmail;
            var password = await Password;
            var confirmNewEmail = await ConfirmNewEmail;

            // Arguments go in the order token, new email, password, confirmation, which is the
            // same order the fields are read above.
            var result = await profile.UpdateEmail(ct, newEmail, password, confirmNewEmail);

            // A null or unsuccessful result leaves the page open, and nothing else happens here.
            if (result != null && result.IsSuccess)
            {
                // On success, completing the activity context ends this page's activity, using the
                // same cancellation token as the update.
                await this.GetActivity().Context.Complete(ct);
            }
        }
    }
}
