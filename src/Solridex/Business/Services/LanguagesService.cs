/*
 * Manages the current user's language: the list comes from the repository, and the current
 * language is found by matching the user's stored language id against it. Changing the language
 * writes the new id to the user profile, resets and reloads the current user, and then signals
 * subscribers through a subject. The subject is owned by the instance and released by Dispose.
 */
#region Using Directives

using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using Solridex.Business.Contracts;
using Solridex.Business.Extensions;
using Solridex.Business.Repositories;

#endregion

namespace Solridex.Business.Services
{
	public class LanguagesService : ILanguagesService, IDisposable
	{
		#region Fields

		private readonly CompositeDisposable _subscriptions = new CompositeDisposable();
		private readonly IRepositoryProvider _repositoryProvider;
		private readonly IAuthenticationService _authenticationService;
		private readonly ISubject<Unit> _languageChanged;

		#endregion

		#region Constructors

		public LanguagesService(IRepositoryProvider repositoryProvider, IAuthenticationService authenticationService)
		{
			this._repositoryProvider = repositoryProvider.Validation().NotNull("repositoryProvider");
			this._authenticationService = authenticationService.Validation().NotNull("authenticationService");
			// Adding the subject to the composite ties its lifetime to Dispose.
			this._languageChanged = new Subject<Unit>().DisposeWith(this._subscriptions);
		}

		#endregion

		#region Methods

		public Task<LanguageData[]> GetLanguages(CancellationToken ct)
		{
			return this._repositoryProvider.GetLanguages(ct);
		}

		/// <summary>
		/// Sets the language.
		/// </summary>
		/// <param name="language">Language.</param>
		public async Task SetLanguage(CancellationToken ct, LanguageData language)
		{
			var userData = await this._authenticationService.GetCurrentUser(ct);
			// An update happens only when the ids differ, so choosing the current language again
			// writes nothing and raises no event.
			if (!userData.Language.SafeEquals(language?.Id))
			{
				// Only the language argument is set; every other profile field is passed as null.
				await this._repositoryProvider.UpdateUserProfile(ct, userData.Username, null, null, null, null, null, language.Id, null, null, null, null, null, null, null, null);

				await this._authenticationService.ResetAndRefreshCurrentUser(ct);

				// This runs only after the profile write and the user reload have both completed.
				this._languageChanged.OnNext();
			}
		}

		/// <summary>
		/// Gets the current language.
		/// </summary>
		/// <returns>The current language.</returns>
		public async Task<LanguageData> GetCurrentLanguage(CancellationToken ct)
		{
			var userData = await this._authenticationService.GetCurrentUser(ct);
			var languages = await this.GetLanguages(ct);

			// If no language has the user's id, the result is the default value; for example, a
			// stored id of "fr" with no "fr" entry in the list gives default.
			var language = languages.FirstOrDefault(item => item.Id.SafeEquals(userData.Language));
			return language;
		}

		public IObservable<Unit> ObserveLanguageChanged()
		{
			// The plain subject replays nothing, so subscribers see only changes made after they
			// subscribe.
			return this._languageChanged;
		}

		public void Dispose()
		{
			this._subscriptions.Dispose();
		}

		#endregion
	}
}
