/*
 * A diagnostic view model that shows the view provider's windows and, for each window, its pools
 * as observable properties. Window and pool members are reached through dynamic, so lookups
 * resolve at runtime and throw if a member is missing. Each window or pool property re-emits the
 * same object whenever that object's state-changed stream fires. A leading emission gives bindings
 * a value right after they subscribe.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using velneNex.Umbrella.Activities.ViewActivities;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;

namespace velneNex.Umbrella.Presentation.Activities.Common.Diagnostics
{
	public class SelfLearningPredictiveViewPoolViewModel : ViewModelBase
	{
		public SelfLearningPredictiveViewPoolViewModel()
		{
			Build(vmb => vmb
				.Properties(pb => pb
					.Attach("ViewProvider", () => ServiceLocator.GetInstance<IViewProvider>())
					.Attach("Windows", GetAndObserveWindows)
				)
			);
		}

		private IObservable<WindowViewModel[]> GetAndObserveWindows()
		{
			// The provider is cast to dynamic to call GetAndObserveWindows. Each emitted value is
			// cast to object[], and a fresh array of WindowViewModel items is built on every
			// emission.
			return ((IObservable<dynamic>)((dynamic)ServiceLocator
				.GetInstance<IViewProvider>())
				.GetAndObserveWindows())
				.Select(windows => ((object[])windows)
					.Select(window => this.CreateItemViewModel(() => new WindowViewModel(window)))
					.ToArray()
				);
		}

		public class WindowViewModel : ViewModelBase
		{
			private readonly dynamic _window;

			public WindowViewModel(dynamic window)
			{
				_window = window;

				Build(vmb => vmb
					.Properties(pb => pb
							.Attach("Window", GetAndObserveWindow)
							.Attach("Pools", GetAndObservePools)
					)
				);
			}


			private IObservable<Unit> ObserveChanged()
			{
				return (IObservable<Unit>)_window.ObserveStateChanged();
			}

			private IEnumerable<object> GetPools()
			{
				return ((IEnumerable)_window.Pools).Cast<object>();
			}

			private IObservable<object> GetAndObserveWindow()
			{
				// StartWithUnit adds an initial emission on Schedulers.Default, so the property
				// has a value before the first state change.
				return ObserveChanged().StartWithUnit(Schedulers.Default).Select(_ => _window);
			}

			private IObservable<PoolViewModel[]> GetAndObservePools()
			{
				// Pools are re-read and rewrapped on each window emission, so the list follows the
				// window's current Pools collection.
				return GetAndObserveWindow().Select(_ => GetPools()
					.Select(pool => this.CreateItemViewModel(() => new PoolViewModel(pool)))
					.ToArray()
				);
			}
		}

		public class PoolViewModel : ViewModelBase
		{
			private readonly dynamic _pool;

			public PoolViewModel(dynamic pool)
			{
				_pool = pool;

				Build(vmb => vmb
					.Properties(pb => pb
							.Attach("Pool", GetAndObservePool)
					)
				);
			}


			private IObservable<Unit> ObserveChanged()
			{
				return (IObservable<Unit>)_pool.ObserveStateChanged();
			}

			private IObservable<object> GetAndObservePool()
			{
				return ObserveChanged().StartWithUnit(Schedulers.Default).Select(_ => _pool);
			}
		}
	}
}
