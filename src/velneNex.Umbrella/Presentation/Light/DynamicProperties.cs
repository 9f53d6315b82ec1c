/*
 * Holds a view model's named dynamic properties and relays their changes as property-name
 * notifications on the view model's dispatcher. Register creates a DynamicProperty once per name
 * and subscribes to its change handler. OnPropertyChanged either queues the name, when no
 * dispatcher has been set yet, or schedules the notification on the dispatcher. SetDispatcher must
 * be called once to flush the queued names through PropertyChanged. The indexer reads and writes
 * values, first from registered properties and then from on-demand providers, logging and counting
 * a binding error when neither handles the name. Dispose tears down every registration and the
 * pending flush.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using velneNex.Umbrella.Collections;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Services.Diagnostics;

namespace velneNex.Umbrella.Presentation.Light
{
	/// <summary>
	/// Provider and registry for the dynamic properties.
	/// </summary>
	/// <remarks>
	/// It is safe to use <c>PropertyChangedMessage</c> without checking the <c>Source</c>
	/// because it is already filtered in the dynamic properties
	/// </remarks>
	internal class DynamicProperties : IDynamicProperties, IDisposable
	{
		private const string DynamicPropertyBindingErrorCounter = "DynamicProperties.BindingErrors";

		private readonly SynchronizedDictionary<string, IDynamicProperty> _registrations = new SynchronizedDictionary<string, IDynamicProperty>();
		private readonly ViewModelBase _owner;
		private readonly IScheduler _propertyScheduler;
		private readonly List<IOnDemandDynamicPropertyProvider> _onDemandResolvers = new List<IOnDemandDynamicPropertyProvider>(2);
		private readonly object _queueGate = new object();
		/// <summary>
		/// Names changed before a dispatcher exists. Created on demand under _queueGate and handed
		/// over to the flush with Interlocked.Exchange.
		/// </summary>
		private HashSet<string> _propertyChangedMessagesQueue;
		private IScheduler _dispatcher;
		private bool _isDisposed;
		private IDisposable _queueSubscription;

		public DynamicProperties(ViewModelBase owner)
		{
			_owner = owner;
			_propertyScheduler = Schedulers.Default;
		}
		
		/// <summary>
		/// Setting the same dispatcher again is allowed, but a different one throws. The scheduled
		/// work runs once and raises a notification for each name queued until then.
		/// </summary>
		public void SetDispatcher(IScheduler dispatcher)
		{
			if (_dispatcher != null && _dispatcher != dispatcher) throw new InvalidOperationException("Cannot set dispatcher twice");
			_dispatcher = dispatcher;

			_queueSubscription = _dispatcher?.Schedule(() =>
			{
				if (_isDisposed) return;

				// Takes the queue atomically so names queued later go into a new set. A writer
				// that already holds the old set may still add to it, which is why the copy below
				// is made under the lock.
				var messagesQueue = Interlocked.Exchange(ref _propertyChangedMessagesQueue, null);
				// With no PropertyChanged listener, the queued names are dropped rather than kept.
				if (messagesQueue == null || PropertyChanged == null) return;

				var processedPropertiesName = default(string[]);
				lock (_queueGate)
				{
					processedPropertiesName = messagesQueue.ToArray();
				}

				foreach (var propName in processedPropertiesName)
				{
					PropertyChanged(propName);
				}
			});
		}

		public IDynamicProperty Register(string name)
		{
			// FindOrCreate makes a second Register call with the same name return the existing
			// property instead of a new one.
			return _registrations.FindOrCreate(name, () =>
			{
				IDisposable subscription = null;
				// Run by the property's Dispose: it removes the name from the registry and unhooks
				// the change handler. The subscription is assigned below, before this action can
				// run.
				var disposeProperty = new Action(() =>
				{
					_registrations.Remove(name);

					subscription?.Dispose();
				});

				var prop = new DynamicProperty(name, disposeProperty, _propertyScheduler);
				prop.PropertyChanged += OnPropertyChanged;
				subscription = Actions.ToDisposable(() => prop.PropertyChanged -= OnPropertyChanged);
				return prop;
			});
		}

		public void Register(IOnDemandDynamicPropertyProvider onDemandProvider)
		{
			_onDemandResolvers.Add(onDemandProvider);
		}

		private void OnPropertyChanged(DynamicProperty property, PropertyChangedMessage message)
		{
			// SetValue publishes with Source equal to the property name, and the indexer setter
			// raises PropertyChanged itself, so skipping here avoids a second notification. Only
			// messages from other sources are relayed.
			if (message.Source.Equals(property.Name)) return;

            if (_dispatcher == null)
			{
				if (this.Log().IsDebugEnabled) this.Log().DebugFormat("NO DISPATCHER YET, DEFERRED {0}.OnPropertyChanged({1}) (v:{2} h:{3:X8})", _owner.GetType(), property.Name, this[property.Name].SelectOrDefault(v => v.ToString(), "[null]"), GetHashCode());

				// With no dispatcher, the value is stored immediately and only the notification is
				// deferred.
				property.LastValue = message.Value;

				lock (_queueGate)
				{
					var propQueue = _propertyChangedMessagesQueue = _propertyChangedMessagesQueue ?? new HashSet<string>();
					// The HashSet collapses repeats. For example, if A changes twice and B once
					// before SetDispatcher, the flush raises A and B once each.
					propQueue.Add(property.Name);
				}

				return;
			}

			_dispatcher.Schedule(message, (s, innerMessage) =>
			{
				// Storing the value on the dispatcher keeps it in step with the notification that
				// follows, for readers on that thread.
				property.LastValue = innerMessage.Value;
				if (this.Log().IsDebugEnabled) this.Log().DebugFormat("{0}.OnPropertyChanged({1}) (v:{2} h:{3:X8})", _owner.GetType(), property.Name, this[property.Name].SelectOrDefault(v => v.ToString(), "[null]"), GetHashCode());

				PropertyChanged?.Invoke(property.Name);
				return Disposable.Empty;
			});
		}

		#region IDynamicPropertiesManager Members

		public IEnumerable<IDynamicProperty> Properties { get { return _registrations.Values; } }

		public object this[string name]
		{
			get
			{
				using (_registrations.Lock.CreateReaderScope())
				{
					// Registered properties win over on-demand providers. Reading LastValue also
					// completes that property's first-read task.
					var registered = _registrations.Target.TryGetValue(name, out var reg);
					if (registered) return ((DynamicProperty)reg).LastValue;

					// The providers are tried in registration order and the first one that
					// succeeds supplies the value.
					for (var i = 0; i < _onDemandResolvers.Count; i++)
					{
						if (_onDemandResolvers[i].TryGetValue(this, name, out var value))
						{
							return value;
						}
					}

					Performance.Increment(DynamicPropertyBindingErrorCounter);
					if (!_isDisposed)
					{
						if (this.Log().IsWarnEnabled) this.Log().WarnFormat("The property [{0}] has not been registered on {1}", name, _owner.GetType());
					}
					else
					{
						if (this.Log().IsWarnEnabled) this.Log().WarnFormat("The property [{0}] cannot be read because the ViewModel [{1}] has been disposed.", name, _owner.GetType());
					}

					// Unknown names yield null after the error counter is incremented and a
					// warning is logged.
					return null; //If something goes wrong, just no-op (don't bind)
				}
			}
			set
			{
				using (_registrations.Lock.CreateReaderScope())
				{
					var reg = _registrations.Target.GetValueOrDefault(name);
					if (reg != null)
					{
						((DynamicProperty)reg).SetValue(value);
						PropertyChanged?.Invoke(name);
					}
					else if (_onDemandResolvers.Any(resolver => resolver.TrySetValue(this, name, value)))
					{
						//Good, value was handled by one resolvers
					}
					else if (!_isDisposed)
					{
						if (this.Log().IsWarnEnabled) this.Log().WarnFormat("The property [{0}] has not been registered on {1}", name, _owner.GetType());
					}
					else
					{
						if (this.Log().IsWarnEnabled) this.Log().WarnFormat("The property [{0}] cannot be written because the ViewModel [{1}] has been disposed.", name, _owner.GetType());
					}
				}
			}
		}

		internal event Action<string> PropertyChanged;

		public void Dispose()
		{
			// Takes a snapshot first, because each property's Dispose removes its own entry from
			// _registrations.
			_registrations.ToArrayLocked().ForEach(v => v.Value.Dispose());
			_queueSubscription?.Dispose();
			// Set last, so later indexer access logs the disposed warning instead of the
			// unregistered one.
			_isDisposed = true;
		}

		#endregion
	}
}
