using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Views.Extensions;
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Windows.UI.Xaml;

namespace velneNex.Umbrella.Views.Behaviors
{
	/// <summary>
	/// Provides utilities related to Behaviors attachment/detachment in XAML
	/// </summary>
	public static class Behaviors
	{
		/// <summary>
		/// Provide a simple way to attach behavior(s) in XAML.
		/// </summary>
		/// <example>
		/// 
		/// <FrameworkElement ...>
		///		
		///		<nvs:Behaviors.Attach>
		///			<nvsb:FlyoutBehavior ... />
		///		</nvs:Behaviors.Attach>
		///		
		/// </FrameworkElement>
		/// 
		///	This property is backed by a <see cref="BehaviorCollection"/> reference, 
		///	which may be therefore accessed in code behind to manually attach/detach some dynamic behaviors.
		///	
		/// </example>
		public static readonly DependencyProperty AttachProperty = DependencyProperty.RegisterAttached(
			"Attach",
			typeof(BehaviorCollection),
			typeof(Behaviors),
			new PropertyMetadata(null, AttachChanged)
		);

		public static void SetAttach(FrameworkElement element, BehaviorCollection value)
		{
			element.SetValue(AttachProperty, value);
		}

		/// <summary>
		/// Reading the property creates an empty collection on first access, so behaviors can be
		/// added from code without declaring any in markup.
		/// </summary>
		public static BehaviorCollection GetAttach(FrameworkElement element) =>
			element.GetValueOrCreate(AttachProperty, () => new BehaviorCollection(false));

		private static void AttachChanged(DependencyObject snd, DependencyPropertyChangedEventArgs e)
		{
			// Detaching the old collection before attaching the new one means an element never
			// runs behaviors from both at once.
			e.OldValue.Maybe<BehaviorCollection>(collection => collection.Detach());
			e.NewValue.Maybe<BehaviorCollection>(collection => collection.Attach((FrameworkElement)snd));
		}
	}

	/// <summary>
	/// Defines the XAML collection of behaviors that may be attached to a single element.
	/// </summary>
	/// <remarks>
	/// Attachment is done between the <see cref="Loaded"/> and <see cref="Unloaded"/> events of the target element.
	/// </remarks>
	public partial class BehaviorCollection : ObservableCollection<IBehavior>
	{
		/// <summary>
		/// When true, behaviors attach as soon as Attach is called, without waiting for the first
		/// Loaded event.
		/// </summary>
		private readonly bool _startLoaded;

		public BehaviorCollection()
		{
			_startLoaded = true;
		}

		public BehaviorCollection(bool startLoaded)
		{
			_startLoaded = startLoaded;
		}

		/// <summary>
		/// Defines the dictionary in which we keep track of the behavior subscriptions.
		/// </summary>
		private readonly DictionaryCompositeDisposable<IBehavior> _behaviorsSubscriptions
			= new DictionaryCompositeDisposable<IBehavior>();

		/// <summary>
		/// Defines the serial disposable in which we keep track of the datacontext propagation subscription.
		/// </summary>
		private readonly SerialDisposable _dataContextSubscription
			= new SerialDisposable();

		/// <summary>
		/// Gets the associated object this collection is attached to.
		/// </summary>
		private FrameworkElement _associatedObject;

		// Used in order to safely attach/detach behaviors in case of collection modificaiton ar runtime.
		private bool _isLoaded;

		internal void Attach(FrameworkElement associatedObject)
		{
			if (_associatedObject != null)
			{
				// Attaching twice to the same element does nothing, so the handlers are not added
				// twice.
				if (_associatedObject == associatedObject)
				{ // No need to re-attach
					return;
				}

				// A collection serves a single element; moving it to another one detaches it from
				// the first.
				Detach();
			}

			associatedObject.Validation()
				.NotNull(nameof(associatedObject));

			_associatedObject = associatedObject;
			associatedObject.Loaded += OnAssociatedObjectLoaded;
			associatedObject.Unloaded += OnAssociatedObjectUnloaded;

			// Passing null sender and args is fine because the handler reads neither of them.
			if (_startLoaded)
				OnAssociatedObjectLoaded(null, null);
		}

		private void OnAssociatedObjectLoaded(object sender, RoutedEventArgs e)
		{
			_isLoaded = true;
			// Propagation starts before the behaviors attach, so each one has the element's data
			// context when its Attach runs.
			_dataContextSubscription.Disposable = StartDataContextChangedPropagation();

			this.ForEach(AttachBehavior);
		}

		private void OnAssociatedObjectUnloaded(object sender, RoutedEventArgs e)
		{
			// Unload disposes every behavior subscription; the next Loaded attaches them all again
			// from scratch.
			_isLoaded = false;
			_dataContextSubscription.Disposable = null;
			_behaviorsSubscriptions.Clear();
		}

		protected override void ClearItems()
		{
			if (_isLoaded)
			{
				this.ForEach(DetachBehavior);
			}

			base.ClearItems();
		}

		protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			base.OnCollectionChanged(e);

			// Before Loaded, or after Unloaded, changes only update the list; the Loaded handler
			// attaches whatever is present then.
			if (_isLoaded)
			{
				e.OldItems
					.Maybe<IList>(behaviors => behaviors.OfType<IBehavior>().ForEach(DetachBehavior));

				e.NewItems
					.Maybe<IList>(behaviors => behaviors.OfType<IBehavior>().ForEach(AttachBehavior));
			}
		}

		private void AttachBehavior(IBehavior behavior)
		{
			// Behaviors that are elements get the data context copied by hand because they are not
			// in the visual tree and would not inherit it.
			behavior.Maybe<FrameworkElement>(elt => elt.DataContext = _associatedObject.DataContext);
			_behaviorsSubscriptions[behavior] = behavior.AttachTo(_associatedObject);
		}

		private void DetachBehavior(IBehavior behavior)
		{
			// Assigning a new subscription for the same behavior disposes the previous one, so
			// re-adding a behavior never leaks a subscription.
			_behaviorsSubscriptions[behavior].SafeDispose();
			behavior.Maybe<FrameworkElement>(elt => elt.DataContext = null);
		}

		private IDisposable StartDataContextChangedPropagation()
		{
			return _associatedObject
				.ObserveDataContext()
				.Select(args => args.NewValue)
				.Do(dataContext => this.OfType<FrameworkElement>().ForEach(elt => elt.DataContext = dataContext))
				.Subscribe(_ => { },
					e => this.Log().Error("Data context propagation subscription failed", e)
				);
		}

		/// <summary>
		/// Maps each key to one disposable; replacing a key disposes the old value, and values set
		/// after Dispose are disposed at once.
		/// </summary>
		private class DictionaryCompositeDisposable<TKey> : IDisposable
		{
			public IDisposable this[TKey key]
			{
				get
				{
					IDisposable val;
					// A missing key yields null rather than throwing.
					_values.TryGetValue(key, out val);
					return val;
				}

				set
				{
					if (_isDisposed)
					{
						value.SafeDispose();
						return;
					}

					_values.GetValueOrDefault(key).SafeDispose();
					_values[key] = value;
				}
			}

			public void Clear()
			{
				_values.Values.ForEach(d => d.SafeDispose());
				_values.Clear();
			}

			#region Disposable

			public void Dispose()
			{
				_isDisposed = true;
				Clear();
			}

			#endregion

			private readonly System.Collections.Generic.Dictionary<TKey, IDisposable> _values
				= new System.Collections.Generic.Dictionary<TKey, IDisposable>();

			private bool _isDisposed;
		}
	}
}
