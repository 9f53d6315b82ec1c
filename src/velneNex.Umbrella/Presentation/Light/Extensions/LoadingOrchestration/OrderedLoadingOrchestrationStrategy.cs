/*
 * Releases named views one at a time after the view loads. Each delay interval adds the next name
 * from the constructor list to a replayed array. ObserveCanLoad reports whether a given name is in
 * the latest array, and empty or null names are allowed at once. Dispose releases the interval
 * subscription and the replay subject.
 */
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Disposables;

namespace velneNex.Umbrella.Presentation.Light.Extensions.LoadingOrchestration
{
	internal class OrderedLoadingOrchestrationStrategy : ILoadingOrchestrationStrategy
	{
		private readonly string[] names;
		private TimeSpan _delay;
		private Observables.ReplayOneSubject<string[]> _loadedViews;

		private CompositeDisposable _subscriptions = new CompositeDisposable(2);

		public OrderedLoadingOrchestrationStrategy(TimeSpan delay, string[] names)
		{
			this.names = names;
			_delay = delay;
			_loadedViews = new Observables.ReplayOneSubject<string[]>(Concurrency.Schedulers.Default)
				.DisposeWith(_subscriptions);
		}
		public void Initialize(IView view)
		{
			// Example: names {A,B,C} with a 200ms delay. Ticks 0, 1 and 2 at 200, 400 and 600ms
			// publish {A}, {A,B} and {A,B,C}, and Take stops the timer after the last name.
			view.Loaded.AsAsyncValue().SelectMany(_ => Observable.Interval(_delay, Concurrency.Schedulers.Default).Take(names.Length))
				.Do(index => _loadedViews.OnNext(names.Take((int)index + 1).ToArray()))
				.Subscribe(index => this.Log().DebugFormat("Loaded [{0}]", names[index]), ex => this.Log().Error(ex))
				.DisposeWith(_subscriptions);
		}

		public IObservable<bool> ObserveCanLoad(string viewName)
		{
			if (viewName.IsNullOrEmpty()) return Observable.Return(true, Concurrency.Schedulers.Default);

			// Names are matched exactly against the released prefix, so a name missing from the
			// list never yields true.
			return _loadedViews.Select(views => views.Contains(viewName));
		}

		public IObservable<bool> ObserveCanModifyControls(string viewName)
		{
			return ObserveCanLoad(viewName);
		}

		public void Dispose()
		{
			_subscriptions.Dispose();
		}
	}
}
