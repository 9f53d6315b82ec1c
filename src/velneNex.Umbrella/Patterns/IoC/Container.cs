using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CommonServiceLocator;

namespace velneNex.Umbrella.Patterns.IoC
{
	/// <summary>
	/// The application's IoC container, which is also its <see cref="IServiceLocator"/>.
	/// Services are registered per type, once without a name and any number of times under a
	/// name ("JsonSerializer", "DispatcherLow"…); a named registration never replaces the unnamed
	/// one, and registering the same type and name again replaces the earlier registration.
	/// Factories run lazily, on the first resolve, so registration order does not matter; each
	/// registration then keeps its instance (one singleton per registration). A child container
	/// resolves what it does not hold from its parent; a factory always receives the container
	/// it was registered in, so a parent's services never depend on a child's.
	/// </summary>
	public class Container : IServiceLocator, IDisposable
	{
		private readonly object _gate = new object();
		private readonly Dictionary<Key, Entry> _entries = new Dictionary<Key, Entry>();
		private readonly List<Entry> _registrationOrder = new List<Entry>();
		private readonly List<IDisposable> _ownedInstances = new List<IDisposable>();
		private readonly List<Container> _children = new List<Container>();
		private readonly Container _parent;
		private readonly string _name;
		private bool _isDisposed;

		public Container()
		{
		}

		private Container(Container parent, string name)
		{
			_parent = parent;
			_name = name;
		}

		#region Registration

		/// <summary>
		/// Registers an existing instance of <typeparamref name="T"/>. The caller keeps ownership:
		/// the container does not dispose it.
		/// </summary>
		public void Register<T>(T instance)
		{
			Register(null, instance);
		}

		/// <summary>
		/// Registers an existing instance of <typeparamref name="T"/> under <paramref name="name"/>.
		/// </summary>
		public void Register<T>(string name, T instance)
		{
			Add(typeof(T), name, Entry.FromInstance(this, instance));
		}

		/// <summary>
		/// Registers the factory of <typeparamref name="T"/>; it runs once, on the first resolve,
		/// and the container disposes what it created when it is itself disposed.
		/// </summary>
		public void Register<T>(Func<Container, T> factory)
		{
			Register(null, factory);
		}

		/// <summary>
		/// Registers the factory of <typeparamref name="T"/> under <paramref name="name"/>.
		/// </summary>
		public void Register<T>(string name, Func<Container, T> factory)
		{
			if (factory == null)
			{
				throw new ArgumentNullException("factory");
			}

			Add(typeof(T), name, Entry.FromFactory(this, c => factory(c)));
		}

		private void Add(Type type, string name, Entry entry)
		{
			lock (_gate)
			{
				ThrowIfDisposed();
				var key = new Key(type, name);
				Entry previous;
				if (_entries.TryGetValue(key, out previous))
				{
					_registrationOrder.Remove(previous);
				}

				_entries[key] = entry;
				_registrationOrder.Add(entry);
				entry.Key = key;
			}
		}

		#endregion

		#region Resolution

		/// <summary>
		/// Resolves the unnamed registration of <typeparamref name="T"/>, here or in a parent.
		/// </summary>
		public T Resolve<T>()
		{
			return (T)ResolveCore(typeof(T), null, true);
		}

		/// <summary>
		/// Resolves the registration of <typeparamref name="T"/> made under <paramref name="name"/>,
		/// here or in a parent.
		/// </summary>
		public T ResolveNamed<T>(string name)
		{
			return (T)ResolveCore(typeof(T), name, true);
		}

		/// <summary>
		/// Creates a container that resolves from its own registrations first, then from this
		/// one. It is disposed with this container.
		/// </summary>
		public Container CreateChildContainer(string name)
		{
			lock (_gate)
			{
				ThrowIfDisposed();
				var child = new Container(this, name);
				_children.Add(child);
				return child;
			}
		}

		private object ResolveCore(Type type, string name, bool throwIfMissing)
		{
			var entry = Find(new Key(type, name));
			if (entry == null)
			{
				if (throwIfMissing)
				{
					throw new ActivationException(string.Format(
						CultureInfo.InvariantCulture,
						name == null ? "No registration of {0} in container {2}." : "No registration of {0} named \"{1}\" in container {2}.",
						type.FullName,
						name,
						this));
				}

				return null;
			}

			return entry.GetInstance();
		}

		private Entry Find(Key key)
		{
			for (var container = this; container != null; container = container._parent)
			{
				lock (container._gate)
				{
					container.ThrowIfDisposed();
					Entry entry;
					if (container._entries.TryGetValue(key, out entry))
					{
						return entry;
					}
				}
			}

			return null;
		}

