/*
 * Each test signs up a fresh user, so its edits touch no seeded account. The first test watches
 * ObserveUserChanged around one UpdateProfile call. It then compares the authentication service's
 * current user with what GetUser reads back. The second test changes the password, then the
 * username. After each change the session must still hold, and the outdated credentials must be
 * refused with the server's incorrect-password message. Dispose signs out before disposing the
 * container.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Patterns.IoC;
using Solridex.Business.Contracts;
using Solridex.Business.Extensions;
using Solridex.Tests.Framework;
using Xunit;

namespace Solridex.Tests.Business
{
	/// <summary>
	/// The settings and profile jobs through the profile service (as the edit profile and account
	/// settings pages call it), for a new user: a profile edit is stored for the signed-in user and
	/// read back from the server; a changed password or username signs the user in again with it.
	/// </summary>
	[Collection(ServerCollection.Name)]
	public sealed class ProfileSettingsTests : IDisposable
	{
		private readonly Container _core;
		private readonly CancellationToken _ct = CancellationToken.None;

		public ProfileSettingsTests(StoryHubServer server)
		{
			_core = AppCore.Create();
		}

		public void Dispose()
		{
			Session.SignOut(_core);
			_core.Dispose();
		}

		[Fact]
		public async Task AProfileEdit_IsKeptForTheSignedInUser_AndReadBack()
		{
			var me = await Session.SignUpNew(_core);
			var profile = _core.Resolve<IProfileService>();
			// One Unit is added per announcement; the subscription ends before the read-back, so
			// Assert.Single counts only what the update emitted.
			var changed = new List<Unit>();

			using (profile.ObserveUserChanged().Subscribe(changed.Add))
			{
				// Five positions carry values: the name, "F", the location, the description and
				// the website; every other position is passed null.
				await profile.UpdateProfile(_ct, "Pat Writer", null, null, null, "F", null, "Leeds", null, null, null, "Sea stories.", null, "https://pat.example.org", null, null);
			}
			var current = await _core.Resolve<IAuthenticationService>().GetCurrentUser(_ct);
			var read = await profile.GetUser(_ct, me);

			Assert.Single(changed);
			Assert.Equal(new object[] { me, "Pat Writer", "Leeds", "Sea stories." }, new object[] { current.Username, current.Name, current.Location, current.Description });
			Assert.Equal(new object[] { "Pat Writer", "Leeds", "Sea stories.", "https://pat.example.org" }, new object[] { read.Name, read.Location, read.Description, read.Website });
		}

		[Fact]
		public async Task ANewPasswordOrUsername_SignsTheUserInAgainWithIt()
		{
			var me = await Session.SignUpNew(_core);
			var profile = _core.Resolve<IProfileService>();
			var auth = _core.Resolve<IAuthenticationService>();
			// SignUpNew names are "t" plus 12 hex characters, so swapping the first character for
			// "r" gives a different name of the same length.
			var renamed = "r" + me.Substring(1);

			// The new password goes in the first and third positions, with the current one between
			// them.
			var password = await profile.UpdatePassword(_ct, "saltroad9", Session.Password, "saltroad9");
			// A true here shows the session survives the password change.
			var stillIn = await auth.ValidateLogin(_ct);
			var username = await profile.UpdateUsername(_ct, renamed, "saltroad9");
			var current = await auth.GetCurrentUser(_ct);
			// Renaming back with the now outdated password must be refused.
			var wrong = await Assert.ThrowsAsync<SolridexClientException<UpdateResultData>>(() => profile.UpdateUsername(_ct, me, Session.Password));
			// The renamed user with the old password is refused too, so the password change
			// reached the server.
			var oldPassword = await Assert.ThrowsAsync<SolridexClientException<LoginResponseData>>(() => auth.Login(_ct, renamed, Session.Password));

			Assert.True(password.IsSuccess);
			Assert.True(stillIn);
			Assert.True(username.IsSuccess);
			Assert.Equal(renamed, current.Username);
			Assert.Equal("The password you entered is incorrect.", wrong.Response.GetErrorMessage());
			Assert.Equal("The password you entered is incorrect.", oldPassword.Response.GetErrorMessage());
		}
	}
}
