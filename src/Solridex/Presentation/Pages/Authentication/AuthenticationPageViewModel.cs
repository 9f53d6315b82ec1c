/*
 * Runs the authentication page, which shows either sign-up or login and can hand off to a Facebook
 * web sign-in. The constructor builds three child view models: sign-up, login and Facebook
 * authentication. Sign-up and login both get the AuthenticateWithFacebook delegate and the shared
 * continuation flag. When the platform returns a web authentication result through
 * ContinueWebAuthentication, the flag is raised and the result goes to the Facebook child. The
 * header text is calculated from the current authentication mode.
 */
using System;
using System.Globalization;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using Windows.Security.Authentication.Web;
using static ApplicationFramework.Services.ContinuationService;
using velneNex.Umbrella;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Observables;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using velneNex.Umbrella.WinRT.Utilities.Status;
using Solridex.Presentation.Content.Authentication;
using Solridex.Presentation.Entities;
using System.Reactive.Disposables;
using System.Reactive.Subjects;

namespace Solridex.Presentation.Pages.Authentication
{
    public class AuthenticationPageViewModel : ViewModelBase, IWebAuthenticationContinuable
    {
        /// <summary>
        /// Shared by both child view models and the continuation path. It starts as false and is
        /// set to true when a web authentication result arrives, so the children can react to a
        /// resumed Facebook flow.
        /// </summary>
        private readonly ReplayOneSubject<bool> _isContinuingFacebookAuth = new ReplayOneSubject<bool>(Schedulers.Default, false, default(ReplayOneSubjectMode));

        public AuthenticationPageViewModel()
        {
            // Sign-up and login get the same delegate and flag, so either one starts the single
            // Facebook child. The mode starts as SignUp, and HeaderMessage is recalculated
            // whenever the mode changes.
            Build(b => b.Children(cb => cb.Add<SignUpViewModel>("SignUpViewModel", () => new SignUpViewModel(AuthenticateWithFacebook, _isContinuingFacebookAuth))
                                          .Add<LoginViewModel>("LoginViewModel", () => new LoginViewModel(AuthenticateWithFacebook, _isContinuingFacebookAuth))
                                          .Add<FacebookAuthenticationViewModel>(FacebookAuthentication))
                        .Properties(pb => pb.Attach(CurrentAuthenticationMode, () => AuthenticationMode.SignUp)
                                            .AttachCalculated(HeaderMessage, CurrentAuthenticationMode, (mode, ct) => FormatHeaderMessage(ct, mode))));
        }

        public IStatusAggregator StatusAggregator { get { return this.Services().StatusAggregator; } }

        public async Task ContinueWebAuthentication(CancellationToken ct, WebAuthenticationResult result)
        {
            // The flag is raised before the Facebook child is awaited, so observers see the
            // continuation as started while the child is still being resolved. The subject is then
            // passed on to the child.
            _isContinuingFacebookAuth.OnNext(true);
            FacebookAuthenticationViewModel facebookAuthentication = await FacebookAuthentication;
            await facebookAuthentication.ContinueWebAuthentication(ct, result, _isContinuingFacebookAuth);
        }

        private IObservable<bool> ObserveIsFacebookAuthenticating()
        {
            return _isContinuingFacebookAuth;
        }

        private IDynamicProperty<AuthenticationMode> CurrentAuthenticationMode { get { return this.GetProperty<AuthenticationMode>(); } }

        private IDynamicProperty<FacebookAuthenticationViewModel> FacebookAuthentication { get { return this.GetProperty<FacebookAuthenticationViewModel>(); } }

        private IDynamicProperty<string> HeaderMessage { get { return this.GetProperty<string>(); } }

        /// <summary>
        /// Loads the format string first, then fills it with the localized word for the mode. For
        /// example, Login is formatted with the AuthenticationPage_Login resource. Any mode other
        /// than SignUp or Login gives an empty header.
        /// </summary>
        private async Task<string> FormatHeaderMessage(CancellationToken ct, AuthenticationMode currentAuthenticationMode)
        {
            var format = await this.Resources().GetStringAsync("AuthenticationPage_HeaderMessage_StringFormat");

            switch (currentAuthenticationMode)
            {
                case AuthenticationMode.SignUp:
                    var caps = await this.Resources().GetStringAsync("AuthenticationPage_SignUp");
                    return String.Format(CultureInfo.CurrentCulture, format, caps);

                case AuthenticationMode.Login:
                    var login = await this.Resources().GetStringAsync("AuthenticationPage_Login");
                    return String.Format(CultureInfo.CurrentCulture, format, login);
            }
            return "";
        }

        private async Task AuthenticateWithFacebook(CancellationToken ct)
        {
            // Awaiting the dynamic property gives the child view model instance.
            FacebookAuthenticationViewModel facebookAuthentication = await FacebookAuthentication;
            await facebookAuthentication.Authenticate(ct);
        }
    }
}
