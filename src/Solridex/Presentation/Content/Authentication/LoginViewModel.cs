/*
 * Drives a login screen in which the user signs in with a username and password or through
 * Facebook. The constructor registers every dynamic property and command with the base class; the
 * private property getters then look those entries up. Each command's can-execute stream is built
 * by combining the field values, the logged-in state and the running state of the other command.
 * This keeps the two sign-in paths from running at the same time. ExecuteLogin turns the possible
 * failures into an inline error message or a no-network dialog.
 */
using CommonServiceLocator;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using velneNex.Umbrella.Presentation.Messaging;
using System;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Solridex.Business;
using Solridex.Business.Extensions;
using velneNex.Umbrella.Presentation;
using System.Reactive.Threading.Tasks;

namespace Solridex.Presentation.Content.Authentication
{
	public class LoginViewModel : ViewModelBase
	{
		/// <summary>
		/// The Facebook flow and its "continuing" signal come from the caller, so this class only
		/// decides when that flow may start.
		/// </summary>
		public LoginViewModel(Func<CancellationToken, Task> authenticateWithFacebook, IObservable<bool> isContinuingFacebookAuth)
		{
			Build(b => b.Properties(pb => pb
				.Attach(Username, () => "")
				.Attach(Password, () => "")
				.AttachBrowserUrl("ForgotPassword")
				.AttachCalculated(LoginErrorMessage, Username, Password, (username, password) => "")
				.AttachUserCommand(Login, () => ObserveCanLogin(isContinuingFacebookAuth), ExecuteLogin)
				.AttachUserCommand(AuthenticateWithFacebook, () => ObserveCanAuthenticateWithFacebook(isContinuingFacebookAuth), authenticateWithFacebook)));
		}

		private IDynamicProperty<string> Password
		{
			get { return this.GetProperty<string>(); }
		}

		private IDynamicProperty<string> Username
		{
			get { return this.GetProperty<string>(); }
		}

		private IDynamicProperty<string> LoginErrorMessage
		{
			get { return this.GetProperty<string>(); }
		}

		private IDynamicProperty<ICommand> AuthenticateWithFacebook
		{
			get { return this.GetProperty<ICommand>(); }
		}

		private IDynamicProperty<ICommand> Login
		{
			get { return this.GetProperty<ICommand>(); }
		}

		private IObservable<bool> ObserveCanLogin(IObservable<bool> isContinuingFacebookAuth)
		{
			// CombineLatest emits nothing until every source has produced a value, which is why
			// the executing streams are seeded with StartWith(false).
			return Observable.CombineLatest(
				Username.Value,
				Password.Value,
				this.BusinessServices().Authentication.GetAndObserveIsLoggedIn(),
				ObserveIsExecutingFacebookAuth(),
				isContinuingFacebookAuth,
			   (userName, password, isLoggedIn, IsSigninInWithFacebook, IsContinuing) => userName.HasValueTrimmed() && password.HasValueTrimmed() && !isLoggedIn && !IsSigninInWithFacebook && !IsContinuing);

		}

		private IObservable<bool> ObserveCanAuthenticateWithFacebook(IObservable<bool> isContinuingFacebookAuth)
		{
			// Facebook sign-in stays disabled while the password login command is running, and the
			// reverse check is in ObserveCanLogin.
			return Observable.CombineLatest(
				isContinuingFacebookAuth,
				ObserveIsExecutingFacebookAuth(),
				this.BusinessServices().Authentication.GetAndObserveIsLoggedIn(),
				ObserveIsExecutingLogin(),
				(isContinuing, isExecuting, isLoggedIn, IsLoggingIn) => !isContinuing && !isExecuting && !isLoggedIn && !IsLoggingIn);
		}

		private IObservable<bool> ObserveIsExecutingFacebookAuth()
		{
			return AuthenticateWithFacebook.Value
				.ObserveIsExecuting()
				.StartWith(false);
		}

		private IObservable<bool> ObserveIsExecutingLogin()
		{
			return Login.Value
				.ObserveIsExecuting()
				.StartWith(false);
		}

		private async Task ExecuteLogin(CancellationToken ct)
		{
			// Ensures no command error is set
			if (!(await LoginErrorMessage.GetAwaiter()).IsNullOrWhiteSpace())
			{
				LoginErrorMessage.Value.OnNext("");
			}

			try
			{
				var auth = this.BusinessServices().Authentication;
				// The current field values are awaited at execution time rather than captured when
				// the command is created.
				var username = await Username.GetAwaiter();
				var password = await Password.GetAwaiter();
				await auth.Login(ct, username, password);
			}
			catch (SolridexClientException exc)
			{
				LoginErrorMessage.Value.OnNext(exc.Response.GetErrorMessage());
			}
			catch (UnavailableResourceException exc)
			{
				// The specific exception types are caught before the general Exception handler, so
				// each one gets its own response.
				if (this.Log().IsErrorEnabled)
				{
					this.Log().Error("UnavailableResourceException occurred", exc);
				}
				// show no network error message
				await this.Services().AsyncMessaging.Show(
								ServiceLocator,
								this.Resources().GetString(null, "NoNetwork_Title"),
								this.Resources().GetString(null, "NoNetwork_Body"),
								MessagingButton.Ok

								).FirstAsync(ct);
			}
			catch (Exception exc)
			{
				if (this.Log().IsErrorEnabled)
				{
					this.Log().Error("An unknow error occurred", exc);
				}

				// Unexpected failures show one localized generic message instead of the exception
				// text.
				var errorMessage = await this.Resources().GetStringAsync("GenericUnknowError");
				LoginErrorMessage.Value.OnNext(errorMessage);
			}
		}
	}
}
