/*
 * Builds one StoryLicenseData per StoryLicenseKind value, with its title and description read from
 * resources, and answers lookups by kind. Every lookup goes through the function that the
 * constructor builds with Funcs.CreateAsyncMemoized from GetStoryLicensesFromResources.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light.Resources;
using Solridex.Business.Entities;

namespace Solridex.Presentation.Services
{
    public class LicenseService : Contracts.ILicenseService
    {
        private FuncAsync<StoryLicenseData[]> _memoizedStoryLicenses;
        private IResourcesService _resourcesService;

        public LicenseService(IResourcesService resourceService)
        {
            // A null service fails construction here, since every resource read below depends on
            // it.
            _resourcesService = resourceService.Validation().NotNull("resourceService");
            _memoizedStoryLicenses = Funcs.CreateAsyncMemoized(GetStoryLicensesFromResources);
        }

        public async Task<StoryLicenseData[]> GetStoryLicenses(CancellationToken ct)
        {
            return await _memoizedStoryLicenses(ct);
        }

        private async Task<StoryLicenseData[]> GetStoryLicensesFromResources(CancellationToken ct)
        {
            // Keys come from the enum member's name, so a member named Foo reads License_Foo_Title
            // and License_Foo_Description; entries follow Enum.GetValues order.
            return Enum.GetValues(typeof(StoryLicenseKind))
                .OfType<StoryLicenseKind>()
                .Select(license => new StoryLicenseData(license,
                    _resourcesService.Get("License_{0}_Title".InvariantCultureFormat(license.ToString())),
                    _resourcesService.Get("License_{0}_Description".InvariantCultureFormat(license.ToString()))))
                .ToArray();
        }

        public async Task<string> GetLicenseTitle(CancellationToken ct, StoryLicenseKind licenseKind)
        {
            StoryLicenseData[] licenses = await GetStoryLicenses(ct);
            var license = licenses.FirstOrDefault(l => l.LicenseKind == licenseKind);
            // A kind with no entry, such as an integer cast outside the enum, gets the
            // License_Unknown_Title resource instead of null.
            return license?.Title ?? _resourcesService.Get("License_Unknown_Title");
        }

        public async Task<string> GetLicenseDescription(CancellationToken ct, StoryLicenseKind licenseKind)
        {
            StoryLicenseData[] licenses = await GetStoryLicenses(ct);
            var license = licenses.FirstOrDefault(l => l.LicenseKind == licenseKind);
            // Unlike the title, a missing entry yields an empty string with no resource lookup.
            return license?.Description ?? "";
        }
    }
}
