using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using velneNex.Umbrella.Utilities.Services.ApplicationViewState;
using velneNex.Umbrella.Views.Extensions;
using Windows.Foundation;
using Windows.UI.Xaml.Controls;

namespace velneNex.Umbrella.Views.Services.ApplicationViewState
{
	/// <summary>
	/// Tells the view state of the application from the size of its root panel: the current state
	/// is the last registered one whose conditions all hold for that size (a state without
	/// conditions always holds, so registering it first makes it the fallback).
	/// </summary>
	public class ApplicationViewStateService : IApplicationViewStateService
	{
		private readonly Panel _rootPanel;
		private readonly IScheduler _dispatcher;
		private readonly object _gate = new object();
		private readonly List<ViewState> _states = new List<ViewState>();

		public ApplicationViewStateService(Panel rootPanel, IScheduler dispatcher)
		{
			_rootPanel = rootPanel;
			_dispatcher = dispatcher;
		}

		public void RegisterState(string name, Action<IViewStateBuilder> builder)
		{
			var state = new ViewState(name);
			builder?.Invoke(state);

			lock (_gate)
			{
				_states.Add(state);
			}
		}

		/// <summary>
		/// The current state, at once and then each time the size of the root panel changes it.
		/// </summary>
		public IObservable<IViewState> ObserveCurrentViewState()
		{
			return Observable
				.Merge(
					Observable.Start(() => _rootPanel.GetActualSize(), _dispatcher),
					_rootPanel.ObserveSizeChanged().Select(args => args.EventArgs.NewSize))
				.Select(GetState)
				.Where(state => state != null)
				.DistinctUntilChanged();
		}

		private IViewState GetState(Size size)
		{
			lock (_gate)
			{
				return _states.LastOrDefault(state => state.Conditions.All(condition => condition.Evaluate(size)));
			}
		}

		private sealed class ViewState : IViewState, IViewStateBuilder
		{
			public ViewState(string name)
			{
				Name = name;
			}

			public string Name { get; }

			public IList<IViewStateCondition> Conditions { get; } = new List<IViewStateCondition>();

			public override string ToString() => Name;
		}
	}
}
