using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using velneNex.Umbrella.Binding;
using velneNex.Umbrella.Collections;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Concurrency.Linq;
using velneNex.Umbrella.Diagnostics.Eventing;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Presentation.Light.Extensions;
using velneNex.Umbrella.Services.Diagnostics;
using velneNex.Umbrella.Threading;
using Windows.UI.Xaml;
using CommonServiceLocator;


namespace velneNex.Umbrella.Presentation.Light
{
	/// <summary>
	/// Provides a preconfigured ViewModel.
	/// </summary>
	[velneNex.Umbrella.Binding.Bindable]
	[Windows.UI.Xaml.Data.Bindable, System.Diagnostics.DebuggerTypeProxy(typeof(ViewModelBaseDebuggerProxy))]
	public partial class ViewModelBase : Injectable, IDisposable, INotifyPropertyChanged, IViewModelExtensionProvider, IViewModelExtensionSource
	{
		public const string CreatedTotalViewModelsCounter = "ViewModelBase.CreatedTotal";
		public const string DestroyedTotalViewModelsCounter = "ViewModelBase.DestroyedTotal";
		public const string DisposedTotalViewModelsCounter = "ViewModelBase.DisposedTotal";
		public const string LoadedTotalViewModelsCounter = "ViewModelBase.LoadedTotal";

		private TaskCompletionSource<IView> _view = new TaskCompletionSource<IView>();
		private CompositeDisposable _subscriptions = new CompositeDisposable();
		private IScheduler _dispatcher;

		private readonly CancellationDisposable _tokenSource = new CancellationDisposable();
		private SynchronizedDictionary<Type, IViewModelExtension> _extensions = new SynchronizedDictionary<Type, IViewModelExtension>();
		private Func<IViewModelBuilder, IViewModelBuilder> _builderSelector = builder => builder;

		#region static

		private readonly ViewModelBuilder _builder;
		private Action<ViewModelBase> _registerExtensions;
		private DynamicProperties _dynamicProperties;
		private bool _isPostInjectionBuild;
		private bool _isDisposed;
		private string _name;
		private SynchronizedDictionary<string, object> _items = new SynchronizedDictionary<string, object>();

		private readonly ISynchronizable<IDictionary<string, object>> _volatileStore =
			new SynchronizedDictionary<string, object>();

		/// <summary>
		/// Indicates whether the code runs in a designer; always false on this platform.
		/// </summary>
		private static bool IsInDesignMode
		{
			get { return false; }
		}
		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="ViewModelBase"/> class.
		/// </summary>
		public ViewModelBase()
		{
			if (_trace.IsEnabled)
			{
				_trace.WriteEvent(TraceProvider.Create, GetType().ToString());
			}

			Performance.Increment(CreatedTotalViewModelsCounter);

			_builder = new ViewModelBuilder(this);
			// Disposing the subscriptions cancels CancellationToken, so work tied to it stops on
			// Dispose(true).
			_tokenSource.DisposeWith(_subscriptions);
		}

		[Obsolete("Use the builder to specify the name")]
		public ViewModelBase(string name)
			: this()
		{
			Name = name;
		}

		private static readonly IEventProvider _trace = Tracing.Get(TraceProvider.Id);

		public static class TraceProvider
		{
			/// <summary>
			/// Provider Id (Guid: B5B80D3D-742E-44AD-BB68-18637CA1E3A7)
			/// </summary>
			public static readonly Guid Id = Guid.Parse("{B5B80D3D-742E-44AD-BB68-18637CA1E3A7}");

			/// <summary>
			/// Create event id
			/// </summary>
			public const int Create = 1;

			/// <summary>
			/// Events for Injected
			/// </summary>
			public const int InjectedStart = 2;

			public const int InjectedStop = 3;

			public const int DisposeId = 4;

			public const int DynamicPropertyChangedId = 5;
		}

		/// <summary>
		/// Gets a task that represents the completion of the view associated to this View Model.
		/// </summary>
		/// <value>
		/// The current view.
		/// </value>
		[Legacy("NV0037")]
		[NonBindable]
		public Task<IView> View
		{
			get { return _view.Task; }
		}

