/*
 * Contract to list story licenses and to get the title and description text for a StoryLicenseKind
 * through cancellable async calls.
 */
using System.Threading;
using System.Threading.Tasks;
using Solridex.Business.Entities;

namespace Solridex.Presentation.Contracts {
    /// <remarks/>
    public interface ILicenseService {
        Task<StoryLicenseData[]> GetStoryLicenses(CancellationToken ct);
        Task<string> GetLicenseTitle(CancellationToken ct, StoryLicenseKind licenseKind);
        Task<string> GetLicenseDescription(CancellationToken ct, StoryLicenseKind licenseKind);
    }
}
