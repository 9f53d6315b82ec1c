/*
 * Discover and home data: categories and sections, optionally narrowed by category or tag, then
 * stories, categories, users, modules or module items fetched from a url argument.
 */
using Solridex.Business.Entities;
using System.Threading;
using System.Threading.Tasks;
using UserData = Solridex.Business.Contracts.UserData;

namespace Solridex.Business.Contracts
{
	public interface IDiscoverService
	{
		Task<Category[]> GetCategories(CancellationToken ct);
		Task<DiscoverSectionData[]> GetSections(CancellationToken ct);
		Task<DiscoverSectionData[]> GetSectionsByCategory(CancellationToken ct, string category);
		Task<DiscoverSectionData[]> GetSectionsByTag(CancellationToken ct, string tag);
		/// <summary>
		/// These URL-based members take a full address rather than an id.
		/// </summary>
		Task<StoriesData> GetSectionStories(CancellationToken ct, string url);
		Task<CategoryData[]> GetSectionCategories(CancellationToken ct, string url);
		Task<UsersData> GetSectionUsers(CancellationToken ct, string url);
		Task<ModulesData> GetHomeModules(CancellationToken ct);
		Task<ModulesData> GetHomeModulesByUrl(CancellationToken ct, string url);
		Task<ModuleItemsData> GetHomeModuleItemsByUrl(CancellationToken ct, string url);
	}
}
