/*
 * Hands out view references whose state never changes: Create wraps the caller's view provider
 * with a state function that reports the state given at construction, Hidden unless stated
 * otherwise.
 */
namespace velneNex.Umbrella.Views.Services.ViewPresenters
{
	using System;
	using System.Reactive.Concurrency;
	using System.Reactive.Linq;
	using System.Threading.Tasks;
	using Windows.UI.Xaml;

	public class NullPresenter : IViewPresenter
	{
		private readonly IScheduler _dispacther;
		private readonly ViewState _state;
		private readonly IScheduler _stateScheduler;

		public NullPresenter(string name, IScheduler dispacther, IScheduler stateScheduler, ViewState state = ViewState.Hidden)
		{
			Name = name;
			_dispacther = dispacther;
			_stateScheduler = stateScheduler;
			_state = state;
		}

		public string Name { get; }

		public async Task<IViewReference<TView>> Create<TView>(System.Threading.CancellationToken ct, IViewId identifier, FuncAsync<TView> viewProvider)
			where TView : FrameworkElement
		{
			return new ViewReference<TView>
				(identifier, viewProvider,
				StateProvider,
				_dispacther,
				null, null, null, null);
		}

		private IObservable<ViewState> StateProvider<TView>(TView view)
			where TView : FrameworkElement
		{
			// Emits that one state on the state scheduler and then completes, whatever view is
			// passed in.
			return Observable.Return(_state, _stateScheduler);
		}
	}
}
