/*
 * Registers a prioritized back-button handler with its can-handle stream and scheduler, returning
 * an IDisposable.
 */
using System;
using System.Reactive.Concurrency;

namespace velneNex.Umbrella.Services.Input
{
    public interface IBackButtonManager
    {
        IDisposable RegisterHandler(BackButtonHandlerPriority priority, IObservable<bool> getAndObserveCanHandle, ActionAsync handle, IScheduler dispatcher);
    }
}
