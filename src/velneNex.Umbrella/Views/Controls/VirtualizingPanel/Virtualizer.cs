using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;
using velneNex.Umbrella.Extensions;

namespace velneNex.Umbrella.Views.Controls.VirtualizingPanel
{
	public class Virtualizer
	{
		#region Virtualizer attached property

		private static readonly DependencyProperty VirtualizerProperty =
			DependencyProperty.RegisterAttached("Virtualizer", typeof(Virtualizer), typeof(Virtualization), new PropertyMetadata(default(Virtualizer)));

		/// <summary>
		/// Maps ids to weak references so presenters can find their virtualizer by string without
		/// keeping it alive.
		/// </summary>
		private static readonly Dictionary<string, WeakReference<Virtualizer>> _virtualizerInstances = new Dictionary<string,WeakReference<Virtualizer>>();

		public static Virtualizer Get(string virtualizerId)
		{
			WeakReference<Virtualizer> weakRef;
			if (!_virtualizerInstances.TryGetValue(virtualizerId, out weakRef))
			{
				throw new ArgumentOutOfRangeException("virtualizerId", "Invalid VirtualizerId");
			}

			Virtualizer instance;
			if (!weakRef.TryGetTarget(out instance))
			{
				// Dead entries are only removed when a lookup finds them.
				_virtualizerInstances.Remove(virtualizerId); // remove this invalid weak ref!
				throw new NullReferenceException("This virtualizer was destroyed (you should not (re)use ItemsControlRecyclingPresenter out of the umbrella virtualization framework).");
			}

			return instance;
		}

		public static Virtualizer FindOrCreate(ItemsControl itemsControl)
		{
			// One virtualizer per ItemsControl, stored on the control itself.
			var current = itemsControl.GetValue(VirtualizerProperty) as Virtualizer;
			if (current == null)
			{
				current = new Virtualizer(itemsControl);
				itemsControl.SetValue(VirtualizerProperty, current);
			}

			return current;
		}

		#endregion

		internal bool IsActive { get; private set; }

		public string Id { get; private set; }
		private readonly ItemsControl _itemsControl;

		private readonly VirtualizingCollection _items;
		public VirtualizingCollection SourceItems { get { return _items; } }

		public RecyclingManager RecyclingManager { get; private set; }

		private bool _isRecyclingEnabled;
		public bool IsRecyclingEnabled
		{
			get { return _isRecyclingEnabled; }
			set
			{
				_isRecyclingEnabled = value;

				// Ensure recycling is up to date with IsRecyclingEnabled (in case this property is changed when we are attached)
				this.RecyclingManager.Maybe(m => { m.Disable(); }); // No need to re-enabled it if it's enabled (Attach will do it)
			}
		}

		/// <summary>
		/// The delay to wait before processing a second ItemsChanged
		/// </summary>
		/// <remarks>
		/// We might receive an unsuspected new ItemsChanged while we are still processing the previous one (retrieving count + first items)
		/// To prevent being called back to soon, we put this timeline between each ItemsChanged.
		/// </remarks>
		public TimeSpan ItemsChangedMinDelay { get; set; }

		public Virtualizer(ItemsControl itemsControl)
		{
			_items = new VirtualizingCollection();

			Id = Guid.NewGuid().ToString();
			// Registered under a new GUID that the recycling template passes to each presenter.
			_virtualizerInstances[Id] = new WeakReference<Virtualizer>(this);

			_itemsControl = itemsControl;
			_itemsControl.Loaded += (snd, e) => Attach();
			_itemsControl.Unloaded += (snd, e) => Detatch();

			IsRecyclingEnabled = true; //default = true
			ItemsChangedMinDelay = TimeSpan.FromMilliseconds(100);
		}

		/// <summary>
		/// Change the source of items.
		/// </summary>
		/// <param name="source">The new source.</param>
		/// <remarks>
		/// This method can be called by the attached property changed or by the presenter (when a new source is available).
		/// </remarks>
		public void SetSource(IEnumerable source)
		{
			// Null turns into an empty sequence. The source is only kept until the control is
			// attached, and is handed over at once if it already is.
			_source = (source ?? Enumerable.Empty<object>()).Cast<object>();
			if (IsActive)
			{
				_items.SetSource(_source);
			}
		}
		private IEnumerable<object> _source;

		private void Attach()
		{
			IsActive = true;

			if (IsRecyclingEnabled)
			{
				if (RecyclingManager == null)
				{
					RecyclingManager = new RecyclingManager(_itemsControl, Id);
				}

				RecyclingManager.Enable();
			}

            if (_source != null)
            {
                _items.SetSource(_source);
            }

			// We make sure that the ItemsControl is hooking the VirtualizingCollection
			// Note: at this point, the VirtualizingCollection will respond with an empty view as it's not yet measured.
			_itemsControl.ItemsSource = _items.View;
		}

		private void Detatch()
		{
			IsActive = false;
			// The items are emptied on unload, but _source is kept, so the next Attach loads them
			// again.
			_items.SetSource(Enumerable.Empty<object>());
		}
	}
}
