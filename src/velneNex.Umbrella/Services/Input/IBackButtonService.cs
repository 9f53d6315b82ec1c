using System;
using System.Reactive;

namespace velneNex.Umbrella.Services.Input
{
    public interface IBackButtonService
    {
        bool IsBackButtonAvailable { get; }

        /// <summary>
        /// Get and observe the exit requests.
        /// </summary>
        /// <returns>The observable to observe to the back requests.</returns>
        IObservable<Cancellable> ObserveBackPressed();

        /// <summary>
        /// Get and observe the confirmed exit requests.
        /// </summary>
        /// <returns>The observable to observe to the back requests that are confirmed request.</returns>
        IObservable<Cancellable> ObserveBackPressedConfirmed();
    }
}
