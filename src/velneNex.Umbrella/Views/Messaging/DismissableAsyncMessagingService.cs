/*
 * Wraps another messaging service so that any of a fixed set of trigger sequences, supplied at
 * construction, can dismiss a display by emitting Canceled into the same stream as the inner
 * result. Shown and closed notifications pass straight through to the inner service.
 */
using System;
using System.Linq;
using velneNex.Umbrella.Services.Messaging;
using System.Reactive.Linq;
using System.Reactive;

namespace velneNex.Umbrella.Views.Messaging
{
    public class DismissableAsyncMessagingService : IAsyncMessagingService
    {
        private readonly IAsyncMessagingService _innerAsyncMessagingService;
        private readonly IObservable<Unit>[] _dismissTriggers;
        
        public DismissableAsyncMessagingService(IAsyncMessagingService innerAsyncMessagingService, params IObservable<Unit>[] dismissTriggers)
        {
            _innerAsyncMessagingService = innerAsyncMessagingService;
            
            _dismissTriggers = dismissTriggers;
        }

        public IAsyncValue<MessagingResult> ShowAsync<TViewModel>(TViewModel viewModel)
            where TViewModel : IMessagingViewModel
        {
            // The triggers are merged anew for each call, so every display shown through this
            // instance listens to all of them; with no triggers this merged sequence is empty.
            var dimissed=
                _dismissTriggers.Merge()
                .Select(_=>MessagingResult.Canceled);

            return Observable.Merge
                (
                    _innerAsyncMessagingService.ShowAsync(viewModel),
                    dimissed
                ).AsAsyncValue();
        }

        public IObservable<Unit> ObserveShown(Func<IMessagingViewModel, bool> predicate = null)
        {
            return _innerAsyncMessagingService.ObserveShown(predicate);
        }

        public IObservable<Unit> ObserveClosed(Func<IMessagingViewModel, bool> predicate = null)
        {
            return _innerAsyncMessagingService.ObserveClosed(predicate);
        }
    }
}
