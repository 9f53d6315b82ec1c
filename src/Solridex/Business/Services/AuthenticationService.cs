/*
 * Manages the user session: sign-up and login clear the server's cookies, store the returned
 * session token and a GetStartedShown flag in settings, then refetch the current user. Fetching
 * the current user goes through a function built by Funcs.CreateAsyncMemoized. That function is
 * rebuilt on login, on logout, after any failed fetch and after an authentication error, so a
 * later call starts from a fresh one. ValidateLogin and ReAuthenticateAfterUserCredentialsChange
 * run through a helper that wipes stored user info when the server reports an authentication
 * error, then rethrows. Credential validation turns repository results and exceptions into Valid
 * or Invalid results instead of throwing.
 */
using System;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using Windows.Web.Http;
using Windows.Web.Http.Filters;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;
using Solridex.Business.Repositories;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Services.Contract.Settings;
using Solridex.Entities.Enums.Authentication;
using Solridex.Business.Extensions;
using System.Threading;
using Windows.System;

namespace Solridex.Business.Services
{
    public class AuthenticationService : IAuthenticationService, IDisposable
    {
        private readonly IRepositoryProvider _repositoryProvider;
        private readonly ISettingsService<string> _settingsService;
        private readonly CompositeDisposable _subscriptions = new CompositeDisposable();
        /// <summary>
        /// Current-user refresh function; replaced, never mutated, by
        /// ResetMemoizedRefreshCurrentUser.
        /// </summary>
        private FuncAsync<bool> _memoizedRefreshCurrentUser;

        public AuthenticationService(IRepositoryProvider repositoryProvider, ISettingsService<string> settingsService, IScheduler backgroundScheduler)
        {
            _repositoryProvider = repositoryProvider.NotNull("repositoryProvider");
            _settingsService = settingsService.NotNull("settingsService");
            // Builds the refresh function up front so SelfResettingRefreshCurrentUser never calls
            // a null delegate.
            ResetMemoizedRefreshCurrentUser();
        }

        public async Task<CredentialsValidationResult> ValidateCredentials(CancellationToken ct, string propertyName, string propertyValue)
        {
            try
            {
                CredentialsValidationData validation = null;
                // An unrecognised propertyName leaves validation null, which falls to Invalid with
                // a null message.
                switch (propertyName)
                {
                    case "Username":
                        validation = await _repositoryProvider.ValidateNewCredentials(ct, username: propertyValue);
                        break;
                    case "Password":
                        validation = await _repositoryProvider.ValidateNewCredentials(ct, password: propertyValue);
                        break;
                    case "Email":
                        validation = await _repositoryProvider.ValidateNewCredentials(ct, email: propertyValue);
                        break;
                }

                // For example, IsSuccess false gives Invalid with the repository's error message,
                // and a null validation also gives Invalid.
                return validation?.IsSuccess == true
                    ? new CredentialsValidationResult(UserCredentialsValidationState.Valid)
                    : new CredentialsValidationResult(UserCredentialsValidationState.Invalid, validation?.GetErrorMessage());
            }
            catch (SolridexClientException ex)
            {
                // Client errors carry the server's message into the result.
                return new CredentialsValidationResult(UserCredentialsValidationState.Invalid, ex.Response.GetErrorMessage());
            }
            catch (Exception)
            {
                // Any other failure, cancellation included, also ends as Invalid with no message,
                // so callers never see an exception here.
                return new CredentialsValidationResult(UserCredentialsValidationState.Invalid);
            }
        }

        public async Task<LoginResponseData> SolridexSignUp(CancellationToken ct, string email, string username, string password)
        {
            // Cookies from an earlier session are cleared before the sign-up request.
            RemoveCookies();
            var loginResponse = await _repositoryProvider.SolridexSignUp(ct, email, username, password);
            await _settingsService.SetValue("UserSessionToken", loginResponse.Token).ToTask(ct);
            // Sign-up marks GetStartedShown false, whereas login sets it true.
            await _settingsService.SetValue("GetStartedShown", false).ToTask(ct);
            // Runs only after the token is stored; a failure here propagates even though the
            // account was created.
            await ResetAndRefreshCurrentUser(ct);
            return loginResponse;
        }

        public Task<LoginResponseData> Login(CancellationToken ct, string username, string password) =>
            Login(ct, ct2 => _repositoryProvider.SolridexLogin(ct2, username, password));

        /// <summary>
        /// Shared by username/password login and Facebook reauthentication; if executeLogin throws,
        /// no settings are written, though cookies are already gone.
        /// </summary>
        private async Task<LoginResponseData> Login(CancellationToken ct, Func<CancellationToken, Task<LoginResponseData>> executeLogin)
        {
            RemoveCookies();
            var loginResponse = await executeLogin(ct);
            await _settingsService.SetValue("GetStartedShown", true).ToTask(ct);
            await _settingsService.SetValue("UserSessionToken", loginResponse.Token).ToTask(ct);
            await ResetAndRefreshCurrentUser(ct);
            return loginResponse;
        }

        private async Task<LoginResponseData> ReauthenticateCurrentFacebookSession(CancellationToken ct)
        {
            // Takes only the first value of the observed Facebook token.
            var facebookSessionToken = await _settingsService.GetAndObserveFacebookSessionToken().FirstAsync().ToTask(ct);
            return await Login(ct, ct2 => _repositoryProvider.FacebookLogin(ct2, facebookSessionToken));
        }

