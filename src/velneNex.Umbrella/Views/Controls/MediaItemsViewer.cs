/*
 * A FlipView-based viewer for a collection of items that restores the collection's current
 * position, forwards paging hints, runs a tap command and drives an automatic slide show.
 * OnApplyTemplate finds the FlipView, sets _isReady, and then pushes the items source, focus and
 * slide show settings into it; property callbacks do nothing before that point. UpdateSlideShow
 * always tears down the previous slide show and builds a new one from three parts: hidden app
 * bars, interaction handlers that stop the show, and a timer that advances the selection. Stopping
 * is done by setting IsSlideShowRunning to false, which re-enters UpdateSlideShow through the
 * property callback and disposes everything.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows.Input;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light.Extensions.AVVM.Paging;
using velneNex.Umbrella.Views.Extensions;
using Windows.Devices.Input;
using Windows.System;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;

namespace velneNex.Umbrella.Views.Controls
{
	[TemplatePart(Name = _flipViewPartName, Type = typeof (FlipView))]
	public class MediaItemsViewer : Control
	{
		#region IsAutoFocusEnabled DependencyProperty

		public static readonly DependencyProperty IsAutoFocusEnabledProperty = DependencyProperty.Register("IsAutoFocusEnabled", typeof (bool), typeof (MediaItemsViewer),
			new PropertyMetadata(true));

		public bool IsAutoFocusEnabled
		{
			get { return (bool) GetValue(IsAutoFocusEnabledProperty); }
			set { SetValue(IsAutoFocusEnabledProperty, value); }
		}

		#endregion // IsAutoFocusEnabled DependencyProperty

		#region ItemsSource DependencyProperty

		/// <summary>
		/// Typed as object so it can hold an ICollectionView, a paging collection view or any
		/// enumerable; each change goes through UpdateItemsSource.
		/// </summary>
		public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof (object), typeof (MediaItemsViewer),
			new PropertyMetadata(null, OnItemsSourceChanged));

		private static void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((MediaItemsViewer) d).UpdateItemsSource(e.NewValue);
		}

		public object ItemsSource
		{
			get { return GetValue(ItemsSourceProperty); }
			set { SetValue(ItemsSourceProperty, value); }
		}

		#endregion // ItemsSource DependencyProperty

		#region ItemTemplate DependencyProperty

		public static readonly DependencyProperty ItemTemplateProperty = DependencyProperty.Register("ItemTemplate", typeof (DataTemplate), typeof (MediaItemsViewer),
			new PropertyMetadata(null));

		public DataTemplate ItemTemplate
		{
			get { return (DataTemplate) GetValue(ItemTemplateProperty); }
			set { SetValue(ItemTemplateProperty, value); }
		}

		#endregion // ItemTemplate DependencyProperty

		#region RemainingItems DependencyProperty

		/// <summary>
		/// Only takes effect when the items source is an IAsyncPagingCollectionView, in which case
		/// the value is handed to SelectorAutoLoadMoreBehavior on the FlipView.
		/// </summary>
		public static readonly DependencyProperty RemainingItemsProperty = DependencyProperty.Register("RemainingItems", typeof (int), typeof (MediaItemsViewer),
			new PropertyMetadata(0, OnRemainingItemsChanged));

		private static void OnRemainingItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((MediaItemsViewer) d).UpdateRemainingItems((int) e.NewValue);
		}

		public int RemainingItems
		{
			get { return (int) GetValue(RemainingItemsProperty); }
			set { SetValue(RemainingItemsProperty, value); }
		}

		#endregion // RemainingItems DependencyProperty

		#region TapCommand DependencyProperty

		public static readonly DependencyProperty TapCommandProperty = DependencyProperty.Register("TapCommand", typeof(ICommand), typeof(MediaItemsViewer),
			new PropertyMetadata(null));

		public ICommand TapCommand
		{
			get { return (ICommand)GetValue(TapCommandProperty); }
			set { SetValue(TapCommandProperty, value); }
		}

		#endregion // TapCommand DependencyProperty

		#region IsSlideShowEnabled DependencyProperty

		/// <summary>
		/// All five slide show properties share OnSlideShowConfigChanged, so changing any of them
		/// rebuilds the slide show, and the start delay begins again.
		/// </summary>
		public static readonly DependencyProperty IsSlideShowEnabledProperty = DependencyProperty.Register("IsSlideShowEnabled", typeof(bool), typeof(MediaItemsViewer),
			new PropertyMetadata(true, OnSlideShowConfigChanged));

		public bool IsSlideShowEnabled
		{
			get { return (bool)GetValue(IsSlideShowEnabledProperty); }
			set { SetValue(IsSlideShowEnabledProperty, value); }
		}

		#endregion // IsSlideShowEnabled DependencyProperty

		#region IsSlideShowRunning DependencyProperty

		public static readonly DependencyProperty IsSlideShowRunningProperty = DependencyProperty.Register("IsSlideShowRunning", typeof(bool), typeof(MediaItemsViewer),
			new PropertyMetadata(false, OnSlideShowConfigChanged));

		[DefaultValue(false)]
		public bool IsSlideShowRunning
		{
			get { return (bool)GetValue(IsSlideShowRunningProperty); }
			set { SetValue(IsSlideShowRunningProperty, value); }
		}

		#endregion // IsSlideShowRunning DependencyProperty

		#region SlideShowInterval DependencyProperty

		private static readonly TimeSpan _slideShowInterval = TimeSpan.FromSeconds(2.5);
		public static readonly DependencyProperty SlideShowIntervalProperty = DependencyProperty.Register("SlideShowInterval", typeof(TimeSpan), typeof(MediaItemsViewer),
			new PropertyMetadata(_slideShowInterval, OnSlideShowConfigChanged));

		[DefaultValue(typeof(TimeSpan), "0:0:0")]
		public TimeSpan SlideShowInterval
		{
			get { return (TimeSpan)GetValue(SlideShowIntervalProperty); }
			set { SetValue(SlideShowIntervalProperty, value); }
		}

		#endregion // SlideShowInterval DependencyProperty

		#region SlideShowStartDelay DependencyProperty

		private static readonly TimeSpan _slideShowStartDelay = TimeSpan.FromSeconds(1);
		public static readonly DependencyProperty SlideShowStartDelayProperty = DependencyProperty.Register("SlideShowStartDelay", typeof(TimeSpan), typeof(MediaItemsViewer),
			new PropertyMetadata(_slideShowStartDelay, OnSlideShowConfigChanged));

		[DefaultValue(typeof(TimeSpan), "0:0:1")]
		public TimeSpan SlideShowStartDelay
		{
			get { return (TimeSpan)GetValue(SlideShowStartDelayProperty); }
			set { SetValue(SlideShowStartDelayProperty, value); }
		}

		#endregion // SlideShowStartDelay DependencyProperty

		#region SlideShowInteractionOptions DependencyProperty

		/// <summary>
		/// A flags value; by default a right mouse click does not stop the slide show, and app bars
		/// are left visible.
		/// </summary>
		public const SlideShowInteractionOptions _defaultSlideShowInteractionTarget = SlideShowInteractionOptions.AllowRightClick;

		public static readonly DependencyProperty SlideShowInteractionOptionsProperty = DependencyProperty.Register("SlideShowInteractionOptions", typeof(SlideShowInteractionOptions), typeof(MediaItemsViewer),
			new PropertyMetadata(_defaultSlideShowInteractionTarget, OnSlideShowConfigChanged));

		[DefaultValue(_defaultSlideShowInteractionTarget)]
		public SlideShowInteractionOptions SlideShowInteractionOptions
		{
			get { return (SlideShowInteractionOptions)GetValue(SlideShowInteractionOptionsProperty); }
			set { SetValue(SlideShowInteractionOptionsProperty, value); }
		}

		#endregion // SlideShowInteractionOptions DependencyProperty

		private static void OnSlideShowConfigChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((MediaItemsViewer)d).UpdateSlideShow();
		}

		private const string _flipViewPartName = "PART_FlipView";
		private const bool _defaultIsSlideShowEnabled = true;
		private const bool _defaultIsSlideShowRunning = false;

		/// <summary>
		/// Holds the running slide show's composite; assigning null restores the hidden app bars,
		/// removes the interaction handlers and stops the timer.
		/// </summary>
		private readonly SerialDisposable _slideShowSubscription;

		private FlipView _flipView;
		private bool _isReady;

		private void OnLoaded(object snd, RoutedEventArgs e)
		{
			UpdateFocus();
		}

		private void OnUnloaded(object snd, RoutedEventArgs e)
		{
			_slideShowSubscription.Disposable = null;
		}

		/// <summary>
		/// Space toggles the slide show only while it is enabled; the property callback then starts
		/// or tears it down.
		/// </summary>
		private void OnViewerKeyDown(object snd, KeyRoutedEventArgs e)
		{
			if (IsSlideShowEnabled && e.Key == VirtualKey.Space)
			{
				IsSlideShowRunning = !IsSlideShowRunning;
			}
		}

		/// <summary>
		/// Passes the FlipView's current item as the command parameter; nothing runs when there is
		/// no command or no selection.
		/// </summary>
		protected override void OnTapped(TappedRoutedEventArgs e)
		{
			base.OnTapped(e);

			if (TapCommand is not null && _flipView.SelectedItem is not null)
			{
				TapCommand.Execute(_flipView.SelectedItem);
			}
		}

		protected override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			// Falls back to a detached FlipView when the template lacks the part, so later code
			// can use it without null checks.
			_flipView = GetTemplateChild(_flipViewPartName) as FlipView ?? new FlipView();
			_isReady = true;
			// Items are assigned before the slide show is evaluated, because UpdateSlideShow
			// returns early when the FlipView has no items.
			UpdateItemsSource(ItemsSource);
			UpdateFocus();
			UpdateSlideShow();
		}

		private void UpdateFocus()
		{
			if (IsAutoFocusEnabled && _isReady)
			{
				_flipView.Focus(FocusState.Programmatic);
			}
		}

		private void UpdateItemsSource(object itemsSource)
		{
			if (!_isReady)
			{
				return;
			}

			// Captures the collection view's current position before the FlipView takes the
			// source; the result is -1 when there is no current item or the source is not an
			// ICollectionView.
			var selectedIndex = (itemsSource as ICollectionView).SelectOrDefault(c => (c.CurrentItem is null) ? -1 : c.CurrentPosition, -1);
			_flipView.ItemsSource = itemsSource;

			// Only positions above zero are restored; 0 and -1 leave the FlipView's own selection
			// unchanged.
			if (selectedIndex > 0)
			{
				// The count comes from enumerating the source, and a non-enumerable source yields
				// int.MaxValue, which never clamps; for example, position 7 with 5 items becomes
				// index 4.
				var count = (itemsSource as IEnumerable).SelectOrDefault(enumerable => enumerable.Cast<object>().Count(), int.MaxValue);
				if (selectedIndex >= count)
				{
					selectedIndex = count - 1;
				}

				try
				{
					_flipView.SelectedIndex = selectedIndex;
				}
				catch (Exception e)
				{
					this.Log().Error("Failed to restor selected index", e);
				}
				// Trick to not have the wrong media shown after the restore, we need to give it another kick after the UI as rendered
				_flipView.Opacity = 0;
				// Not awaited: the second assignment runs on a later dispatcher pass, and the
				// finally block makes the FlipView visible again even if that assignment throws.
				Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
				{
					try
					{
						_flipView.SelectedIndex = selectedIndex;
					}
					catch (Exception e)
					{
						this.Log().Error("Failed to restor selected index", e);
					}
					finally
					{
						_flipView.Opacity = 1;
					}
				});
			}
			// The new source is passed explicitly; otherwise UpdateRemainingItems reads the
			// ItemsSource property.
			UpdateRemainingItems(RemainingItems, itemsSource);
			UpdateSlideShow();
		}

		private void UpdateRemainingItems(int remainingItems, object itemsSource = null)
		{
			if (!_isReady)
			{
				return;
			}

			itemsSource = itemsSource ?? ItemsSource;
			if (itemsSource is IAsyncPagingCollectionView)
			{
				SelectorAutoLoadMoreBehavior.SetRemainingItems(_flipView, remainingItems);
			}
		}

		private void UpdateSlideShow()
		{
			if (!_isReady)
			{
				return;
			}

			// Tearing down first means repeated calls restart the slide show instead of stacking
			// timers and handlers.
			_slideShowSubscription.Disposable = null;

			if (!IsSlideShowEnabled || !IsSlideShowRunning)
			{
				return;
			}

			var delay = SlideShowStartDelay;
			var interval = SlideShowInterval;
			if (delay < TimeSpan.Zero && interval <= TimeSpan.Zero)
			{
				return;
			}

			var items = _flipView.Items;
			// With no items nothing starts yet; a later ItemsSource change calls UpdateSlideShow
			// again.
			if (items is null || items.Count == 0)
			{
				return;
			}

			if (_flipView.SelectedIndex >= items.Count)
			{
				// Resetting the property re-enters UpdateSlideShow through its callback, which
				// finds the show not running and returns.
				IsSlideShowRunning = false;
				return;
			}


			// With the Control flag, only interactions on this control stop the show; otherwise
			// input anywhere in the window's content does.
			var interactionTarget = SlideShowInteractionOptions.HasFlag(SlideShowInteractionOptions.Control)
				? (UIElement)this
				: Window.Current.Content;

			// Disposing this composite undoes all three parts together, in response to stop,
			// unload or any configuration change.
			_slideShowSubscription.Disposable = new CompositeDisposable
			{
				HideAppBars(),
				HandleInteractions(interactionTarget),
				SlideShow(delay, interval),
			};
		}

		private IDisposable HideAppBars()
		{
			// Returns an empty disposable when the control is not inside a Page, so there are no
			// app bars to hide.
			var page = this.FindFirstParent<Page>();
			if (page is null)
			{
				return Disposable.Empty;
			}

			var disposables = new CompositeDisposable(2);
			if (SlideShowInteractionOptions.HasFlag(SlideShowInteractionOptions.HideBottomAppBar))
			{
				// Only the bottom app bar is handled, and only when HideBottomAppBar is set in the
				// options.
				HideAppBar(page.BottomAppBar).DisposeWith(disposables);
			}

			return disposables;
		}

		private IDisposable HideAppBar(Windows.UI.Xaml.Controls.AppBar appBar)
		{
			if (appBar is null)
			{
				return Disposable.Empty;
			}

			// The previous visibility is captured so that disposal restores it rather than forcing
			// Visible.
			var originalVisibility = appBar.Visibility;
			appBar.Visibility = Visibility.Collapsed;

			return Disposable.Create(() => appBar.Visibility = originalVisibility);
		}

		private IDisposable SlideShow(TimeSpan delay, TimeSpan interval)
		{
			// The first tick comes after the start delay and then one comes every interval, on
			// this control's dispatcher, so the FlipView is changed on the UI thread; with delay
			// 1s and interval 2.5s it advances at 1s, 3.5s, 6s and so on. The advancing is done
			// inside the TakeWhile predicate.
			return Observable.Timer(delay, interval, this.GetDispatcherScheduler())
				.TakeWhile(_ =>
				{
					var items = _flipView.Items;
					if (items is null || items.Count == 0)
					{
						// No items, but still alive. We are quite certain that we will end up with at least one, so keep alive for now.
						return true;
					}

					var nextIndex = _flipView.SelectedIndex + 1;
					// With 4 items and index 3 selected, nextIndex is 4, so the show stops;
					// resetting the property also disposes this subscription through
					// UpdateSlideShow.
					if (nextIndex >= items.Count)
					{
						IsSlideShowRunning = false; // Update value to false
						return false; // Stop the iteration
					}

					_flipView.SelectedIndex = nextIndex;
					return true; // Continue
				})
				.Subscribe(
					_ => { /* next already handled */ },
					e => this.Log().Error("Slide show subscription failed", e)
				);
		}

		private IDisposable HandleInteractions(UIElement target)
		{
			PointerEventHandler pointerPressed = (sender, args) =>
			{
				// Any press stops the show, except a mouse press with the right button down while
				// AllowRightClick is set.
				if (args.Pointer.PointerDeviceType != PointerDeviceType.Mouse || !SlideShowInteractionOptions.HasFlag(SlideShowInteractionOptions.AllowRightClick) || !args.GetCurrentPoint(this).Properties.IsRightButtonPressed)
				{
					IsSlideShowRunning = false;
				}
			};

			PointerEventHandler pointerWheel = (sender, args) => IsSlideShowRunning = false;

			KeyEventHandler keyDown = (sender, args) =>
			{
				// Arrow keys mean manual navigation, so they stop the show; Space is handled
				// separately by OnViewerKeyDown.
				if (args.Key is VirtualKey.Right or VirtualKey.Left or VirtualKey.Up or VirtualKey.Down)
				{
					IsSlideShowRunning = false;
				}
			};

			// handledEventsToo is true, so the show also stops on input that inner elements such
			// as the FlipView have already marked handled.
			target.AddHandler(PointerPressedEvent, pointerPressed, true);
			target.AddHandler(PointerWheelChangedEvent, pointerWheel, true);
			target.AddHandler(KeyDownEvent, keyDown, true);

			// Removes the exact delegate instances added above, which is why they are kept in
			// locals.
			return Disposable.Create(() =>
			{
				target.RemoveHandler(PointerPressedEvent, pointerPressed);
				target.RemoveHandler(PointerWheelChangedEvent, pointerWheel);
				target.RemoveHandler(KeyDownEvent, keyDown);
			});
		}
	}
}
