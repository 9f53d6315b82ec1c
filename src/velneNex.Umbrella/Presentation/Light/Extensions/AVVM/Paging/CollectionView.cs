namespace velneNex.Umbrella.Presentation.Light.Extensions.AVVM.Paging
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.ComponentModel;
	using System.Linq;
	using System.Reactive.Disposables;
	using velneNex.Umbrella.Extensions;
	using Windows.Foundation.Collections;
	using Windows.UI.Xaml.Data;
	using System.Reactive.Linq;
	using System.Reactive;
	using Windows.UI.Xaml;
	using System.Reactive.Concurrency;
	using System.Runtime.InteropServices.WindowsRuntime;
	using velneNex.Umbrella.Presentation.Light.Extensions;

	/// <summary>
	/// Represents a composited view of a source of items. (optimized for paging source)
	/// </summary>
	public class CollectionView<TValue> : ICollectionView, IDisposable, INotifyPropertyChanged
		where TValue : class
	{
		/// <summary>
		/// Null until the initialization in RegisterEvents runs. When that is queued on the
		/// dispatcher, every member that reads the view throws NullReferenceException until then.
		/// </summary>
		private CollectionViewSource _viewSource;
		/// <summary>
		/// Filled on first read of _collection through CreateCollection, so the factory runs at
		/// most once per instance.
		/// </summary>
		private ObservableCollection<object> _lazyCollection;

		/// <summary>
		/// The collection used to create the view (from the presentation on the View instance).
		/// </summary>
		protected ObservableCollection<object> _collection => Lazy.Get(ref this._lazyCollection, this.CreateCollection);

		/// <summary>
		/// The subsriptions of the current <see cref="CollectionView"/> instance.
		/// </summary>
		protected CompositeDisposable _subscriptions = new CompositeDisposable(3);

		/// <summary>
		/// The scheduler used to handle events on the target view (see <see cref="RegisterEvents"/>).
		/// </summary>
		protected IScheduler _dispatcherScheduler;

		/// <summary>
		/// The path used as <see cref="CollectionViewSource.ItemsPath"/>.
		/// </summary>
		private readonly string _groupItemsPath;

		/// <summary>
		/// Initializes a new instance of the <see cref="CollectionView"/> class.
		/// </summary>
		/// <param name="dispatcherScheduler">The scheduler on which to dispatch the events on the view</param>
		/// <param name="isAutoUnselectEnabled">Defines if the CollectionView should unselect the "Current" before auto changing current value.</param>
		/// <param name="groupItemsPath">The property path (using the dots notation) by which the collection should be grouped (example; "Groups.Items").</param>
		public CollectionView(IScheduler dispatcherScheduler, bool isAutoUnselectEnabled, string groupItemsPath, bool registerEvents = true)
		{
			this.IsAutoUnselectEnabled = isAutoUnselectEnabled;
			_dispatcherScheduler = dispatcherScheduler;
			_groupItemsPath = groupItemsPath;

			// Passing false lets a derived constructor set its own state and call RegisterEvents
			// itself. Otherwise the virtual CreateCollection runs before the derived constructor
			// body.
			if (registerEvents)
			{
				this.RegisterEvents(dispatcherScheduler);
			}
		}

		/// <summary>
		/// Overrides run from the base constructor when registerEvents is true, so they must not
		/// rely on fields set in a derived constructor.
		/// </summary>
		protected virtual ObservableCollection<object> CreateCollection()
		{
			return new ObservableCollection<object>();
		}

		/// <summary>
		/// Registers events for the view.
		/// </summary>
		protected void RegisterEvents(IScheduler dispatcherScheduler)
		{
			// All three handlers run on dispatcherScheduler and go into _subscriptions, so Dispose
			// detaches them from the view.
			var initialization = Actions.Create(()
				=> {
					// Create the ViewSource using the current source collection.
					_viewSource = new CollectionViewSource { Source = _collection };

					// Alter ViewSource to enable Grouping.
					if (_groupItemsPath != null)
					{
						// With grouping, _collection holds group objects and ItemsPath names the
						// path from each group to its items.
						_viewSource.IsSourceGrouped = true;
						_viewSource.ItemsPath = new PropertyPath(_groupItemsPath);
					}

					// Add Vector changed handling
					Observable
						.FromEventPattern<VectorChangedEventHandler<object>, IVectorChangedEventArgs>(
								h => _viewSource.View.VectorChanged += h,
								h => _viewSource.View.VectorChanged -= h,
								dispatcherScheduler)
						.Subscribe(
							a => this.OnVectorChanged((IObservableVector<object>)a.Sender, a.EventArgs),
							ex => this.Log().Error(ex))
						.DisposeWith(_subscriptions);

					// Add Current changing handling
					Observable
						.FromEventPattern<CurrentChangingEventHandler, CurrentChangingEventArgs>(
								h => _viewSource.View.CurrentChanging += h,
								h => _viewSource.View.CurrentChanging -= h,
								dispatcherScheduler)
						.Subscribe(
							a => this.OnCurrentChanging(a.Sender, a.EventArgs),
							ex => this.Log().Error(ex))
						.DisposeWith(_subscriptions);

					// Add Current changed handling
					Observable
						.FromEventPattern<EventHandler<object>, object>(
								h => _viewSource.View.CurrentChanged += h,
								h => _viewSource.View.CurrentChanged -= h,
								dispatcherScheduler)
						.Subscribe(
							a => this.OnCurrentChanged(a.Sender, a.EventArgs),
							ex => this.Log().Error(ex))
						.DisposeWith(_subscriptions);
				}
			);

			// CollectionViewSource is a XAML object and must be created on the interface thread.
			// Inline creation makes _viewSource usable as soon as the constructor returns;
			// scheduling leaves it null until the dispatcher runs it.
			if (DesignTimeHelper.HasDispatcherAccess)
			{
				initialization();
			}
			else
			{
				Scheduler.Schedule(dispatcherScheduler, initialization);
			}
		}

		#region Dependency properties target values

		/// <summary>
		/// When true, CurrentItem reads null and CurrentPosition reads -1 whatever the view holds,
		/// while Current still returns the view's item. The move methods then raise change events
		/// even when the target is already current.
		/// </summary>
		public bool IsAutoUnselectEnabled { get; set; }

		#endregion

		#region ICollectionView properties

		/// <summary>
		/// Gets the item at the current position. (aka CurrentItem)
		/// </summary>
		public TValue Current
			=> (TValue)this._viewSource.View.CurrentItem;

		/// <summary>
		/// Gets the item at the current position. (aka Current)
		/// </summary>
		public TValue CurrentItem
			=> this.IsAutoUnselectEnabled ? null : (TValue)this._viewSource.View.CurrentItem;

		/// <summary>
		/// Gets the item at the current position.
		/// </summary>
		/// <remarks>Using this element allow XAML to Bind on the CurrentItem property.</remarks>
		object ICollectionView.CurrentItem
			=> this.IsAutoUnselectEnabled ? null : this._viewSource.View.CurrentItem;

		/// <summary>
		/// Gets the zero-based ordinal position of the current item in the view or
		/// -1 if there is no current item.
		/// </summary>
		public int CurrentPosition
			=> this.IsAutoUnselectEnabled ? -1 : this._viewSource.View.CurrentPosition;
		#endregion

		#region ICollectionView event delegates
		
		/// <summary>
		/// Raised with this instance as sender, not the underlying view.
		/// </summary>
		public event VectorChangedEventHandler<object> VectorChanged;

		public event CurrentChangingEventHandler CurrentChanging;

		/// <summary>
		/// The event is raised when the current item is changed.
		/// </summary>
		public event EventHandler<object> CurrentChanged;

		/// <summary>
		/// Event that is raised when a monitored property changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		#endregion

		#region IEnumerable methods

		/// <summary>
		/// Returns an <see cref="IEnumerator"/> that iterates through the current view.
		/// </summary>
		/// <returns></returns>
		public IEnumerator GetEnumerator()
		{
			return _viewSource.View.GetEnumerator();
		}
		#endregion

		#region ICollectionView methods

		/// <summary>
		/// Returns a value that returns whether or not the specified item belongs to the collection.
		/// </summary>
		public bool Contains(object item)
			=> _viewSource.View.Contains(item);

		/// <summary>
		/// Sets the first item in the view as the <see cref="CurrentItem"/>.
		/// </summary>
		/// <returns>
		/// **true** if the resulting <see cref="CurrentItem"/> is an item within the view; otherwise, **false**.
		/// </returns>
		public bool MoveCurrentToFirst()
			=> this.EnsureCurrentChangementEvents(() => _viewSource.View.Cast<TValue>().FirstOrDefault(), _viewSource.View.MoveCurrentToFirst);

		/// <summary>
		/// Sets the last item in the view as the <see cref="CurrentItem"/>.
		/// </summary>
		/// <returns>
		/// true if the resulting <see cref="CurrentItem"/> is an item within the view; otherwise, **false**.
		/// </returns>
		public bool MoveCurrentToLast()
			=> this.EnsureCurrentChangementEvents(() => _viewSource.View.Cast<TValue>().LastOrDefault(), _viewSource.View.MoveCurrentToLast);

		/// <summary>
		/// Sets the item after the <see cref="CurrentItem"/> in the view as the
		/// new <see cref="CurrentItem"/>.
		/// </summary>
		/// <returns>
		/// true if the resulting <see cref="CurrentItem"/> is an item within the view; otherwise, **false**.
		/// </returns>
		public bool MoveCurrentToNext()
			=> this.EnsureCurrentChangementEvents(this.GetItemAfterMoveCurrentToNext, _viewSource.View.MoveCurrentToNext);

		/// <summary>
		/// Sets the item before the <see cref="CurrentItem"/> in the view as the
		/// new <see cref="CurrentItem"/>.
		/// </summary>
		/// <returns>
		/// true if the resulting <see cref="CurrentItem"/> is an item within the view; otherwise, **false**.
		/// </returns>
		public bool MoveCurrentToPrevious()
			=> this.EnsureCurrentChangementEvents(this.GetItemAfterMoveCurrentToPrevious, () => _viewSource.View.MoveCurrentToPrevious());

		/// <summary>
		/// Sets the specified item in the view as the <see cref="CurrentItem"/>.
		/// </summary>
		/// <param name="item">The item to set as the <see cref="CurrentItem"/>. If the item
		/// is not in the view, this method does nothing.
		/// </param>
		/// <returns>
		/// true if the resulting <see cref="CurrentItem"/> is an item within the view; otherwise, **false**.
		/// </returns>
		public bool MoveCurrentTo(object item)
			=> this.EnsureCurrentChangementEvents(() => item as TValue, () => _viewSource.View.MoveCurrentTo(item));

		/// <summary>
		/// Sets the item at the specified index to be the <see cref="CurrentItem"/> in the view.
		/// </summary>
		/// <param name="position">The zero-based index of the item to set as the <see cref="CurrentItem"/>.</param>
		/// <returns>
		/// **true** if the resulting <see cref="CurrentItem"/> is an item within the view; otherwise, **false**.
		/// </returns>
		public bool MoveCurrentToPosition(int position)
			=> this.EnsureCurrentChangementEvents(() => _viewSource.View.Cast<TValue>().ElementAtOrDefault(position), () => _viewSource.View.MoveCurrentToPosition(position));


		public bool IsCurrentAfterLast
			=> _viewSource.View.IsCurrentAfterLast;

		public bool IsCurrentBeforeFirst
			=> _viewSource.View.IsCurrentBeforeFirst;

		#endregion

		#region Events raisers

		/// <summary>
		/// Only ArgumentException from a handler is logged and swallowed; any other exception
		/// propagates to the caller.
		/// </summary>
		protected virtual void OnVectorChanged<T>(IObservableVector<T> sender, IVectorChangedEventArgs @event)
		{
			if (this.VectorChanged != null)
			{
				try
				{
					this.VectorChanged(this, @event);
				}
				catch (ArgumentException ex)
				{
					this.Log().Error("Failed to raise VectorChanged", ex);
				}
			}
		}

		protected virtual void OnCurrentChanging(object snd, CurrentChangingEventArgs e)
		{
			if (this.CurrentChanging != null)
				this.CurrentChanging(this, e);
		}

		/// <summary>
		/// The CurrentItem notification comes after CurrentChanged, so handlers see the new item
		/// before bindings refresh. With auto-unselect the binding still reads null.
		/// </summary>
		protected virtual void OnCurrentChanged(object snd, object e)
		{
			if (this.CurrentChanged != null)
				this.CurrentChanged(this, e);

			// Update CurrentIem if the property is bound to the view.
			this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.CurrentItem)));
		}
		#endregion

		#region Helpers

		/// <summary>
		/// With auto-unselect, a move onto the item that is already current changes nothing in the
		/// view, so the view raises no events. This raises CurrentChanging (not cancelable) and
		/// CurrentChanged around the move so handlers still run. The target is computed before the
		/// move, and == compares references. An empty view with nothing current also matches, since
		/// both sides are null.
		/// </summary>
		private TResult EnsureCurrentChangementEvents<TResult>(Func<TValue> targetItemSelector, Func<TResult> action)
		{
			var changeEvents = this.IsAutoUnselectEnabled && _viewSource.View.CurrentItem == targetItemSelector();

			if (changeEvents)
			{
				this.OnCurrentChanging(this, new CurrentChangingEventArgs(false));
			}

			var result = action();

			if (changeEvents)
			{
				this.OnCurrentChanged(this, new EventArgs());
			}

			return result;
		}
		 
		/// <summary>
		/// Predicts the item MoveCurrentToPrevious lands on. For A,B,C,D with C current it yields
		/// B. With B or A current, Skip leaves nothing and the first item, A, is returned.
		/// </summary>
		private TValue GetItemAfterMoveCurrentToPrevious()
		{
			var current = _viewSource.View.CurrentItem as TValue;
			// Nothing current gives null, which EnsureCurrentChangementEvents treats as equal to
			// the null current item.
			if (current == null)
			{
				return null;
			}

			var result = _viewSource.View.Cast<TValue>().TakeWhile(item => item != current).Skip(1).LastOrDefault();
			if (result == null)
			{
				result = _viewSource.View.Cast<TValue>().FirstOrDefault();
			}

			return result;
		}
		   
		/// <summary>
		/// Predicts the item MoveCurrentToNext lands on. For A,B,C,D with B current it yields C.
		/// With D current nothing follows and A is returned.
		/// </summary>
		private TValue GetItemAfterMoveCurrentToNext()
		{
			var current = _viewSource.View.CurrentItem as TValue;
			if(current == null)
			{
				return null;
			}

			var result = _viewSource.View.Cast<TValue>().SkipWhile(item => item != current).Skip(1).FirstOrDefault();
			if (result == null)
			{
				result = _viewSource.View.Cast<TValue>().FirstOrDefault();
			}

			return result;
		}

		#endregion

		#region IObservableVector

		/// <summary>
		/// Filled only when the source is grouped.
		/// </summary>
		public IObservableVector<object> CollectionGroups
			=> _viewSource.View.CollectionGroups;

		#endregion

		#region ISupportIncrementalLoading

		/// <summary>
		/// The view passes paging on to its source, so it only loads more when CreateCollection
		/// returns a collection that supports incremental loading.
		/// </summary>
		public bool HasMoreItems
			=> _viewSource.View.HasMoreItems;

		public Windows.Foundation.IAsyncOperation<LoadMoreItemsResult> LoadMoreItemsAsync(uint count)
			=> _viewSource.View.LoadMoreItemsAsync(count);
		#endregion

		#region IList<object> forwarders
		/// <summary>
		/// These writes go through the view to _collection. With grouping, the view's indexes are
		/// item positions, not group positions.
		/// </summary>
		public int IndexOf(object item)
			=> _viewSource.View.IndexOf(item);

		public void Insert(int index, object item)
			=> _viewSource.View.Insert(index, item);

		public void RemoveAt(int index)
			=> _viewSource.View.RemoveAt(index);

		public object this[int index]
		{
			get { return _viewSource.View[index]; }
			set { _viewSource.View[index] = value; }
		}

		public void Add(object item)
			=> _viewSource.View.Add(item);

		public void Clear()
			=> _viewSource.View.Clear();

		public void CopyTo(object[] array, int arrayIndex)
			=> _viewSource.View.CopyTo(array, arrayIndex);

		public int Count
			=> _viewSource.View.Count;

		public bool IsReadOnly
			=> _viewSource.View.IsReadOnly;

		public bool Remove(object item)
			=> _viewSource.View.Remove(item);

		IEnumerator<object> IEnumerable<object>.GetEnumerator()
		{
			return _viewSource.View.GetEnumerator();
		}
		#endregion

		#region IDisposable
		/// <summary>
		/// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
		}

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources
		/// </summary>
		/// <param name="disposing">
		/// <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.
		/// </param>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
				System.GC.SuppressFinalize(this);

			// A disposed CompositeDisposable disposes anything added later. A queued
			// initialization that runs after this therefore detaches its handlers at once.
			_subscriptions.Dispose();
		}
		#endregion
	}

}
