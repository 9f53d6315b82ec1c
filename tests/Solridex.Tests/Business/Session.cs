using System;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Patterns.IoC;
using Solridex.Business.Contracts;

namespace Solridex.Tests.Business
{
	/// <summary>
	/// Signs a user in through the app's own authentication service, as its login and sign-up
	/// screens do: a seeded user with the seed password, or a new account made for one test so
	/// that its library, lists and messages start empty.
	/// </summary>
	public static class Session
	{
		public const string Password = "readwrite1";

		public static Task<LoginResponseData> SignIn(Container core, string username) =>
			core.Resolve<IAuthenticationService>().Login(CancellationToken.None, username, Password);

		public static async Task<string> SignUpNew(Container core)
		{
			var username = "t" + Guid.NewGuid().ToString("N").Substring(0, 12);
			await core.Resolve<IAuthenticationService>().SolridexSignUp(CancellationToken.None, username + "@example.org", username, Password);
			return username;
		}

		public static void SignOut(Container core) =>
			core.Resolve<IAuthenticationService>().Logout(CancellationToken.None).GetAwaiter().GetResult();
	}
}