        public async Task Logout(CancellationToken ct)
        {
            // A failed server logout is logged and swallowed so the local cleanup below still
            // runs.
            try
            {
                await _repositoryProvider.LogOut(ct);
            }
            catch (Exception ex)
            {
                this.Log().Debug("Error trying to make logout API call. App will proceed with local logout steps", ex);
            }

            await _settingsService.SetValue("GetStartedShown", false).ToTask(ct);
            await RemoveCurrentUserSettings(ct);

            // The next refresh must fetch anew rather than reuse the logged-out user's result.
            ResetMemoizedRefreshCurrentUser();
            RemoveCookies();
        }

        private void RemoveCookies()
        {
            var cookieManager = new HttpBaseProtocolFilter().CookieManager;
            // The SOLRIDEX_SERVER environment variable, when set, chooses which host's cookies are
            // deleted; otherwise the fixed default host is used.
            var solridexCookies = cookieManager.GetCookies(new Uri(System.Environment.GetEnvironmentVariable("SOLRIDEX_SERVER") ?? "https://www.storyreader.example"));
            foreach (var cookie in solridexCookies)
            {
                cookieManager.DeleteCookie(cookie);
            }
        }

        private async Task RemoveCurrentUserSettings(CancellationToken ct)
        {
            await _settingsService.ResetCurrentUserInfo(ct);
        }

        public IObservable<UserData> GetAndObserveCurrentUser() =>
            _settingsService.GetValue("User", () => (UserData)null);

        /// <summary>
        /// Blocks the calling thread until the first settings value arrives, which is null when no
        /// user is stored.
        /// </summary>
        public UserData CurrentUser => GetAndObserveCurrentUser().FirstAsync().Wait();

        public IObservable<string> GetAndObserveCurrentUserId() =>
            _settingsService.GetValue("UserId", () => (string)null);

        public async Task ReAuthenticateAfterUserCredentialsChange(CancellationToken ct, string currentUsername, string currentPassword)
        {
            var currentUser = await this.GetCurrentUser(ct);
            // Accounts with Facebook connected re-login with the stored Facebook token; others use
            // the supplied username and password.
            var executeLogin = currentUser?.ConnectedServices?.HasFacebook == true
                ? new Func<CancellationToken, Task<LoginResponseData>>(ReauthenticateCurrentFacebookSession)
                : ct2 => Login(ct2, currentUsername, currentPassword);

            // An authentication error during this re-login clears stored user info before the
            // exception reaches the caller.
            await ValidateWithAuthenticationClearOnError(ct, executeLogin);
        }

        public async Task ResetAndRefreshCurrentUser(CancellationToken ct)
        {
            // Resetting first forces a real fetch even if an earlier refresh already completed.
            ResetMemoizedRefreshCurrentUser();
            await SelfResettingRefreshCurrentUser(ct);
        }

        private void ResetMemoizedRefreshCurrentUser()
        {
            // Fetches the user from the repository and stores it in settings; the bool result has
            // no other use.
            _memoizedRefreshCurrentUser = Funcs.CreateAsyncMemoized(async (ct) =>
            {
                var currentUser = await _repositoryProvider.GetCurrentUser(ct);
                await _settingsService.SetCurrentUserInfo(ct, currentUser);
                return true;
            });
        }

        private async Task SelfResettingRefreshCurrentUser(CancellationToken ct)
        {
            try
            {
                await _memoizedRefreshCurrentUser(ct);
            }
            catch
            {
                // After any failure the function is replaced, so the next call runs a fresh one
                // instead of the one that failed, and the original exception still propagates.
                ResetMemoizedRefreshCurrentUser();
                throw;
            }
        }

        /// <summary>
        /// Returns false only for a client exception that is an authentication error; success and
        /// every other failure return true, so an unreachable server leaves the session valid.
        /// </summary>
        public async Task<bool> ValidateLogin(CancellationToken ct)
        {
            try
            {
                await ValidateWithAuthenticationClearOnError(ct, SelfResettingRefreshCurrentUser);
                return true;
            }
            catch (SolridexClientException ex)
            {
                return !ex.Response.IsAuthenticationError();
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// Catches only SolridexClientException; other exceptions pass through unchanged and
        /// trigger no cleanup.
        /// </summary>
        private async Task ValidateWithAuthenticationClearOnError(CancellationToken ct, Func<CancellationToken, Task> executeValidation)
        {
            object error = null;
            try
            {
                await executeValidation(ct);
            }
            catch (SolridexClientException ex)
            {
                error = ex;
            }

            if (error is SolridexClientException)
            {
                var solridexEx = (SolridexClientException)error;
                // User info is removed before the function reset, so a refresh started after this
                // point has nothing stale to return.
                if (solridexEx.Response.IsAuthenticationError())
                {
                    await RemoveCurrentUserSettings(ct);
                    ResetMemoizedRefreshCurrentUser();
                }

                // ExceptionDispatchInfo rethrows with the original stack trace, which is kept
                // across the await above.
                ExceptionDispatchInfo.Capture(solridexEx).Throw();
            }
        }

        public void Dispose()
        {
            _subscriptions.Dispose();
        }
    }
}
