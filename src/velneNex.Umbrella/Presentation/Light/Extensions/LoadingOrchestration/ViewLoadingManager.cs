/*
 * Keeps a boolean "can load" flag per view name, each paired with a replay-one subject so late
 * subscribers receive the latest value. A separate Any entry serves as a broadcast target and as
 * the starting value for names seen later. SetCanLoad changes flags at once or after a timer.
 * Deferred timers live in a group that is replaced on each unload of the view, which cancels any
 * still pending. SaveState and RestoreState copy the flags out as a name-to-bool dictionary and
 * back, raising only those that differ.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using velneNex.Umbrella.Collections;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Observables;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions.LoadingOrchestration;
using Windows.UI.Core;

namespace velneNex.Umbrella.Presentation.Light.Extensions.LoadingOrchestration
{
	public class ViewLoadingManager : IDisposable
	{
		private readonly CompositeDisposable _subscriptions = new CompositeDisposable(6);

		/// <summary>
		/// Kept outside the dictionary, so every method that looks up a name checks Any first and
		/// handles it separately.
		/// </summary>
		private readonly CanLoadState _anyViewNameLoadSubject;
		/// <summary>
		/// Entries are created lazily by GetCanLoadState and never removed.
		/// </summary>
		private SynchronizedDictionary<string, CanLoadState> _canLoadSubjects;
		
		/// <summary>
		/// Holds only deferred SetCanLoad timers.
		/// </summary>
		private CompositeDisposable _disposeOnViewUnload = new CompositeDisposable(2);
		
		private bool _disposed = false;

		/// <summary>
		/// CanLoad mirrors the last value pushed to the subject, so callers can skip unchanged
		/// names without subscribing.
		/// </summary>
		private class CanLoadState
		{
			public bool CanLoad { get; set; }

			public System.Reactive.Subjects.ISubject<bool> CanLoadSubject { get; set; }
		}

		private class SavedState
		{
			public string Name { get; set; }

			public bool CanLoad { get; set; }
		}

		public ViewLoadingManager()
		{
			_canLoadSubjects = new SynchronizedDictionary<string, CanLoadState>();

			_anyViewNameLoadSubject = new CanLoadState()
			{
				CanLoad = false,
				CanLoadSubject = new ReplayOneSubject<bool>(Schedulers.Default)
			};

			// The cast is needed because ISubject does not extend IDisposable, and it lets the Any
			// subject be disposed with the other subscriptions.
			_subscriptions.Add((IDisposable)_anyViewNameLoadSubject.CanLoadSubject);
		}

		public void Initialize(IView view)
		{
			view.Unloaded
				.Subscribe(_ =>
				{
					// Disposing cancels pending deferred timers.
					_disposeOnViewUnload.Dispose();

					// A disposed CompositeDisposable disposes anything added to it at once, so a
					// fresh group takes its place.
					_disposeOnViewUnload = new CompositeDisposable(2);
				},
					exc => this.Log().Error("Listening to view unloaded", exc))
					.DisposeWith(_subscriptions);
		}

		protected CompositeDisposable Subscriptions { get { return _subscriptions; } }

		public IObservable<bool> ObserveCanLoad(string name)
		{
			return GetCanLoadState(name).CanLoadSubject.DistinctUntilChanged();
		}

		private CanLoadState GetCanLoadState(string name)
		{
			if (name == ViewName.Any)
			{
				return _anyViewNameLoadSubject;
			}

			CanLoadState canLoadState;

			if (!_canLoadSubjects.TryGetValue(name, out canLoadState))
			{
				// A name seen for the first time starts with the Any flag's current value, which is
				// sent to its subject when true.
				var defaultCanLoad = _anyViewNameLoadSubject.CanLoad;

				canLoadState = new CanLoadState
				{
					CanLoad = defaultCanLoad,
					CanLoadSubject = new ReplayOneSubject<bool>(Schedulers.Default).DisposeWith(_subscriptions)
				};

				if (defaultCanLoad)
				{
					canLoadState.CanLoadSubject.OnNext(defaultCanLoad);
				}

				_canLoadSubjects[name] = canLoadState;
			}

			return canLoadState;
		}

		public void SetCanLoad(string name, bool canLoad, TimeSpan? defer = null)
		{
			var namesToNotify = new List<CanLoadState>();

			if (name == ViewName.Any)
			{
				// Any fans out to every existing name plus itself.
				namesToNotify.AddRange(_canLoadSubjects.Values);
				namesToNotify.Add(_anyViewNameLoadSubject);
			}
			else
			{
				namesToNotify.Add(GetCanLoadState(name));
			}

			// Example: with A false, B true and Any false, SetCanLoad(Any, true) collects A, B and
			// Any. The filter keeps A and Any, so B gets no duplicate true.
			namesToNotify = namesToNotify.Where(x => x.CanLoad != canLoad).ToList();

			if (namesToNotify.Any())
			{
				if (!defer.HasValue)
				{
					RaiseCanLoad(namesToNotify, canLoad);
				}
				else
				{
					// The states to change are chosen now and raised when the timer fires. An
					// unload before then cancels the timer.
					Observable.Timer(defer.Value, Schedulers.Default)
						.Do(_ => RaiseCanLoad(namesToNotify, canLoad))
						.Subscribe(
							_ =>
							{
								//Nothing To Do
							},
							exc => this.Log().Error("Listening to timer for orchestration canload", exc))
						.DisposeWith(_disposeOnViewUnload);
				}

			}
		}

		private void RaiseCanLoad(List<ViewLoadingManager.CanLoadState> statesToNotify, bool canLoad)
		{
			foreach (var canLoadState in statesToNotify)
			{
				// The flag is updated before OnNext, so a handler calling GetCanLoad already sees
				// the new value.
				canLoadState.CanLoad = canLoad;

				canLoadState.CanLoadSubject.OnNext(canLoad);
			}
		}

		public bool GetCanLoad(string name)
		{
			// Calling this for an unseen name creates its entry as a side effect.
			return GetCanLoadState(name).CanLoad;
		}


		public void Dispose()
		{
			if (!_disposed)
			{
				Dispose(true);
				GC.SuppressFinalize(this);
			}
		}

		protected virtual void Dispose(bool disposing)
		{
			_disposeOnViewUnload.Dispose();

			_subscriptions.Dispose();

			_disposed = true;
		}

		~ViewLoadingManager()
		{
			Dispose(false);
		}


		internal object SaveState()
		{
			var savedState = new Dictionary<string, bool>();

			// Any is stored under its own key next to the per-name entries, so RestoreState can
			// route it back separately.
			savedState.Add(ViewName.Any, _anyViewNameLoadSubject.CanLoad);

			foreach (var canLoadSubject in _canLoadSubjects)
			{
				savedState.Add(canLoadSubject.Key, canLoadSubject.Value.CanLoad);
			}

			return savedState;
		}

		internal void RestoreState(object savedState)
		{
			// Expects the dictionary built by SaveState, and the cast throws for any other object.
			foreach (var state in (Dictionary<string, bool>)savedState)
			{
				RestoreCanLoadState(state.Key, state.Value);
			}
		}

		private void RestoreCanLoadState(string name, bool canLoad)
		{
			CanLoadState canLoadState;
			if (name == ViewName.Any)
			{
				canLoadState = _anyViewNameLoadSubject;
			}
			else
			{
				// Names in a snapshot of this instance still exist here, because entries are never
				// removed.
				canLoadState = _canLoadSubjects[name];
			}

			// Only changed flags are raised, as in SetCanLoad.
			if (canLoadState.CanLoad != canLoad)
			{
				canLoadState.CanLoad = canLoad;
				canLoadState.CanLoadSubject.OnNext(canLoad);
			}
		}
	}
}
