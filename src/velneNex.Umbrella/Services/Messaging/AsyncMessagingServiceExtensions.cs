/*
 * Shows a messaging view model and ties its lifetime to the result. Observable.Using creates the
 * view model on subscription and passes it to ShowAsync. It disposes the view model when the
 * result sequence ends or the subscription is dropped. One overload creates the view model with
 * its parameterless constructor; the other takes a factory.
 */
using System.Reactive.Linq;

namespace velneNex.Umbrella.Services.Messaging
{
    public static class AsyncMessagingServiceExtensions
    {
        public static IAsyncValue<MessagingResult> ShowAsyncAndDispose<TViewModel>(this IAsyncMessagingService service) where TViewModel : IMessagingViewModel, System.IDisposable, new()
        {
            return Observable.Using<MessagingResult, TViewModel>(() => new TViewModel(), service.ShowAsync<TViewModel>).AsAsyncValue();
        }

        public static IAsyncValue<MessagingResult> ShowAsyncAndDispose<TViewModel>(this IAsyncMessagingService service, System.Func<TViewModel> viewModelFactory) where TViewModel : IMessagingViewModel, System.IDisposable
        {
            return Observable.Using<MessagingResult, TViewModel>(viewModelFactory, service.ShowAsync<TViewModel>).AsAsyncValue();
        }
    }
}
