/*
 * Gives an ItemsControl per-template pools of item visuals so they can be reused instead of
 * rebuilt. Enable takes the control's ItemTemplate and ItemTemplateSelector, keeps them here, and
 * puts a generated template in their place whose root is an ItemsControlRecyclingPresenter tagged
 * with this virtualizer's id. Each presenter then calls Load, Refresh and Recycle to swap its
 * content through ApplyTemplate, which returns the old content to its pool before taking or
 * creating new content. The pool dictionary exists only while the control is loaded. While it is
 * null, Refresh, Recycle and ApplyTemplate do nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Markup;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Views.Extensions;
using ObservableExtensions = velneNex.Umbrella.Views.Extensions.ObservableExtensions;

namespace velneNex.Umbrella.Views.Controls.VirtualizingPanel
{
	[Windows.UI.Xaml.Data.Bindable]
	public class RecyclingManager
	{
		/// <summary>
		/// XAML for the replacement template. {0} is filled with the presenter's namespace and {1}
		/// with the virtualizer id, so each presenter can be tied back to its owning virtualizer.
		/// </summary>
		private const string _recyclingItemTemplateString = "<DataTemplate\r\n" +
			"	xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\"\r\n" +
			"	xmlns:virtualizationPrivateNameSpace=\"using:{0}\">\r\n" +
			"	<virtualizationPrivateNameSpace:ItemsControlRecyclingPresenter VirtualizerId=\"{1}\" />\r\n" +
			"</DataTemplate>";

		private readonly ItemsControl _itemsControl;
		private readonly string _virtualizerId;
		/// <summary>
		/// Maps each template to the detached content it has produced. It is null while the control
		/// is unloaded, and that null is what the "not enabled" checks below test.
		/// </summary>
		private Dictionary<DataTemplate, List<UIElement>> _recycledPools;
		/// <summary>
		/// Non-null exactly while Enable is in effect, so Enable uses it as its guard against
		/// subscribing twice.
		/// </summary>
		private CompositeDisposable _subscriptions;

		//We keep a backup of these two properties while if they are set, because at init time, we override them
		private DataTemplate _itemTemplate;
		public DataTemplate ItemTemplate
		{
			get { return _itemTemplate; }
			// Can be set only once, or set again to the same value. The first value seen is kept,
			// even null, because a null backing field does not block the next assignment.
			set
			{
				if (_itemTemplate != null && _itemTemplate != value)
				{
					throw new NotImplementedException("Cannot change item template for now");
				}

				_itemTemplate = value;
			}
		}

		private DataTemplateSelector _itemTemplateSelector;
		public DataTemplateSelector ItemTemplateSelector
		{
			get { return _itemTemplateSelector; }
			set
			{
				if (_itemTemplateSelector != null && _itemTemplateSelector != value)
				{
					throw new NotImplementedException("Cannot change item template selector for now");
				}

				_itemTemplateSelector = value;
			}
		}

		public RecyclingManager(ItemsControl itemsControl, string virtualizerId)
		{
			_itemsControl = itemsControl;
			_virtualizerId = virtualizerId;
		}

		/// <summary>
		/// Returns at once when already enabled. The two injection subscriptions start with the
		/// control's current values, so templates the control already has are captured straight
		/// away.
		/// </summary>
		public void Enable()
		{
			if (_subscriptions != null)
			{
				return;
			}

			_recycledPools = new Dictionary<DataTemplate, List<UIElement>>();
			_subscriptions = new CompositeDisposable(4)
			{
				InitializeItemTemplateSubscription(),
				InitializeItemTemplateSelectorSubscription(),
				InitializeLoadSubscription(),
				InitializeUnloadSubscription()
			};
		}

		/// <summary>
		/// Hands the captured template and selector back to the ItemsControl so it renders without
		/// the recycling presenter again.
		/// </summary>
		public void Disable()
		{
			_subscriptions.SafeDispose();
			_subscriptions = null;

			_itemsControl.ItemTemplate = ItemTemplate;
			_itemsControl.ItemTemplateSelector = ItemTemplateSelector;
		}

		/// <summary>
		/// With a plain template the content is applied now. With only a selector, the choice waits
		/// for a data context, because SelectTemplate needs the item. If neither has been captured
		/// yet, this throws.
		/// </summary>
		public void Load(ItemsControlRecyclingPresenter presenter)
		{
			if (ItemTemplate != null)
			{
				// We know the target template, so we can apply it immediately
				ApplyTemplate(presenter, ItemTemplate);
			}
			else if (ItemTemplateSelector != null)
			{
				// The template will be selected once the data context will be set.
				DataContextChangedHelper<ItemsControlRecyclingPresenter>.Bind(presenter);
			}
			else
			{
				throw new InvalidOperationException("ItemTemplate and ItemTemplateSelector was not configured yet");
			}
		}

		public void Refresh(ItemsControlRecyclingPresenter presenter)
		{
			if (_recycledPools == null)
			{
				return; // we are not enabled!
			}

			if (ItemTemplateSelector != null)
			{
				// The selector can pick a different template after a data context change.
				// ApplyTemplate then moves the old content into its pool and swaps in content for
				// the new template.
				var template = ItemTemplateSelector.SelectTemplate(presenter.DataContext, presenter);
				ApplyTemplate(presenter, template);
			}
		}

		public void Recycle(ItemsControlRecyclingPresenter presenter)
		{
			if (_recycledPools == null)
			{
				return; // we are not enabled!
			}

			if (presenter.CurrentTemplate != null)
			{
				// Content is pooled under the template that produced it, so it is only reused for
				// that same template.
				_recycledPools.FindOrCreate(presenter.CurrentTemplate, () => new List<UIElement>())
					.Add((UIElement)presenter.Content);

				presenter.Content = null;
				presenter.CurrentTemplate = null;
			}
		}

		private void ApplyTemplate(ItemsControlRecyclingPresenter presenter, DataTemplate template)
		{
			// The same template means the content is already right, so the presenter keeps it.
			if (presenter.CurrentTemplate == template || _recycledPools == null)
			{
				return;
			}

			Recycle(presenter);

			if (template == null)
			{
				return;
			}

			var pool = _recycledPools.FindOrCreate(
				template, 
				() => new List<UIElement>()
			);

			// An empty pool forces a fresh LoadContent. Otherwise the pooled element is taken out
			// of the list so two presenters can never share it.
			var child = pool.FirstOrDefault();
			if (child == null)
			{
				child = (UIElement)template.LoadContent();
			}
			else
			{
				pool.Remove(child);
			}

			presenter.CurrentTemplate = template;
			presenter.Content = child;
		}

	    #region Init template (and selector) injection or reference

		private IDisposable InitializeItemTemplateSubscription()
		{
			// This instance is compared by reference below, so the control's own reset to it does
			// not loop back into the pipeline.
			var recyclingTemplate = (DataTemplate)XamlReader.Load(_recyclingItemTemplateString.InvariantCultureFormat(typeof(ItemsControlRecyclingPresenter).Namespace, _virtualizerId));

			return DependencyPropertyObserver<ItemsControl, DataTemplate>
				.Observe(_itemsControl, "ItemTemplate")
				.Select(args => args.NewValue)
				.StartWith(Scheduler.Immediate, _itemsControl.ItemTemplate)
				.Where(t => t != recyclingTemplate)
				.Do(t =>
				{
					ItemTemplate = t;
					_itemsControl.ItemTemplate = recyclingTemplate;
				})
				.SubscribeToElement(_itemsControl, _ => { }, err => this.Log().Error("Recycling template injection subscription failed"), () => { });
		}

		private IDisposable InitializeItemTemplateSelectorSubscription()
		{
			return DependencyPropertyObserver<ItemsControl, DataTemplateSelector>
				.Observe(_itemsControl, "ItemTemplateSelector")
				.Select(args => args.NewValue)
				.StartWith(Scheduler.Immediate, _itemsControl.ItemTemplateSelector)
				.Where(ts => ts != null)
				.Do(ts =>
				{
					ItemTemplateSelector = ts;
					_itemsControl.ItemTemplateSelector = null;
				})
				.SubscribeToElement(_itemsControl, _ => { }, err => this.Log().Error("Recycling template selector injection subscription failed"), () => { });
		}

        #endregion

        #region Load/Unload subscriptions to create/destroy recycling pools

		private IDisposable InitializeLoadSubscription()
		{
			return _itemsControl.ObserveLoaded()
				.Do(_ => _recycledPools = new Dictionary<DataTemplate, List<UIElement>>()) // re-create the recycling pool (no items yet: should have been unloaded)
				.Subscribe(_ => { }, e => this.Log().Error("Recycling loaded subscription failed"));
		}

		private IDisposable InitializeUnloadSubscription()
		{
			return _itemsControl.ObserveUnloaded()
				.Do(_ => _recycledPools = null)
				.Subscribe(_ => { }, e => this.Log().Error("Recycling unloaded subscription failed"));
		}

	    #endregion
	}
}
