/*
 * Pages through the home modules, turning each page's modules into HomeModuleViewModel items under
 * the "Modules" paging property. The first page comes from GetHomeModules, and later pages are
 * fetched by URL through GetHomeModulesByUrl.
 */
using Solridex.Business.Contracts;
using velneNex.Umbrella.Presentation.Light.Extensions;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.Presentation.Content.Discover
{
	public class HomeModulesViewModel : UrlPagedItemListViewModelBase<ModulesData, HomeModuleViewModel>
	{
		public HomeModulesViewModel() : base(null)
		{
		}

		protected override string PagingAvvmName
		{
			get { return "Modules"; }
		}

		protected override Task<ModulesData> GetInitialPage(CancellationToken ct)
		{
			return this.BusinessServices().Discover.GetHomeModules(ct);
		}

		protected override async Task<HomeModuleViewModel[]> GetItemsFromPage(CancellationToken ct, ModulesData moduleList, bool isInitialPage)
		{
			// A module whose Type is not a defined ModuleDataType member is dropped, and a null
			// Modules list yields null rather than an empty array.
			return moduleList.Modules?
				.Where(module => Enum.IsDefined(typeof(ModuleDataType), module.Type))
				.Select(module => this.CreateItemViewModelTracked(() => new HomeModuleViewModel(module)))
				.ToArray();
		}

		protected override Task<ModulesData> GetNextPage(CancellationToken ct, string url)
		{
			return this.BusinessServices().Discover.GetHomeModulesByUrl(ct, url);
		}
	}
}