		private IEnumerable<Entry> FindAll(Type type)
		{
			// Nearest container first; a name registered again in a child hides the parent's.
			var seen = new HashSet<string>();
			var found = new List<Entry>();
			for (var container = this; container != null; container = container._parent)
			{
				lock (container._gate)
				{
					container.ThrowIfDisposed();
					foreach (var entry in container._registrationOrder)
					{
						if (entry.Key.Type == type && seen.Add(entry.Key.Name ?? "\0"))
						{
							found.Add(entry);
						}
					}
				}
			}

			return found;
		}

		#endregion

		#region IServiceLocator

		public object GetService(Type serviceType)
		{
			return ResolveCore(serviceType, null, false);
		}

		public object GetInstance(Type serviceType)
		{
			return ResolveCore(serviceType, null, true);
		}

		public object GetInstance(Type serviceType, string key)
		{
			return ResolveCore(serviceType, key, true);
		}

		public IEnumerable<object> GetAllInstances(Type serviceType)
		{
			return FindAll(serviceType).Select(e => e.GetInstance()).ToArray();
		}

		public TService GetInstance<TService>()
		{
			return (TService)ResolveCore(typeof(TService), null, true);
		}

		public TService GetInstance<TService>(string key)
		{
			return (TService)ResolveCore(typeof(TService), key, true);
		}

		public IEnumerable<TService> GetAllInstances<TService>()
		{
			return FindAll(typeof(TService)).Select(e => (TService)e.GetInstance()).ToArray();
		}

		#endregion

		/// <summary>
		/// Disposes the child containers, then the instances this container's factories created,
		/// newest first. Registered instances are left to their owners.
		/// </summary>
		public void Dispose()
		{
			Container[] children;
			IDisposable[] owned;
			lock (_gate)
			{
				if (_isDisposed)
				{
					return;
				}

				_isDisposed = true;
				children = _children.ToArray();
				owned = _ownedInstances.ToArray();
				_children.Clear();
				_ownedInstances.Clear();
				_entries.Clear();
				_registrationOrder.Clear();
			}

			if (_parent != null)
			{
				lock (_parent._gate)
				{
					_parent._children.Remove(this);
				}
			}

			var errors = new List<Exception>();
			foreach (var child in children)
			{
				Try(child.Dispose, errors);
			}

			for (var i = owned.Length - 1; i >= 0; i--)
			{
				Try(owned[i].Dispose, errors);
			}

			if (errors.Count > 0)
			{
				throw new AggregateException("Disposing container " + this + " failed.", errors);
			}
		}

		public override string ToString()
		{
			return _parent == null ? (_name ?? "root") : _parent + "/" + (_name ?? "child");
		}

		private static void Try(Action action, List<Exception> errors)
		{
			try
			{
				action();
			}
			catch (Exception ex)
			{
				errors.Add(ex);
			}
		}

		private void ThrowIfDisposed()
		{
			if (_isDisposed)
			{
				throw new ObjectDisposedException("Container " + this);
			}
		}

		private void Own(object instance)
		{
			var disposable = instance as IDisposable;
			if (disposable == null || ReferenceEquals(disposable, this))
			{
				return;
			}

			lock (_gate)
			{
				if (!_isDisposed)
				{
					_ownedInstances.Add(disposable);
					return;
				}
			}

			// Created while the container was being disposed: nobody else will dispose it.
			disposable.Dispose();
		}

		private struct Key : IEquatable<Key>
		{
			public readonly Type Type;
			public readonly string Name;

			public Key(Type type, string name)
			{
				Type = type;
				Name = name;
			}

			public bool Equals(Key other)
			{
				return Type == other.Type && string.Equals(Name, other.Name, StringComparison.Ordinal);
			}

			public override bool Equals(object obj)
			{
				return obj is Key && Equals((Key)obj);
			}

			public override int GetHashCode()
			{
				return Type.GetHashCode() ^ (Name == null ? 0 : StringComparer.Ordinal.GetHashCode(Name));
			}
		}

		private sealed class Entry
		{
			private readonly Container _owner;
			private Func<Container, object> _factory;
			private object _instance;
			private bool _hasInstance;
			private bool _isCreating;

			private Entry(Container owner)
			{
				_owner = owner;
			}

			public Key Key { get; set; }

			public static Entry FromInstance(Container owner, object instance)
			{
				return new Entry(owner) { _instance = instance, _hasInstance = true };
			}

			public static Entry FromFactory(Container owner, Func<Container, object> factory)
			{
				return new Entry(owner) { _factory = factory };
			}

			public object GetInstance()
			{
				lock (this)
				{
					if (_hasInstance)
					{
						return _instance;
					}

					if (_isCreating)
					{
						throw new ActivationException("Circular dependency while resolving " + Key.Type.FullName + (Key.Name == null ? "" : " named \"" + Key.Name + "\"") + ".");
					}

					_isCreating = true;
					try
					{
						var instance = _factory(_owner);
						_instance = instance;
						_hasInstance = true;
						_factory = null;
						_owner.Own(instance);
						return instance;
					}
					finally
					{
						_isCreating = false;
					}
				}
			}
		}
	}
}
