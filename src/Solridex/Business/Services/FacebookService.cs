/*
 * Runs a Facebook sign-in for the app. Authenticate clears site cookies and starts the Facebook
 * connect step, and ContinueAuthenticate finishes that step with a result object passed in by the
 * caller. HandleResponse turns the returned access token into an app session, trying a login first
 * and falling back to a sign-up. Both paths load the current user and then store the session
 * token, user info and Facebook token in settings.
 */
using ApplicationFramework.Contracts;
using JetBrains.Annotations;
using System;
using System.Threading;
using System.Threading.Tasks;
using Solridex.Business.Contracts;
using Solridex.Business.Extensions;
using Solridex.Business.Repositories;
using Windows.Web.Http;
using Windows.Web.Http.Filters;
using System.Reactive;
using System.Reactive.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Services.Contract.Settings;

namespace Solridex.Business.Services
{
    public class FacebookService : IFacebookService
    {
        private readonly IRepositoryProvider _repositoryProvider;

        private readonly IFacebookConnect _facebookConnect;

        private readonly ISettingsService<string> _settingsService;

        public FacebookService([NotNull] IRepositoryProvider repositoryProvider, [NotNull] IFacebookConnect facebookConnect,
            [NotNull] ISettingsService<string> settingsService)
        {
            _repositoryProvider = repositoryProvider.Validation().NotNull("repositoryProvider");
            _facebookConnect = facebookConnect.Validation().NotNull("facebookConnect");
            _settingsService = settingsService.Validation().NotNull("settingsService");
        }

        public async Task Authenticate(CancellationToken ct)
        {
            // Clearing first means the connect step starts with no cookie left for the site by an
            // earlier session.
            RemoveCookies();
            await _facebookConnect.Connect(ct);
        }

        public async Task<LoginResponseData> ContinueAuthenticate(CancellationToken ct, object authenticationResult)
        {
            ConnectionResponse response = await _facebookConnect.ContinueConnect(ct, authenticationResult);

            // Yields null when the connect response or its access token is null.
            return await HandleResponse(ct, response);
        }

        private async Task<LoginResponseData> Login(CancellationToken ct, string accessToken)
        {
            LoginResponseData result = await _repositoryProvider.FacebookLogin(ct, accessToken);
            UserData userData = await _repositoryProvider.GetCurrentUser(ct);
            // Login sets GetStartedShown to true, while SignUp sets it to false.
            await _settingsService.SetValue("GetStartedShown", true).ToTask(ct);
            await SetUserValues(ct, result, userData, accessToken);

            return result;
        }

        private async Task<LoginResponseData> SignUp(CancellationToken ct, string accessToken)
        {
            // Sign-up needs the user's email, which is fetched from Facebook with the same token
            // before the account is created.
            string email = await _facebookConnect.GetUserEmail(ct, accessToken);
            LoginResponseData result = await _repositoryProvider.FacebookSignUp(ct, email, accessToken);
            UserData userData = await _repositoryProvider.GetCurrentUser(ct);
            await _settingsService.SetValue("GetStartedShown", false).ToTask(ct);
            await SetUserValues(ct, result, userData, accessToken);

            return result;
        }

        private async Task SetUserValues(CancellationToken ct, LoginResponseData result, UserData userData, string facebookSessionToken)
        {
            await _settingsService.SetValue("UserSessionToken", result.Token).ToTask(ct);
            // The stored user combines User from the login or sign-up response with Id from the
            // current-user call.
            await _settingsService.SetCurrentUserInfo(ct, new UserData(result.User, userData.Id));
            // The Facebook token is stored alongside the app session token saved above.
            await _settingsService.SetFacebookSessionToken(ct, facebookSessionToken);
        }

        private void RemoveCookies()
        {
            // Clear all cookies stored for the site
            HttpCookieManager cm = new HttpBaseProtocolFilter().CookieManager;
            // Only cookies for this one site are deleted; cookies for other sites stay in the
            // shared cookie manager.
            var cookies = cm.GetCookies(new Uri("https://www.solridex.com"));
            foreach(var cookie in cookies)
                cm.DeleteCookie(cookie);
        }

        private async Task<LoginResponseData> HandleResponse(CancellationToken ct, ConnectionResponse connectionResponse)
        {
            LoginResponseData result = null;

            // A null response and a response without a token both skip login and sign-up, so the
            // method returns null.
            if(connectionResponse?.AccessToken != null)
            {
                try
                {
                    // Any exception from Login leads to SignUp, including cancellation or a failed
                    // settings write after the server login succeeded. An exception thrown by
                    // SignUp itself propagates to the caller.
                    result = await Login(ct, connectionResponse.AccessToken);
                }
                catch(Exception)
                {
                    // Fall back onto sign up if the login fails, they may be a new user
                    result = await SignUp(ct, connectionResponse.AccessToken);
                }
            }

            return result;
        }
    }
}
