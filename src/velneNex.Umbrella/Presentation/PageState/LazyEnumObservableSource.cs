/*
 * Provides a bindable source that can be bound and queried before its real source exists. Until
 * Init builds an EnumObservableSource, indexer queries are recorded and return null,
 * ConditionChanged hands out a placeholder subject, and PropertyChanged handlers are kept in a
 * list. Init forwards the target's property changes to those handlers, connects the placeholder if
 * it has observers, and passes the recorded queries to the target.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Subjects;
using velneNex.Umbrella.Binding;
using velneNex.Umbrella.Extensions;

namespace velneNex.Umbrella.Presentation.PageState
{
	[velneNex.Umbrella.Binding.Bindable]
	public class LazyEnumObservableSource : IEnumObservableSource, INotifyPropertyChanged, IIndexable, IDisposable
	{
		/// <summary>
		/// Handlers are kept here rather than on the target, so handlers added before Init still
		/// receive events, with this object as sender.
		/// </summary>
		private List<PropertyChangedEventHandler> _propertyChangedList = new List<PropertyChangedEventHandler>();
		private Lazy<HashSet<string>> _waitingRequests = new Lazy<HashSet<string>>(() => new HashSet<string>());

		private Subject<KeyValuePair<string, object>> _stubbedConditionChanged;
		private IEnumObservableSource _target;

		private IDisposable _subscription;

		public void Init<T>(Func<IObservable<T>> state, IScheduler dispatcher, IScheduler initScheduler = null)
		{
			_target = new EnumObservableSource<T>(state, dispatcher, initScheduler);
			_target.PropertyChanged += (s, e) =>
			{
				// ToArray snapshots the list, so a handler that adds or removes handlers doesn't
				// break the loop; a throwing handler is logged and the rest still run.
				foreach (var handler in _propertyChangedList.ToArray())
				{
					try
					{
						handler(this, e);
					}
					catch (Exception exception)
					{
						this.Log().Error("PropertyChaned listener exception", exception);
					}
			}
			};

			// The placeholder is connected only if something subscribed to it before Init.
			if (_stubbedConditionChanged != null && _stubbedConditionChanged.HasObservers)
			{
				_subscription = _target.ConditionChanged.Subscribe(_stubbedConditionChanged);
			}

			if (_waitingRequests.IsValueCreated)
			{
				_waitingRequests.Value.Select(r => ((IIndexable)_target)[r]).ForEach();
				_waitingRequests = null;
			}
		}

		IObservable<KeyValuePair<string, object>> IEnumObservableSource.ConditionChanged
		{
			get
			{
				if (_target != null)
				{
					return _target.ConditionChanged;
				}

				_stubbedConditionChanged = _stubbedConditionChanged ?? new Subject<KeyValuePair<string, object>>();
				return _stubbedConditionChanged;
			}
		}

		public event PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				_propertyChangedList.Add(value);
			}
			remove
			{
				_propertyChangedList.Remove(value);
			}
		}

		public object this[string query]
		{
			get
			{
				if (_target != null)
				{
					return ((IIndexable)_target)[query];
				}
				else
				{
					// A repeated query is stored once.
					_waitingRequests.Value.AddDistinct(query);
					return default(object);
				}
			}
		}
		public void Dispose()
		{
			if (_subscription != null)
			{
				_subscription.Dispose();
			}

			if (_stubbedConditionChanged != null)
			{
				_stubbedConditionChanged.Dispose();
			}
		}
		
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public class LazyEnumObservableSource<T> : LazyEnumObservableSource
	{
	}
}