		/// <summary>
		/// Sets the view.
		/// </summary>
		/// <param name="view">The view.</param>
		/// <exception cref="System.InvalidOperationException"></exception>
		[Legacy("NV0037")]
		public void SetView(IView view)
		{
			// The builder takes its RaiseViewEvents value from
			// ViewModelBaseConfiguration.RaiseViewEventsDefault when the view model is
			// constructed. It stays null unless that default or a Build call sets it.
			if (!_builder.RaiseViewEvents.HasValue)
			{
				throw new InvalidOperationException(
					"The property ViewModelBaseConfiguration.RaiseViewEventsDefault has not been set. See the property description for more information."
					);
			}

			// _dynamicProperties is created only in OnInjected, so the dispatcher cannot be handed
			// to it before injection.
			if (ServiceLocator == null)
			{
				throw new InvalidOperationException(
					"Injection must be done before setting the view.  Set the ServiceLocator on the ViewModel before your operation.");
			}

			_dispatcher = view.Dispatcher;
			_dynamicProperties.SetDispatcher(_dispatcher);

			if (_builder.RaiseViewEvents.Value)
			{
				RegisterViewEvents(this, view);
			}

			// This completes the View task. A second call throws.
			if (!_view.TrySetResult(view))
			{
				throw new InvalidOperationException("Cannot set the view twice");
			}
		}

		/// <summary>
		/// Gets the subscriptions.
		/// </summary>
		/// <value>
		/// The subscriptions.
		/// </value>
		[NonBindable]
		public CompositeDisposable Subscriptions
		{
			get { return _subscriptions; }
		}

