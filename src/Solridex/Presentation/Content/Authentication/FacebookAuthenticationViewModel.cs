/*
 * Starts Facebook sign-in through the business layer, then finishes it with the web authentication
 * broker's result. Any failure there, including a null result, is logged and shown with a
 * corrective action instead of being thrown, and the caller's observer is told continuation has
 * ended.
 */
using velneNex.Umbrella.Patterns;
using velneNex.Umbrella.Presentation.Light;
using System;
using System.Reactive.Disposables;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Windows.Security.Authentication.Web;

namespace Solridex.Presentation.Content.Authentication
{
    public class FacebookAuthenticationViewModel: ViewModelBase
    {
        public FacebookAuthenticationViewModel()
        {
        }

        public async Task Authenticate(CancellationToken ct)
        {
            await this.BusinessServices().Facebook.Authenticate(ct);
        }

        public async Task ContinueWebAuthentication(CancellationToken ct, WebAuthenticationResult result, IObserver<bool> isContinuingObserver)
        {
            try
            {
                // A null result becomes an exception so it follows the same log-and-display path
                // as a failed continuation.
                if (result == null)
                {
                    throw new NullReferenceException("WebAuthenticationResult was null");
                }
                await this.BusinessServices().Facebook.ContinueAuthenticate(ct, result);
            }
            catch (Exception ex)
            {
                await this.LogAndDisplayError(ct, "AuthenticateWithFacebook", ex, displayCorrectiveAction: true);
            }
            finally
            {
                // Runs after success or error, so the caller's continuing flag always returns to
                // false.
                isContinuingObserver.OnNext(false);
            }
        }
    }
}
