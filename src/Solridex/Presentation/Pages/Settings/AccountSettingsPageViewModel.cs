/*
 * Builds the account settings view model: the current user is loaded asynchronously into
 * "Content", alongside three navigation commands for changing username, password and email, and a
 * language picker. The user is fetched again when the profile service reports a user change or
 * after network loss, and caching is turned off for it. The three commands share one availability
 * stream, so while any one of them is executing, all three are disabled.
 */
using System;
using System.Reactive.Linq;
using System.Windows.Input;
using velneNex.Umbrella;
using velneNex.Umbrella.Presentation;
using Solridex.Business.Extensions;
using Solridex.Presentation.Activities;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using Solridex.Presentation.Extensions;
using System.Threading;
using System.Threading.Tasks;
using Solridex.Business.Contracts;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions;

namespace Solridex.Presentation.Pages.Settings
{
    public class AccountSettingsPageViewModel : ViewModelBase
    {
        public AccountSettingsPageViewModel()
        {
            Build(b => b.Properties(pb => pb
                .AttachAvvm<UserData>("Content", ab => ab
                    .Execute(GetCurrentUser)
                    .RefreshTrigger(() => this.BusinessServices().Profile.ObserveUserChanged())
                    .RefreshAfterNetworkLoss()
                    .NoCache())
                .AttachUserCommand(ShowChangeUsername, ObserveCanNavigateToEditPages, this.Activities().ShowChangeUsername)
                .AttachUserCommand(ShowChangePassword, ObserveCanNavigateToEditPages, this.Activities().ShowChangePassword)
                .AttachUserCommand(ShowChangeEmail, ObserveCanNavigateToEditPages, this.Activities().ShowChangeEmail)
                .AttachLanguagePicker()
            ));
        }

        /// <summary>
        /// Looks up the command by the same name the constructor's AttachUserCommand registered it
        /// under, so the string must match.
        /// </summary>
        IDynamicProperty<ICommand> ShowChangeUsername { get { return this.GetProperty<ICommand>("ShowChangeUsername"); } }

        IDynamicProperty<ICommand> ShowChangePassword { get { return this.GetProperty<ICommand>("ShowChangePassword"); } }

        IDynamicProperty<ICommand> ShowChangeEmail { get { return this.GetProperty<ICommand>("ShowChangeEmail"); } }

        IObservable<bool> ObserveCanNavigateToEditPages()
        {
            // StartWith(false) is needed because CombineLatest emits nothing until every source
            // has produced a value; without it, availability would stay unset until all three
            // commands had reported. For example, username executing (true) with the others idle
            // (false) gives !true && !false && !false = false, disabling every command.
            return ShowChangeUsername.Value.ObserveIsExecuting().StartWith(false).CombineLatest(
                    ShowChangePassword.Value.ObserveIsExecuting().StartWith(false),
                    ShowChangeEmail.Value.ObserveIsExecuting().StartWith(false),
                    (IsShowingChangeUsername, IsShowingShowChangePassword, IsShowingShowChangeEmail) => !IsShowingChangeUsername && !IsShowingShowChangePassword && !IsShowingShowChangeEmail);
        }

        /// <summary>
        /// Passes the cancellation token straight to the authentication service, so a refresh that
        /// is cancelled can stop the request.
        /// </summary>
        private Task<UserData> GetCurrentUser(CancellationToken ct)
        {
            return this.BusinessServices().Authentication.GetCurrentUser(ct);
        }
    }
}
