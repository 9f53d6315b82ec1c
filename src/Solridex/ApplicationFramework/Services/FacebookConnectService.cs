/*
 * Signs a user in to Facebook through the WebAuthenticationBroker and reads the user's email from
 * the Graph API. Connect builds the OAuth dialog URL from the app id, redirect URL and scopes,
 * then starts AuthenticateAndContinue on the dispatcher scheduler. ContinueConnect takes the
 * returned WebAuthenticationResult, checks the network on success and converts the result into a
 * ConnectionResponse. SetRedirectUrl decides whether the broker receives a callback URI.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Windows.Security.Authentication.Web;
using ApplicationFramework.Contracts;
using ApplicationFramework.Entities.Facebook;
using ApplicationFramework.Exceptions;
using ApplicationFramework.Extensions;
using velneNex.Umbrella;
using velneNex.Umbrella.Web.Query;
using velneNex.Umbrella.WinRT.Utilities.Services.ApplicationState;
using System.Reactive.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using System.Reactive.Linq;
using System.Reactive.Concurrency;

namespace ApplicationFramework.Services
{
	public class FacebookConnectService : IFacebookConnect
	{
		/// <summary>
		/// These are used when the constructor gets null for scopes.
		/// </summary>
		private static readonly string[] _DefaultScopes = new[]
		                                                  {
		                                                  	"public_profile",
		                                                  	"email",
		                                                  	"user_birthday",
		                                                  	"user_location",
		                                                  	"user_friends",
		                                                  	"user_actions.books",
		                                                  	"user_likes",
		                                                  };
		/// <summary>
		/// GetRequestUri fills {0} with the app id, {1} with the redirect URL and {2} with the
		/// scopes; response_type=token asks the dialog to return an access token rather than a
		/// code.
		/// </summary>
		private const string RequestUrlFormat = "https://www.facebook.com/dialog/oauth" +
		                                        "?client_id={0}" +
		                                        "&redirect_uri={1}" +
		                                        "&scope={2}" +
		                                        "&display=popup" +
		                                        "&response_type=token";

		private readonly IRepository _repository;
		private readonly IScheduler _dispatcherScheduler;
		private readonly IApplicationStateService _applicationStateService;
		private readonly string _appId;
		private readonly string[] _scopes;

		private string _redirectUrl;
		/// <summary>
		/// SetRedirectUrl sets this to true for an ms-app redirect URL, and it chooses which path
		/// Connect takes.
		/// </summary>
		private bool _useSSO;

		public FacebookConnectService
			(IRepository facebookRepository,
			 IApplicationStateService applicationStateService,
			 IScheduler dispatcherScheduler,
			 string appId,
			 string redirectUrl = null,
			 string[] scopes = null)
		{
			_applicationStateService = applicationStateService.Validation().NotNull("applicationStateService");
			_repository = facebookRepository.Validation().NotNull("facebookRepository");
			_dispatcherScheduler = dispatcherScheduler.Validation().NotNull("dispatcherScheduler");
			_appId = appId.Validation().NotNullOrEmpty("appId");
			SetRedirectUrl(redirectUrl);
			_scopes = scopes ?? _DefaultScopes;
		}

		public string ProviderName
		{
			get { return "Facebook"; }
		}

		private Uri GetRequestUri()
		{
			// For example, the scopes email and user_likes become scope=email+user_likes; the app
			// id and redirect URL are each escaped as a single data value.
			return new Uri(RequestUrlFormat.InvariantCultureFormat(
				Uri.EscapeDataString(_appId),
				Uri.EscapeDataString(_redirectUrl),
				_scopes.Select(scope => Uri.EscapeDataString(scope)).JoinBy("+")));
		}

		private Uri GetRedirectUri()
		{
			return new Uri(_redirectUrl);
		}

		public void SetRedirectUrl(string redirectUrl)
		{
			_redirectUrl = redirectUrl ?? WebAuthenticationBroker.GetCurrentApplicationCallbackUri().AbsoluteUri;

			// An ms-app URL selects single sign-on, where the broker is called without a callback
			// URI and the URL is compared with the broker's only for logging.
			if (_redirectUrl.StartsWith("ms-app://", StringComparison.OrdinalIgnoreCase))
			{
				_useSSO = true;

				var expected = WebAuthenticationBroker.GetCurrentApplicationCallbackUri().AbsoluteUri;
				// The URLs match when the broker's callback URI begins with the given URL,
				// ignoring case; a mismatch is only logged as a warning and does not stop the
				// connection.
				if (!expected.StartsWith(_redirectUrl, StringComparison.OrdinalIgnoreCase))
				{
					if (this.Log().IsWarnEnabled)
					{
						this.Log().Warn("SID URLs are not matching.\nCode = " + _redirectUrl + "\nBroker = " + expected);
					}
				}
				else if (this.Log().IsDebugEnabled)
				{
					this.Log().Debug("SID URLs match!\nSID = " + expected);
				}
			}
		}

		public Task<string> GetUserEmail(CancellationToken ct, string accessToken)
		{
			// Builds a GET for /me that asks for name, id and email as JSON, maps the response to
			// FacebookMe and completes with the Email of the first result.
			return _repository
				.Get()

				.AppendPath("/me")
				.Param("access_token", accessToken)
                .Param("format", "json")
				.Param("fields", "name,id,email")

				.ToQuery()
				.ToEntity<FacebookMe>()
				.Select(me => me.Email)
				.FirstAsync(ct);
		}

		public async Task Connect(CancellationToken ct)
		{
		    try
		    {
                // on windows, unlike other auth service, AuthenticateAndContinue must be called on the dispatcher thread.
                if (this._useSSO)
                {
                    await this._dispatcherScheduler.Run(this.Internal_SingleSignOnConnect, ct);
                }
                else
                {
                    await this._dispatcherScheduler.Run(this.Internal_RegularSsoConnect, ct);
                }
            }
		    catch (Exception ex)
		    {
		        if (this.Log().IsErrorEnabled)
		        {
		            this.Log().Error("AuthenticateAndContinue failed.", ex);
		        }
		        // Any failure, including one from the scheduler run, is logged and rethrown
		        // wrapped in ExternalAuthenticationSystemException, so callers see a single
		        // exception type.
		        throw new ExternalAuthenticationSystemException(ex);
            }
        }

	    public async Task<ConnectionResponse> ContinueConnect(CancellationToken ct, object connectionResult)
	    {
	        var result = connectionResult as WebAuthenticationResult;
	        if (result == null)
	        {
	            throw new InvalidOperationException("Cannot continue the connection when no WebAuthenticationResult is provided");
	        }

	        // Only a successful result waits for the network check; other statuses go straight to
	        // ToConnectionResponse.
	        if (result.ResponseStatus == WebAuthenticationStatus.Success)
	        {
	            await AssertNetworkIsAvailable(ct);
	        }

	        return result.ToConnectionResponse(ProviderName);
	    }

		private async Task AssertNetworkIsAvailable(CancellationToken ct)
		{
			// The first value from the network status observable decides the outcome, and false
			// throws UnavailableResourceException.
			var isAvailable = await _applicationStateService
				.NetworkStatusChangedValueObservable
				.FirstAsync(ct);
			if (!isAvailable)
			{
				throw new UnavailableResourceException();
			}
		}

        private async Task Internal_RegularSsoConnect(CancellationToken ct2)
        {
            // AuthenticateAndContinue returns no result here, and the WebAuthenticationResult
            // reaches ContinueConnect afterwards; this path passes the redirect URI as the
            // callback.
            WebAuthenticationBroker.AuthenticateAndContinue(
                this.GetRequestUri(), this.GetRedirectUri(), null, WebAuthenticationOptions.None);
        }

        private async Task Internal_SingleSignOnConnect(CancellationToken ct2)
        {
            // Passes null as the callback URI; this is the single sign-on case, chosen when the
            // redirect URL is an ms-app URL.
            WebAuthenticationBroker.AuthenticateAndContinue(this.GetRequestUri(), null, null, WebAuthenticationOptions.None);
        }
    }
}
