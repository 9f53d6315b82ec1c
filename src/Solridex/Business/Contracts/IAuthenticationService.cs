/*
 * Authentication contract: credential checks, sign-up, login, logout and re-authentication return
 * tasks that take a CancellationToken first, while the current user and user id are exposed as
 * observables.
 */
using LoginResponseData = Solridex.Business.Contracts.LoginResponseData;
using UserData = Solridex.Business.Contracts.UserData;
using Solridex.Business.Entities;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.Business.Contracts
{
	public interface IAuthenticationService
	{
		/// <summary>
		/// propertyName selects which field propertyValue is checked as.
		/// </summary>
		Task<CredentialsValidationResult> ValidateCredentials(CancellationToken ct, string propertyName, string propertyValue);
		Task<LoginResponseData> SolridexSignUp(CancellationToken ct, string email, string username, string password);
		Task<LoginResponseData> Login(CancellationToken ct, string username, string password);
		IObservable<UserData> GetAndObserveCurrentUser();
		/// <summary>
		/// The stored user right now (null when signed out); waits for the settings store.
		/// </summary>
		UserData CurrentUser { get; }
		IObservable<string> GetAndObserveCurrentUserId();
		Task Logout(CancellationToken ct);
		Task<bool> ValidateLogin(CancellationToken ct);
		Task ResetAndRefreshCurrentUser(CancellationToken ct);
		/// <summary>
		/// Takes the user's current username and password after they have changed.
		/// </summary>
		Task ReAuthenticateAfterUserCredentialsChange(CancellationToken ct, string currentUsername, string currentPassword);
	}
}
