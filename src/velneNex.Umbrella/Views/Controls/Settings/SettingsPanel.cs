/*
 * A sliding settings pane, shown when the settings charm service sends a command for this
 * control's view model and hidden by moving the template grid off to the right. The grid's right
 * margin is the only visibility state: 0 means shown and minus its width means hidden. Opening a
 * pane hides sibling panes, and taps or right-taps on a dismiss frame close it. The event handlers
 * use the template grid, which OnApplyTemplate assigns.
 */
namespace velneNex.Umbrella.Views.Controls.Settings
{
	using System;
	using System.Linq;
	using System.Reactive;
	using System.Reactive.Concurrency;
	using System.Reactive.Disposables;
	using System.Reactive.Linq;
	using Windows.UI.Xaml;
	using Windows.UI.Xaml.Controls;
	using Windows.UI.Xaml.Input;
	using Windows.UI.Xaml.Media;
	using velneNex.Umbrella.Concurrency;
	using velneNex.Umbrella.Extensions;
	using velneNex.Umbrella.Presentation.Light;
	using velneNex.Umbrella.Views.Extensions;
	using velneNex.Umbrella.WinRT.Utilities.Presentation.Settings;
	using velneNex.Umbrella.WinRT.Utilities.Services.SettingsCharm;

	[TemplatePart(Name = GridPartName, Type = typeof(Grid))]
	public sealed class SettingsPanel : ContentControl, IDataContextChanged<SettingsPanel>
	{
		public static readonly DependencyProperty SettingsCharmServiceProperty = DependencyProperty.Register("SettingsCharmService", typeof(ISettingsCharmService), typeof(SettingsPanel), new PropertyMetadata(null));

		private const string GridPartName = "PART_Grid";

		/// <summary>
		/// The selector is static, so replacing it affects every SettingsPanel that later gets a
		/// data context.
		/// </summary>
		public static void SetDismissFrameSelector(Func<SettingsPanel, FrameworkElement> dismissFrameSelector)
		{
			_dismissFrameSelector = dismissFrameSelector;
		}

		private static Func<SettingsPanel, FrameworkElement> _dismissFrameSelector = DefaultDismissFrameSelector;

		private Grid _settingsPane;

		private IScheduler _dispatcher;

		public ISettingsCharmService SettingsCharmService
		{
			get { return (ISettingsCharmService)GetValue(SettingsCharmServiceProperty); }
			set { SetValue(SettingsCharmServiceProperty, value); }
		}

		/// <summary>
		/// Prefers the bound property and falls back to the service locator, logging each step. It
		/// can still return null, and callers then skip their work.
		/// </summary>
		private ISettingsCharmService FindSettingsCharmService()
		{
			var charmService = SettingsCharmService;
			if (charmService == null)
			{
				// Try with service locator
				if (this.Log().IsWarnEnabled)
				{
					this.Log().Warn("SettingsCharmService is null, try to resolve it on ServiceLocator.Current, prefer specify it insteed.");
				}
				charmService = this.FindServiceLocator().GetInstance<ISettingsCharmService>();
				if (charmService == null)
				{
					this.Log().Fatal("SettingsCharmService cannot be resolved on service locator. SettingsCharm don't work.");
				}
			}
			return charmService;
		}
		

		private int SettingPaneHideMarginWidth { get { return (int)-_settingsPane.ActualWidth; } }

		/// <summary>
		/// With a width of 400 the hidden margin is -400 and the threshold is -399. Any right
		/// margin above the threshold, such as 0, counts as at least partly visible.
		/// </summary>
		private int SettingPaneHideCondition { get { return (int)-((_settingsPane.ActualWidth) - 1); } }

		public DataTemplate ContentTemplate
		{
			get { return (DataTemplate)GetValue(ContentTemplateProperty); }
			set { SetValue(ContentTemplateProperty, value); }
		}

		/// <summary>
		/// Assigning a new subscription to a SerialDisposable disposes the previous one, so
		/// repeated data context changes keep one live subscription of each kind.
		/// </summary>
		private readonly SerialDisposable _panelSubscription = new SerialDisposable();

		private readonly SerialDisposable _unSubscribepanelSubscription = new SerialDisposable();

		public SettingsPanel()
		{
			DefaultStyleKey = typeof(SettingsPanel);
			DataContextChangedHelper<SettingsPanel>.Bind(this);
		}

		protected override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// This scheduler is handed to view-model controllers so they can marshal back to the
			// UI thread.
			_dispatcher = new CoreDispatcherScheduler(Dispatcher).AsSafe();
			_settingsPane = this.GetTemplateChild(GridPartName) as Grid;
			_settingsPane.RightTapped += LayoutRoot_RightPointerReleased;
		}

		void IDataContextChanged<SettingsPanel>.OnDataContextChanged(SettingsPanel sender, DataContextChangedEventArgs e)
		{
			this.OnDataContextChanged();
		}

