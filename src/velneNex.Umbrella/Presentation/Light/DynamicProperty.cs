/*
 * Holds one named value that can be observed. Writes go through an inner subject that first
 * invokes the owner's PropertyChanged handler synchronously and then forwards to a
 * ReplayOneSubject built on the given scheduler. The last value is stored separately. The first
 * read through LastValue completes a task that signals the property has been read. The debugger
 * views peek at the stored value without completing that task.
 */
using System;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using velneNex.Umbrella.Observables;
using velneNex.Umbrella.Extensions;
using System.Diagnostics;
using System.ComponentModel;

namespace velneNex.Umbrella.Presentation.Light
{
	[DebuggerDisplay("{_lastValueBackingField}", Name = "{Name,nq}")]
	[DebuggerTypeProxy(typeof(DynamicPropertyDebuggerProxy))]
	internal class DynamicProperty : IDynamicProperty, _IDynamicProperty
	{
		/// <summary>
		/// Completed on the first LastValue read. TrySetResult ignores any later attempts.
		/// </summary>
		private readonly TaskCompletionSource<Unit> _initializedOnGetValue = new TaskCompletionSource<Unit>();

		private FastPathSubject _values;
		private Action _disposeAction;
		internal event PropertyChangedMessageHandler PropertyChanged;
		private object _lastValueBackingField;
		private bool _initialized;

		public DynamicProperty(string name, Action disposeAction, IScheduler scheduler)
		{
			Name = name;
			_values = new FastPathSubject(this, new ReplayOneSubject<PropertyChangedMessage>(scheduler), RaisePropertyChanged);
			_disposeAction = disposeAction;
		}

		private void RaisePropertyChanged(DynamicProperty property, PropertyChangedMessage message)
		{
			PropertyChanged?.Invoke(property, message);
		}

		public string Name { get; private set; }

		/// <summary>
		/// The stored value is updated before the message is pushed, so handlers that read
		/// LastValue see the new value.
		/// </summary>
		internal void SetValue(object value)
		{
			LastValue = value;
			_values.OnNext(new PropertyChangedMessage(Name, value));
		}

		internal object LastValue
		{
			get
			{
				NotifyInitializedOnGetValue();

				return _lastValueBackingField;
			}
			set
			{
				_lastValueBackingField = value;
			}
		}

		private void NotifyInitializedOnGetValue()
		{
			if (!_initialized)
			{
				_initialized = true;
				_initializedOnGetValue.TrySetResult(Unit.Default);
			}
		}

		public ISubject<PropertyChangedMessage> Value
		{
			get
			{
				return _values;
			}
		}

		/// <summary>
		/// Runs the action supplied by the creator. In DynamicProperties, that action removes the
		/// registration and unhooks its handler.
		/// </summary>
		public void Dispose()
		{
			_disposeAction();
		}

		object _IDynamicProperty.GetLastValue() => LastValue;

		/// <summary>
		/// Reads the value without the first-read side effect. The debugger proxy uses this so
		/// inspecting a property does not mark it as read.
		/// </summary>
		object _IDynamicProperty.PeekLastValue() => _lastValueBackingField;

		Task _IDynamicProperty.GetInitializedOnGetValue() => _initializedOnGetValue.Task;

		/// <summary>
		/// Wraps the replay subject so every OnNext reaches the handler before the subject's
		/// subscribers. Subscriptions go straight to the subject.
		/// </summary>
		private class FastPathSubject : ISubject<PropertyChangedMessage>
		{
			private ReplayOneSubject<PropertyChangedMessage> _source;
			private PropertyChangedMessageHandler _handler;
			private DynamicProperty _owner;

			public FastPathSubject(DynamicProperty owner, ReplayOneSubject<PropertyChangedMessage> subject, PropertyChangedMessageHandler handler)
			{
				_owner = owner;
				_source = subject;
				_handler = handler;
			}

			public void OnCompleted()
			{
				_source.OnCompleted();
			}

			/// <summary>
			/// Errors are logged against the owning property before being passed on to the
			/// subject's subscribers.
			/// </summary>
			public void OnError(Exception error)
			{
				_owner.Log().Error(error);

				_source.OnError(error);
			}

			public void OnNext(PropertyChangedMessage value)
			{
				_handler(_owner, value);
				_source.OnNext(value);
			}

			public IDisposable Subscribe(IObserver<PropertyChangedMessage> observer)
			{
				return _source.Subscribe(observer);
			}
		}

		internal delegate void PropertyChangedMessageHandler(DynamicProperty property, PropertyChangedMessage message);

		private class DynamicPropertyDebuggerProxy
		{
			public DynamicPropertyDebuggerProxy(DynamicProperty dynProp)
			{
				this.Initialized = dynProp._initialized;
				this.LastValue = ((_IDynamicProperty)dynProp).PeekLastValue();
			}

			public bool Initialized { get; private set; }

			public object LastValue { get; private set; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public object GetDebuggerProxy() => new DynamicPropertyDebuggerProxy(this);
	}
}