		/// <summary>
		/// Gets the cancellation token; to be triggered when the VM is disposed.
		/// </summary>
		/// <value>
		/// The cancellation token.
		/// </value>
		public CancellationToken CancellationToken
		{
			get { return _tokenSource.Token; }
		}

		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity",
			Justification = "Initialization code")]
		private static void RegisterViewEvents(ViewModelBase vm, IView view)
		{
			// The view events reach the view model only through a weak reference, so these
			// subscriptions do not keep it alive once nothing else holds it.
			var weakVM = new WeakReference(vm);
			Action<Action<ViewModelBase>> tryDo = action => (weakVM.Target as ViewModelBase).Maybe(action);

			// Without a name, the whole view's Loaded and Unloaded drive the callbacks. Otherwise
			// the events of the element with that name drive them.
			if (!vm.Name.HasValue())
			{
				// _firstLoad is read when each event fires, so it stays true until OnLoaded has
				// run once.
				view.Loaded.Subscribe(_ => tryDo(v => v.OnLoadedPerf(v._firstLoad)), ex => tryDo(v => v.Log().Error("Loaded", ex))).DisposeWith(vm._subscriptions);
				view.Unloaded.Subscribe(_ => tryDo(v => v.OnUnloaded()), ex => tryDo(v => v.Log().Error("Unloaded", ex))).DisposeWith(vm._subscriptions);
			}
			else
			{
				view.GetLoadedForElementName(vm.Name).Subscribe(_ => tryDo(v => v.OnLoadedPerf(v._firstLoad)), ex => tryDo(v => v.Log().Error("Loaded-" + v.Name, ex))).DisposeWith(vm._subscriptions);
				view.GetUnLoadedForElementName(vm.Name).Subscribe(_ => tryDo(v => v.OnUnloaded()), ex => tryDo(v => v.Log().Error("Unloaded-" + v.Name, ex))).DisposeWith(vm._subscriptions);
			}
		}

		/// <summary>
		/// Called after the view is unloaded.
		/// </summary>
		protected virtual void OnUnloaded()
		{
			if (this.Log().IsDebugEnabled)
			{
				this.Log().DebugFormat("{0}.OnUnloaded() (h:{1:X8})", GetType(), GetHashCode());
			}
		}
		
		private void OnLoadedPerf(bool firstLoad)
		{
			using (Performance.Measure("ViewModelBase.Loaded"))
			{
				OnLoaded(firstLoad);
			}
		}

		/// <summary>
		/// Called after the view is loaded.
		/// </summary>
		/// <param name="firstLoad">if set to <c>true</c> this is the first time it is loaded.</param>
		protected virtual void OnLoaded(bool firstLoad)
		{
			// Overrides must call this base method, or _firstLoad never clears and every load
			// reports firstLoad as true.
			if (this.Log().IsDebugEnabled)
			{
				this.Log().DebugFormat("{0}.OnLoaded({1}) (h:{2:X8})", GetType(), firstLoad, GetHashCode());
			}

			Performance.Increment(LoadedTotalViewModelsCounter);
			if (firstLoad)
			{
				_firstLoad = false;
			}
		}

		#region extensions
		/// <summary>
		/// Before the first ApplyBuilder, selectors are chained so that each runs on the result of
		/// the earlier ones: Build(a) then Build(b) is applied as b(a(builder)). After that, the
		/// new selector replaces the chain and is applied at once, with post-injection rules.
		/// </summary>
		public void Build(Func<IViewModelBuilder, IViewModelBuilder> builderSelector)
		{
			if (_isPostInjectionBuild)
			{
				_builderSelector = builderSelector;
				ApplyBuilder();
			}
			else
			{
				var existingSelector = _builderSelector;
				_builderSelector = builder => builderSelector(existingSelector(builder));
			}
		}

		private bool _firstLoad = true;


		#endregion

		/// <summary>
		/// Gets or sets the service locator.
		/// </summary>
		/// <value>
		/// The service locator.
		/// </value>
		[SuppressMessage("velnenex.Usage", "NV0012:DoNotUseServiceLocatorCurrent", Justification = "Ok here")]
		[NonBindable]
		public override IServiceLocator ServiceLocator
		{
			get { return IsInDesignMode ? CommonServiceLocator.ServiceLocator.Current : base.ServiceLocator; }
			set { base.ServiceLocator = value; }
		}

		/// <summary>
		/// The dynamic properties must exist before extensions are registered and the builder is
		/// applied. _dispatcher is still null here unless SetView already ran; SetView passes it on
		/// later. The handler is detached through Subscriptions so that disposal unhooks it.
		/// </summary>
		protected override void OnInjected()
		{
			base.OnInjected();
			IDisposable eventScope = null;

			if (_trace.IsEnabled)
			{
				eventScope = _trace.WriteEventActivity(TraceProvider.InjectedStart, TraceProvider.InjectedStop, GetType().ToString());
			}

			using (eventScope)
			{
				if (this.Log().IsDebugEnabled)
				{
					this.Log().DebugFormat("{0}.OnInjected() (h:{1:X8})", GetType(), GetHashCode());
				}

				_dynamicProperties = new DynamicProperties(this).DisposeWith(Subscriptions);
				_dynamicProperties.SetDispatcher(_dispatcher);
				_dynamicProperties.PropertyChanged += OnDynamicPropertiesPropertyChanged;
				Subscriptions.Add(Actions.ToDisposable(() => _dynamicProperties.PropertyChanged -= OnDynamicPropertiesPropertyChanged));
				if (_registerExtensions != null)
				{
					_registerExtensions(this);
				}

				ApplyBuilder();
			}
		}

		private void OnDynamicPropertiesPropertyChanged(string propertyName)
		{
			// Dynamic property changes are announced under the indexer's binding path, so bindings
			// on this[name] refresh.
			RaisePropertyChanged("Item[" + propertyName + "]");
		}

		/// <summary>
		/// The first run (during OnInjected) takes PropertyStore and Name from the builder. Later
		/// runs ignore both and run only the build actions that support post-injection builds.
		/// Resetting the selector to identity keeps a later Build from replaying earlier selectors.
		/// </summary>
		private void ApplyBuilder()
		{
			var perfTimerKey = "ViewModelBase.{0}.ApplyBuilder()".InvariantCultureFormat(GetType());
			using (Performance.Measure(perfTimerKey))
			{
				_builderSelector(_builder);

				if (!_isPostInjectionBuild)
				{
					if (_builder.PropertyStore != null)
					{
						_items = _builder.PropertyStore;
					}

					if (_builder.Name != null)
					{
						Name = _builder.Name;
					}
				}

				using (Performance.Measure(perfTimerKey + ".BuildDependencies"))
				{
					_builder.BuildDependencies(_isPostInjectionBuild);
				}

				_builderSelector = builder => builder;
				_isPostInjectionBuild = true;
			}
		}

		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raised when a property on this object has a new value.
		/// </summary>
		/// <param name="propertyName">Name of the property used to notify listeners.</param>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (this.Log().IsDebugEnabled)
			{
				this.Log().DebugFormat("{0}.OnPropertyChanged({1}) (h:{2:X8})", GetType(), propertyName, GetHashCode());
			}

			// Ensure proper thread
			if (_dispatcher == null || DesignTimeHelper.HasDispatcherAccess)
			{
				RaisePropertyChanged(propertyName);
				return;
			}

			_dispatcher.Schedule(() => RaisePropertyChanged(propertyName));
		}

		private void RaisePropertyChanged(string propertyName)
		{
			if (_trace.IsEnabled)
			{
				_trace.WriteEvent(TraceProvider.DynamicPropertyChangedId, GetType().ToString(), propertyName);
			}

			// The handler is copied first, so an unsubscribe between the check and the call cannot
			// null it.
			var evt = PropertyChanged;
			if (evt != null)
			{
				evt(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#region Notification

		/// <summary>
		/// Sets a property value using the propertyName and value provided.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="selector">The selector.</param>
		/// <param name="value">The value.</param>
		protected internal virtual void SetValue<T>(string selector, T value)
		{
			SetValue(selector, value, false, null);
		}

		/// <summary>
		/// Sets a Property's value and raises PropertyChanged
		/// </summary>
		/// <remarks>
		/// Used to set a property in the backing store.
		/// </remarks>
		/// <typeparam name="T">Type of the value.</typeparam>
		/// <param name="propertyName">Property identifier.</param>
		/// <param name="value">Value to set</param>
		/// <param name="asDependency">if set to <c>true</c> [as dependency].</param>
		/// <param name="onChanged">The on changed.</param>
		/// <exception cref="System.InvalidOperationException">The property store is not initialized.</exception>
		protected virtual void SetValue<T>(string propertyName, T value, bool asDependency, Action onChanged)
		{
			if (_items == null)
			{
				throw new InvalidOperationException("Cannot set a propery value before the persistence store has been initialized.");
			}

			bool hasChanged = false;
			// The read and the write share one writer lock, so the compare and the store are
			// atomic. The event is raised after the lock is released.
			using (_items.Lock.CreateWriterScope())
			{
				// A missing key counts as default(T). Setting SetValue("Count", 0) on an empty
				// store neither adds an entry nor raises PropertyChanged.
				var oldValue = (T)_items.Target.GetValueOrDefault(propertyName, (object)default(T));

				// Values are compared with object.Equals. Assigning an equal value is a no-op with
				// no notification.
				if (!object.Equals(value, oldValue))
				{
					_items.Target[propertyName] = value;
					hasChanged = true;
				}
			}

			if (hasChanged)
			{
				OnPropertyChanged(propertyName); // raises changed notifications for bindings and behaviors 
			}
		}

		/// <summary>
		/// Gets a value from the ViewModel's property store.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="propertyName">The property name.</param>
		/// <returns></returns>
		protected virtual T GetValue<T>([CallerMemberName] string propertyName = null)
		{
			// The name defaults to the calling property. A missing key returns default(T) without
			// storing it.
			return (T)_items.GetValueOrDefault(propertyName, (object)default(T));
		}

		/// <summary>
		/// Gets a value from the property store, creating it with the factory when missing.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="propertyName">The propertyName.</param>
		/// <param name="factory">The factory.</param>
		protected internal virtual T GetValue<T>(string propertyName, Func<T> factory)
		{
			// The factory result is stored under the name, so later reads return the stored value.
			return (T)_items.FindOrCreate(propertyName, () => factory());
		}
		#endregion

		/// <summary>
		/// Scheduler for the main ui dispatcher
		/// </summary>
		/// <value>
		/// The dispatcher scheduler.
		/// </value>
		[Legacy("NV0116")]
		[Obsolete("Use vm.GetDispatcher(ct)", true)]
		[NonBindable]
		protected IScheduler DispatcherScheduler { get; }

		/// <summary>
		/// Gets the IScheduler to be used for the projects.ThreadPool() and projects.Unconstrained() extension methods.
		/// </summary>
		/// <value>
		/// The default scheduler.
		/// </value>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[Legacy("NV0116")]
		[NonBindable]
		public IScheduler ThreadPoolScheduler { get; } = Schedulers.Default;

		#region IDisposable

		/// <summary>
		/// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
		/// </summary>
		public void Dispose()
		{
			if (_trace.IsEnabled)
			{
				_trace.WriteEvent(TraceProvider.DisposeId, GetType().ToString());
			}

			Dispose(true);
			
			// With performance tracking on, the finalizer stays registered. DestroyedTotal then
			// counts collection rather than disposal.
			if (!Performance.IsEnabled)
			{
				GC.SuppressFinalize(this);
			}
		}

		/// <summary>
		/// Dispose(bool disposing) executes in two distinct scenarios.
		/// If disposing equals true, the method has been called directly
		/// or indirectly by a user's code. Managed and unmanaged resources
		/// can be disposed.
		/// If disposing equals false, the method has been called by the
		/// runtime from inside the finalizer and you should not reference
		/// other objects. Only unmanaged resources can be disposed.
		/// </summary>
		/// <param name="disposing">if set to <c>true</c> [disposing].</param>
		[SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "_tokenSource",
			Justification = "Handled by _disposables")]
		[SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "_dynamicProperties",
			Justification = "Handled by _disposables")]
		public virtual void Dispose(bool disposing)
		{
			// Check to see if Dispose has already been called.
			// If disposing equals true, dispose all managed
			// and unmanaged resources.
			if (_isDisposed)
			{
				return;
			}

			if (disposing)
			{
				// Dispose managed resources.
				if (this.Log().IsDebugEnabled)
				{
					this.Log().DebugFormat("{0}.Dispose({1}) (h:{2:X8})", GetType(), disposing, GetHashCode());
				}

				Performance.Increment(DisposedTotalViewModelsCounter);
				// A failing subscription is logged at debug level only, and disposal still
				// completes.
				try
				{
					_subscriptions.Dispose();
				}
				catch (Exception ex)
				{
					if (this.Log().IsDebugEnabled) // Never break the desktop because VM disposal fail
					{
						this.Log().DebugFormat(ex);
					}
				}
			}

			// Indicate disposable method was called.
			_isDisposed = true;
			if (!Performance.IsEnabled)
			{
				Performance.Increment(DestroyedTotalViewModelsCounter);
			}
		}

		~ViewModelBase()
		{
			Performance.Increment(DestroyedTotalViewModelsCounter);

			// Do not re-create Dispose clean-up code here.
			// Calling Dispose(false) is optimal for readability and maintainability.
			Dispose(false);
		}
		#endregion

		/// <summary>
		/// The view model name
		/// </summary>
		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}

		/// <summary>
		/// Validates the that the passed-in property is a known property
		/// on this object.
		/// </summary>
		/// <param name="propertyName"></param>
		[Conditional("DEBUG")]
		private void IsValidProperty(string propertyName)
		{
		}

		#region IViewModelExtensionProvider methods

		TExtension IViewModelExtensionProvider.FindOrCreateExtension<TExtension>(Func<TExtension> builder)
		{
			// Extensions are keyed by type, so each extension type maps to one instance per view
			// model.
			return (TExtension)_extensions.FindOrCreate(typeof(TExtension), () => builder());
		}

		void IViewModelExtensionProvider.ApplyExtensions(ViewModelBase viewModel)
		{
			if (_registerExtensions != null)
			{
				_registerExtensions(viewModel);
			}
		}

		#endregion

		internal void RegisterExtensionBuilder(Action<ViewModelBase> registerExtensions)
		{
			_registerExtensions = registerExtensions;
		}

		#region IViewModelExtensionSource methods

		ISynchronizable<IDictionary<string, object>> IViewModelExtensionSource.VolatileStore
		{
			get { return _volatileStore; }
		}

		SynchronizedDictionary<string, object> IViewModelExtensionSource.PropertyStore
		{
			get { return _items; }
			set
			{
				_items = value;
				// Bindings still hold values from the old store, so every key in the new store is
				// announced again. This runs on the view's dispatcher if one is set, otherwise on
				// the default scheduler.
				var propertyChangedDispatcher = _dispatcher ?? Schedulers.Default;
				Scheduler.Schedule(
					propertyChangedDispatcher,
					() =>
					{
						// The keys are read under the store's read lock. OnPropertyChanged still
						// hands each event to the dispatcher if needed.
						_items.Lock.Read(d => d.ForEach(p => OnPropertyChanged(p.Key)));
					});
			}
		}

		IDynamicProperties IViewModelExtensionSource.DynamicProperties
		{
			get { return _dynamicProperties; }
		}
		#endregion

		public object this[string property]
		{
			get
			{
				// The dynamic properties exist only after injection, so the indexer throws until
				// then.
				if (_dynamicProperties == null)
				{
					throw new InvalidOperationException("Dynamic properties not initialized – ensure ServiceLocator is set");
				}

				return _dynamicProperties[property];
			}
			set
			{
				if (_dynamicProperties == null)
				{
					throw new InvalidOperationException("Dynamic properties not initialized – ensure ServiceLocator is set");
				}

				_dynamicProperties[property] = value;
			}
		}

		/// <summary>
		/// Get a value to indicate if the view model is ready to use
		/// </summary>
		/// <remarks>
		/// view model is ready means the service locator is set and the view model is ready to use 
		/// dynamics properties
		/// </remarks>
		[NonBindable]
		public bool IsReady { get { return _dynamicProperties != null; }}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public object GetDebuggerProxy()
		{
			return new ViewModelBaseDebuggerProxy(this);
		}

		private class ViewModelBaseDebuggerProxy
		{
			public ViewModelBaseDebuggerProxy(ViewModelBase vmBase)
			{
				// Result is read only once the task has completed, so the debugger never blocks
				// waiting for a view.
				if (vmBase._view.Task.Status == TaskStatus.RanToCompletion)
				{
					View = vmBase._view.Task.Result;
				}
				
				var commandsProxies = GetTypedProperties<ICommand>(vmBase);
				var asyncValueProxies = GetTypedProperties<IAsyncValueViewModel>(vmBase);
				var childVmProxies = GetTypedProperties<ViewModelBase>(vmBase);
				// A property whose value is a command, an async value view model or a child view
				// model is listed only in that group.
				var otherProxies = GetOtherProperties(vmBase, commandsProxies.Concat(asyncValueProxies).Concat(childVmProxies));

				DynamicProperties = otherProxies;

				ChildrenViewModels = childVmProxies
					.Select(p => new ChildVMProxy(p.Name, ((_IDynamicProperty)p).PeekLastValue() as ViewModelBase))
					.Cast<object>()
					.ToList();

				AsyncValueViewModels = asyncValueProxies
					.Select(p => ((_IDynamicProperty)p).PeekLastValue() as IAsyncValueViewModel)
					.ToList();

				// If the command provider throws UnauthorizedAccessException, the proxy is still
				// built and Commands stays null.
				try
				{
					Commands = CommandProvider2Extension.CommandProvider(vmBase)
						.RegisteredCommands
						.Select(k => k.Value)
						.ToList();
				}
				catch (System.UnauthorizedAccessException)
				{
				}
			}

			public IView View { get; private set; }

			public IList<object> ChildrenViewModels { get; private set; }

			public IList<IDynamicProperty> DynamicProperties { get; private set; }


			public IList<ICommand> Commands { get; private set; }

			public IList<IAsyncValueViewModel> AsyncValueViewModels { get; private set; }

			private IList<IDynamicProperty> GetTypedProperties<T>(ViewModelBase vmBase)
			{
				// This requires injection; before it, _dynamicProperties is null.
				return vmBase._dynamicProperties
					.Properties
					.Where(p =>
					{
						var value = ((_IDynamicProperty)p).PeekLastValue();
						return value != null && typeof(T).IsAssignableFrom(value.GetType());
					})
					.ToList();
			}

			private IList<IDynamicProperty> GetOtherProperties(ViewModelBase vmBase, IEnumerable<IDynamicProperty> excludedProperties)
			{
				var listExcludedProperties = excludedProperties.ToArray();
				return vmBase._dynamicProperties
					.Properties
					.Where(p => !listExcludedProperties.Contains(p))
					.ToList();
			}

			[System.Diagnostics.DebuggerDisplay("{Value}", Name = "{Name,nq}")]
			private class ChildVMProxy
			{
				public ChildVMProxy(string name, ViewModelBase vm)
				{
					Name = name;
					Value = vm;
				}

				[DebuggerHidden]
				[DebuggerBrowsable(DebuggerBrowsableState.Never)]
				public string Name { get; set; }

				[DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
				public ViewModelBase Value { get; set; }
			}
		}
	}
}
