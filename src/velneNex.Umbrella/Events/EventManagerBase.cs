using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace velneNex.Umbrella.Events
{
	/// <summary>
	/// Handler bookkeeping shared by the event managers. With auto-weak handlers, a handler whose
	/// target is an ordinary object is held through a weak reference, so that subscribing does not
	/// keep the subscriber alive; handlers on closures or static methods are held strongly, since
	/// nothing else would keep them.
	/// </summary>
	public abstract class EventManagerBase<THandler, TArgs> : IEventManager<THandler, TArgs>
		where THandler : Delegate
	{
		private readonly object _owner;
		private readonly Func<THandler, Action<object, TArgs>> _raiseMethodSelector;
		private readonly bool _isAutoweak;
		private readonly List<Entry> _entries = new List<Entry>();
		private bool _isDisposed;

		protected EventManagerBase(object owner, Func<THandler, Action<object, TArgs>> raiseMethodSelector, bool isAutoweak)
		{
			_owner = owner;
			_raiseMethodSelector = raiseMethodSelector ?? throw new ArgumentNullException(nameof(raiseMethodSelector));
			_isAutoweak = isAutoweak;
		}

		public void Add(THandler handler)
		{
			if (handler == null)
			{
				return;
			}

			lock (_entries)
			{
				if (!_isDisposed)
				{
					_entries.AddRange(handler.GetInvocationList().Cast<THandler>().Select(h => new Entry(h, _isAutoweak, CaptureContext())));
				}
			}
		}

		public void Remove(THandler handler)
		{
			if (handler == null)
			{
				return;
			}

			lock (_entries)
			{
				foreach (var single in handler.GetInvocationList())
				{
					var index = _entries.FindLastIndex(e => e.Matches(single));
					if (index >= 0)
					{
						_entries.RemoveAt(index);
					}
				}
			}
		}

		public void Raise(Func<TArgs> argsFactory)
		{
			var targets = new List<KeyValuePair<THandler, object>>();

			lock (_entries)
			{
				_entries.RemoveAll(e => !e.IsAlive);
				foreach (var entry in _entries)
				{
					var handler = entry.GetHandler();
					if (handler != null)
					{
						targets.Add(new KeyValuePair<THandler, object>(handler, entry.Context));
					}
				}
			}

			if (targets.Count == 0)
			{
				return;
			}

			var args = argsFactory();
			foreach (var target in targets)
			{
				var raise = _raiseMethodSelector(target.Key);
				Dispatch(target.Value, () => raise(_owner, args));
			}
		}

		public void Dispose()
		{
			lock (_entries)
			{
				_isDisposed = true;
				_entries.Clear();
			}
		}

		/// <summary>
		/// Returns the context to keep with a handler being added.
		/// </summary>
		protected abstract object CaptureContext();

		/// <summary>
		/// Runs the raise of one handler in the context kept with it.
		/// </summary>
		protected abstract void Dispatch(object context, Action raise);

		private sealed class Entry
		{
			private readonly THandler _strong;
			private readonly WeakReference _target;
			private readonly MethodInfo _method;

			public Entry(THandler handler, bool isAutoweak, object context)
			{
				Context = context;

				var target = handler.Target;
				if (isAutoweak && target != null && !target.GetType().GetTypeInfo().IsDefined(typeof(CompilerGeneratedAttribute), false))
				{
					_target = new WeakReference(target);
					_method = handler.GetMethodInfo();
				}
				else
				{
					_strong = handler;
				}
			}

			public object Context { get; private set; }

			public bool IsAlive => _strong != null || _target.IsAlive;

			public THandler GetHandler()
			{
				if (_strong != null)
				{
					return _strong;
				}

				var target = _target.Target;
				return target == null ? null : (THandler)_method.CreateDelegate(typeof(THandler), target);
			}

			public bool Matches(Delegate handler)
			{
				if (_strong != null)
				{
					return _strong.Equals(handler);
				}

				return ReferenceEquals(_target.Target, handler.Target) && _method.Equals(handler.GetMethodInfo());
			}
		}
	}
}
