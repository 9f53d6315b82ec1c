/*
 * Each test uses its own container from AppCore.Create, and Dispose signs out before disposing it.
 * The first test signs a seeded reader in and checks the current user, the stored session token
 * and ValidateLogin, then checks that Logout clears them. The second test covers two failures. A
 * wrong password gives the server's message but is not flagged as an authentication error. An
 * unknown user is flagged as one.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Patterns.IoC;
using velneNex.Umbrella.Services.Contract.Settings;
using Solridex.Business.Contracts;
using Solridex.Business.Extensions;
using Solridex.Tests.Framework;
using Xunit;

namespace Solridex.Tests.Business
{
	/// <summary>
	/// Sign-in through the app's authentication service (as LoginViewModel calls it) against the
	/// story-server stand-in: the session it keeps, the error the login screen shows, sign-out.
	/// </summary>
	[Collection(ServerCollection.Name)]
	public sealed class SignInTests : IDisposable
	{
		private readonly Container _core;
		private readonly CancellationToken _ct = CancellationToken.None;

		public SignInTests(StoryHubServer server)
		{
			_core = AppCore.Create();
		}

		public void Dispose()
		{
			Session.SignOut(_core);
			_core.Dispose();
		}

		[Fact]
		public async Task SignIn_KeepsTheSessionForLaterCalls_AndSignOutEndsIt()
		{
			var auth = _core.Resolve<IAuthenticationService>();
			var settings = _core.Resolve<ISettingsService<string>>();

			var login = await auth.Login(_ct, "clara_reads", Session.Password);

			Assert.Equal("clara_reads", (await auth.GetCurrentUser(_ct)).Username);
			// The token Login returns is the one kept in settings for later calls.
			Assert.Equal(login.Token, await settings.GetSessionToken(_ct));
			Assert.True(await auth.ValidateLogin(_ct));
			// The upper-cased name still matches, so this comparison ignores case.
			Assert.True(await auth.GetIsCurrentUser(_ct, "CLARA_READS"));

			await auth.Logout(_ct);

			Assert.Null(await auth.GetCurrentUser(_ct));
			Assert.False(await auth.ValidateLogin(_ct));
		}

		[Fact]
		public async Task WrongPassword_GivesTheServersMessage_AndSignsNobodyIn()
		{
			var auth = _core.Resolve<IAuthenticationService>();
			// Signing out first means the null current user at the end cannot be left over from an
			// earlier session.
			await auth.Logout(_ct);

			// This password differs from Session.Password, so the seeded account refuses it.
			var error = await Assert.ThrowsAsync<SolridexClientException<LoginResponseData>>(() => auth.Login(_ct, "clara_reads", "readwrite2"));
			var unknown = await Assert.ThrowsAsync<SolridexClientException<LoginResponseData>>(() => auth.Login(_ct, "nobody_here", Session.Password));

			Assert.Equal("The password you entered is incorrect.", error.Response.GetErrorMessage());
			Assert.False(error.Response.IsAuthenticationError());
			Assert.True(unknown.Response.IsAuthenticationError());
			Assert.Null(await auth.GetCurrentUser(_ct));
		}
	}
}
