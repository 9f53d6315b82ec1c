/*
 * Gathers discover-screen data by passing each request to the repository provider, adding whatever
 * context that call needs first. Several methods await the current language and pass its Id, and
 * GetHomeModules first awaits the session token from the settings service. The rest forward their
 * arguments unchanged and return the provider's task without awaiting it. The three injected
 * dependencies are the only state and are set once in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Services.Contract.Settings;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;
using Solridex.Business.Extensions;
using Solridex.Business.Repositories;
 
namespace Solridex.Business.Services
{
    public class DiscoverService : IDiscoverService
    {
        private readonly IRepositoryProvider _repositoryProvider;
        private readonly ILanguagesService _languageService;
        private readonly ISettingsService<string> _settingsService;
 
        public DiscoverService(
            IRepositoryProvider repositoryProvider,
            ILanguagesService languageService,
            ISettingsService<string> settingsService)
        {
            // Each dependency goes through Validation().NotNull with its parameter name before
            // being stored.
            _repositoryProvider = repositoryProvider.Validation().NotNull("repositoryProvider");
            _languageService = languageService.Validation().NotNull("languageService");
            _settingsService = settingsService.Validation().NotNull("settingsService");
        }
 
        public async Task<Category[]> GetCategories(CancellationToken ct)
        {
            CategoryData[] categories = await _repositoryProvider.GetCategories(ct);
            // Each repository category becomes a Category tagged "BusinessCategories", keeping its
            // id, name, English name and roles.
            IEnumerable<Category> userCategories = from category in categories.Safe() select new Category(category.Id, "BusinessCategories", category.Name, category.NameEnglish, category.Roles);
            // Category.RootCategory always comes first. For example, two repository categories
            // give a three-element array with the root at index 0.
            return new[] { Category.RootCategory }.Concat(userCategories).ToArray();
        }

        public async Task<DiscoverSectionData[]> GetSections(CancellationToken ct)
        {
            // The language is looked up on every call and never stored, so a language change shows
            // up in the next request.
            LanguageData language = await _languageService.GetCurrentLanguage(ct);
            return await _repositoryProvider.GetDiscoverSections(ct, language.Id);
        }

        public async Task<DiscoverSectionData[]> GetSectionsByCategory(CancellationToken ct, string category)
        {
            LanguageData language = await _languageService.GetCurrentLanguage(ct);
            return await _repositoryProvider.GetDiscoverSectionsByCategory(ct, category, language.Id);
        }

        public Task<DiscoverSectionData[]> GetSectionsByTag(CancellationToken ct, string tag)
        {
            // No language Id is passed here, unlike the section queries by category or URL.
            return _repositoryProvider.GetDiscoverSectionsByTag(ct, tag);
        }

        public async Task<StoriesData> GetSectionStories(CancellationToken ct, string url)
        {
            LanguageData language = await _languageService.GetCurrentLanguage(ct);
            return await _repositoryProvider.GetAllStoriesByUrl(ct, url, language.Id);
        }

        public Task<CategoryData[]> GetSectionCategories(CancellationToken ct, string url)
        {
            return _repositoryProvider.GetSectionCategories(ct, url);
        }

        public async Task<UsersData> GetSectionUsers(CancellationToken ct, string url)
        {
            LanguageData language = await _languageService.GetCurrentLanguage(ct);
            return await _repositoryProvider.GetSectionUsers(ct, url, language.Id);
        }

        public async Task<ModulesData> GetHomeModules(CancellationToken ct)
        {
            // The token is read once per call, before the lambda, and then captured by it.
            string userToken = await _settingsService.GetSessionToken(ct);
            // The lambda uses ct2, the token that ExecuteNoCache passes in, rather than the outer
            // ct.
            return await _repositoryProvider.ExecuteNoCache(ct, (ct2, repository) => repository.GetHomeModules(ct2, userToken));
        }

        public Task<ModulesData> GetHomeModulesByUrl(CancellationToken ct, string url)
        {
            // Unlike GetHomeModules, no session token is sent; only the URL reaches the
            // repository.
            return _repositoryProvider.ExecuteNoCache(ct, (ct2, repository) => repository.GetHomeModulesByUrl(ct2, url));
        }

        public Task<ModuleItemsData> GetHomeModuleItemsByUrl(CancellationToken ct, string url)
        {
            return _repositoryProvider.GetHomeModuleItemsByUrl(ct, url);
        }
    }
}
