/*
 * Adds a refresh trigger to async value view model builders. The trigger gets the application
 * state service from the service locator of the builder's owner. It fires when the network status
 * turns true after the value's error stream reports an UnavailableResourceException.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light.Extensions;
using velneNex.Umbrella.Web.Query.Cache;
using velneNex.Umbrella.WinRT.Utilities.Services.ApplicationState;

namespace Solridex.Presentation.Extensions
{
    public static class AsyncValueViewModelBuilderExtensions
    {
        public static TBuilder RefreshAfterNetworkLoss<TBuilder>(this TBuilder builder) where TBuilder : IAsyncValueViewModelBuilder
            => builder.RefreshTrigger(avvm => GetAndObserveRefreshAvvmInNoNetworkError(avvm, builder.Owner.ServiceLocator));

        private static IObservable<Unit> GetAndObserveRefreshAvvmInNoNetworkError(
            IAsyncValueViewModel avvm,
            CommonServiceLocator.IServiceLocator serviceLocator
        )
        {
            // The service is resolved each time a trigger observable is built for an avvm.
            var stateService = serviceLocator.GetInstance<IApplicationStateService>();
            // Errors of other types become null before Trim. Each value that passes waits for the
            // next true network status, taking only one, so a single refresh follows each such
            // error.
            return avvm.Error
                .Select(e => e as UnavailableResourceException)
                .Trim()
                .SelectManyDisposePrevious(_ => stateService.NetworkStatusChangedValueObservable.WhereTrue().Take(1))
                .SelectUnit();
        }
    }
}