		private void OnDataContextChanged()
		{
			var charmService = FindSettingsCharmService();
			if (charmService == null)
			{
				return;
			}

			// Both subscriptions end when the control unloads and run their effects on the UI
			// dispatcher.
			var dispatcher = new CoreDispatcherScheduler(Dispatcher).AsSafe();

			//panel is unset
			_unSubscribepanelSubscription.Disposable = charmService.ObserveCommand((ViewModelBase)null)
				.TakeUntil(this.ObserveUnloaded())
				.ObserveOn(dispatcher)
				.Do(
					_ =>
						{
							// A command with a null view model hides this pane if it is visible,
							// without calling DeactivatePanel.
							if (this._settingsPane.Margin.Right > SettingPaneHideCondition)
							{
								this._settingsPane.Margin = new Thickness(0, 0, SettingPaneHideMarginWidth, 0);
							}
						})
				.Subscribe(
					_ =>
						{
						},
					e =>
						{
							this.Log().Error("_unSubscribepanelSubscription failed", e);
						});

			// Panel is set
			_panelSubscription.Disposable = charmService
				.ObserveCommand(DataContext as ViewModelBase)
				.TakeUntil(this.ObserveUnloaded())
				.Finally(() => { })
				.ObserveOn(dispatcher)
				.Do(_ => this.ShowPanel())
				.Do(
					_ =>
						{
							var viewModel = DataContext as ISettingsPanelViewModel;
							if (viewModel != null)
							{
								// ClosePanelAction simulates a tap with null arguments. A null
								// source never matches the pane's name, so it always goes through
								// HidePanel.
								viewModel.SettingsPanelController = new SettingsPanelController()
									{
										Dispatcher = _dispatcher,
										ClosePanelAction = () => LayoutRoot_PointerReleased(null, null)
									};
							}
						})
				.Subscribe(
					_ =>
						{
						},
					e =>
						{
							this.Log().Error("_panelSubscription failed", e);
						});

			// Dismiss panel when user click on frame
			var frame = _dismissFrameSelector(this);
			if (frame != null)
			{
				var panel = frame as Panel;
				// A panel or control with a null background does not receive pointer hits in XAML,
				// so a transparent brush makes taps on empty frame areas register.
				if (panel != null && panel.Background == null)
				{
					panel.Background = new SolidColorBrush(Windows.UI.Colors.Transparent);
				}
				var control = frame as Control;
				if (control != null && control.Background == null)
				{
					control.Background = new SolidColorBrush(Windows.UI.Colors.Transparent);
				}

				frame.Tapped += LayoutRoot_PointerReleased;
				frame.RightTapped += LayoutRoot_RightPointerReleased;
			}
		}

		/// <summary>
		/// Finds the nearest UserControl ancestor of the parent, then its first descendant Panel
		/// named "frame", and otherwise the first descendant Panel with any name.
		/// </summary>
		private static FrameworkElement DefaultDismissFrameSelector(SettingsPanel settingPanel)
		{
			var parent = settingPanel.Parent.FindFirstParent<UserControl>(true);

			var frame = parent.FindFirstChild<Panel>(
				panel => panel.Name == "frame",
				recursive: true);
			if (frame == null)
			{
				var parent2 = settingPanel.Parent.FindFirstParent<UserControl>(true);
				frame = parent2.FindFirstChild<Panel>(
					panel => !panel.Name.IsNullOrEmpty(),
					recursive: true);
			}
			return frame;
		}
		
		/// <summary>
		/// Acts only while the pane is visible and marks the event handled; a right-tap whose
		/// source is the pane itself keeps it open.
		/// </summary>
		private void LayoutRoot_RightPointerReleased(object sender, RightTappedRoutedEventArgs e)
        {
			if (_settingsPane.Margin.Right > SettingPaneHideCondition)
			{
				var originalSource = e.SelectOrDefault(x => x.OriginalSource as FrameworkElement);
				e.Handled = true;

				if (originalSource == null || originalSource.Name != _settingsPane.Name)
				{
					HidePanel(false);
				}
			}
		}

		/// <summary>
		/// Unlike the right-tap handler this does not check visibility first; HidePanel does that.
		/// </summary>
		private void LayoutRoot_PointerReleased(object sender, TappedRoutedEventArgs e)
		{
			var originalSource = e.SelectOrDefault(x => x.OriginalSource as FrameworkElement);

			if (originalSource == null || originalSource.Name != _settingsPane.Name)
			{
				HidePanel(false);
			}
		}

		/// <summary>
		/// hasNewPanel is true when another pane is opening, so the charm service is not told to
		/// deactivate. Returns whether the pane was visible and has now been hidden.
		/// </summary>
		private bool HidePanel(bool hasNewPanel)
		{
			var newMargin = new Thickness(0, 0, SettingPaneHideMarginWidth, 0);
			if (_settingsPane.Margin.Right > SettingPaneHideCondition)
			{
				_settingsPane.Margin = newMargin;
				var charmService = FindSettingsCharmService();
				if (charmService != null)
				{
					if (!hasNewPanel)
					{
						charmService.DeactivatePanel();
					}
					Focus(FocusState.Programmatic);
				}
				return true;
			}
			return false;
		}

		private void ShowPanel()
		{
			if (Parent != null)
			{
				// Hides the sibling SettingsPanels under the same parent and keeps only those that
				// were actually visible.
				var panelsShowed = Parent.FindAllChildren<SettingsPanel>(1, true)
				.Where(p => p != this)
				.Select(p => p.HidePanel(true))
				.Where(v => v)
				.ToArray();

				Action moveContent = () =>
				{
					_settingsPane.Margin = new Thickness(0);
				};

				// If a sibling was just hidden, this pane shows after 0.25 seconds on the UI
				// dispatcher; otherwise it shows at once.
				if (panelsShowed.Length == 0)
				{
					moveContent();
				}
				else
				{
					Scheduler.Schedule(
						new CoreDispatcherScheduler(Dispatcher).AsSafe(),
						TimeSpan.FromSeconds(0.25),
						moveContent);
				}
			}
		}
	}
}
