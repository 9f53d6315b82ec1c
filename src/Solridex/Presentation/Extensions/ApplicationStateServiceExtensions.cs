/*
 * Reads the application state service's network-status stream once, awaiting its first value as a
 * task that the token can cancel.
 */
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.WinRT.Utilities.Services.ApplicationState;

namespace Solridex.Presentation.Extensions
{
    public static class ApplicationStateServiceExtensions
    {
        public static async Task<bool> GetHasNetwork(this IApplicationStateService service, CancellationToken ct)
            => await service.NetworkStatusChangedValueObservable.FirstAsync(ct);
    }
}
