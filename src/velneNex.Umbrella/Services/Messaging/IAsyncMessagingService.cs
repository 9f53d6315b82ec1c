using System;
using System.Reactive;

namespace velneNex.Umbrella.Services.Messaging
{
	public interface IAsyncMessagingService
	{
		/// <summary>
		/// Show a view.
		/// </summary>
		/// <typeparam name="TViewModel">A pure view of model.</typeparam>
		/// <param name="viewModel">The view model.</param>
		/// <returns>A observable that gives the result.</returns>
		IAsyncValue<MessagingResult> ShowAsync<TViewModel>(TViewModel viewModel)
			where TViewModel : IMessagingViewModel;

		/// <summary>
		/// With no predicate, every shown view model is reported.
		/// </summary>
		IObservable<Unit> ObserveShown(Func<IMessagingViewModel, bool> predicate = null);

		IObservable<Unit> ObserveClosed(Func<IMessagingViewModel, bool> predicate = null);
	}
}
