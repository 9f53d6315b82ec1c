/*
 * Shows Content only once the DataContext reports it is ready, and shows WaitingTemplate until
 * then. Each DataContext change goes through ProcessDataContextChanged. An IWaitable is awaited
 * through its WaitUntilReady observable delayed by Delay; an IWaitable2 through an awaited
 * WaitUntilReady call scheduled on the dispatcher. Any other non-null value counts as ready at
 * once, and null counts as not ready. Update then switches the PART_Content presenter between
 * Content and WaitingTemplate and pushes Busy or Idle into a subject that this control exposes as
 * an IProgressSource. Two SerialDisposables make a newer DataContext drop the pending wait or
 * delayed display started for the previous one.
 */
using System;
using System.Diagnostics;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using velneNex.Umbrella.Services;
using velneNex.Umbrella.WinRT.Utilities.Status;
using velneNex.Umbrella.Observables;
using System.Reactive.Subjects;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using System.Reactive;
using System.Reactive.Concurrency;
using velneNex.Umbrella.Extensions;
using Windows.UI.Core;
using velneNex.Umbrella.Views.Extensions;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Logging;
using System.Diagnostics.CodeAnalysis;

namespace velneNex.Umbrella.Views.Controls
{
	[TemplatePart(Name = ContentPresenterPartName, Type = typeof(ContentPresenter))]
	[Windows.UI.Xaml.Markup.ContentProperty(Name = "Content")]
	
	public class IfDataContext : Control, IProgressSource, IDataContextChanged<IfDataContext>
	{

		public bool RegisterOnGlobalProgress
		{
			get { return (bool)GetValue(RegisterOnGlobalProgressProperty); }
			set { SetValue(RegisterOnGlobalProgressProperty, value); }
		}

		/// <summary>
		/// Defaults to false, so the control registers with the status aggregator only when this
		/// property is explicitly set to true.
		/// </summary>
		public static readonly DependencyProperty RegisterOnGlobalProgressProperty =
			DependencyProperty.Register("RegisterOnGlobalProgress", typeof(bool), typeof(IfDataContext),
			new PropertyMetadata( false, RegisterOnGlobalProgressChanged ));


		/// <summary>
		/// Adds the control as a progress source when the value becomes true. Runs inside a design
		/// tool and false values return without doing anything.
		/// </summary>
		static void RegisterOnGlobalProgressChanged( DependencyObject d, DependencyPropertyChangedEventArgs e )
		{
			if ( DesignTimeHelper.IsInDesignTool)
				return;

			var newValue = (bool)e.NewValue;
			if ( newValue == false)
				return;

			var target = (d as IfDataContext);
			var serviceLocator = (d as FrameworkElement).FindServiceLocator(true);
			var aggregator = serviceLocator.GetInstance<IStatusAggregator>();
			aggregator.AddProgressSource(target,false);
		}


		/// <summary>
		/// Created in the constructor on the default scheduler; NotifyBusy and NotifyIdle feed it,
		/// and it is exposed as StateChanged.
		/// </summary>
		ReplayOneSubject<ProgressState> _stateChanged;


		IObservable<ProgressState> IProgressSource.StateChanged { get { return _stateChanged; } }

		/// <summary>
		/// Never emits, so this source reports no errors to the aggregator.
		/// </summary>
		IObservable<Exception> IProgressSource.Errors { get { return Observable.Never<Exception>(); } }

		
		void InitPartialStatusAggregator()
		{
			_stateChanged = new ReplayOneSubject<ProgressState>(velneNex.Umbrella.Concurrency.Schedulers.Default);
			
		}



		private const string ContentPresenterPartName = "PART_Content";

		/// <summary>
		/// Null until OnApplyTemplate; Update logs and returns while it is null, and
		/// OnApplyTemplate calls Update again once the presenter exists.
		/// </summary>
		private ContentPresenter _contentPresenter = null;


		/// <summary>
		/// Identifies the <see cref="WaitingTemplate"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty WaitingTemplateProperty =
			DependencyProperty.Register("WaitingTemplate", typeof(DataTemplate), typeof(IfDataContext),
			new PropertyMetadata( null  ));
		public DataTemplate WaitingTemplate
		{
			get { return (DataTemplate)GetValue(WaitingTemplateProperty); }
			set { SetValue(WaitingTemplateProperty, value); }
		}

		public FrameworkElement Content
		{
			get { return (FrameworkElement)GetValue(ContentProperty); }
			set { SetValue(ContentProperty, value); }
		}

		/// <summary>
		/// Identifies the <see cref="Content"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ContentProperty =
			DependencyProperty.Register("Content", typeof(FrameworkElement), typeof(IfDataContext),
			new PropertyMetadata(null, (snd, e) => { }));

		/// <summary>
		/// Used in two places: it delays an IWaitable's ready signal, and it delays swapping
		/// Content into the presenter. A zero value shows content at once.
		/// </summary>
		public TimeSpan Delay
		{
			get { return (TimeSpan)GetValue(DelayProperty); }
			set { SetValue(DelayProperty, value); }
		}

		/// <summary>
		/// Identifies the <see cref="Delay"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty DelayProperty =
			DependencyProperty.Register("Delay", typeof(TimeSpan), typeof(IfDataContext),
			new PropertyMetadata( new TimeSpan() ));

		/// <summary>
		/// Readiness flag that Update reads; each ProcessDataContextChanged branch resets or sets
		/// it before calling Update.
		/// </summary>
		private bool _contentPresent = false;
		/// <summary>
		/// Identifies the <see cref="InvalidateLayoutOnChange"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty InvalidateLayoutOnChangeProperty =
			DependencyProperty.Register("InvalidateLayoutOnChange", typeof(bool), typeof(IfDataContext),
			new PropertyMetadata(true));

		/// <summary>
		/// Defaults to true here; Update then calls InvalidateMeasure on Content both when it shows
		/// Content and when it shows the waiting template.
		/// </summary>
		public bool InvalidateLayoutOnChange
		{
			get { return (bool)GetValue(InvalidateLayoutOnChangeProperty); }
			set { SetValue(InvalidateLayoutOnChangeProperty, value); }
		}

		/// <summary>
		/// Holds the IWaitable subscription; assigning a new value disposes the previous one, so a
		/// late ready signal from an old DataContext is dropped.
		/// </summary>
		private readonly SerialDisposable _subscription = new SerialDisposable();
		/// <summary>
		/// Holds either the IWaitable2 wait or the delayed content display; every DataContext
		/// change resets it before starting new work.
		/// </summary>
		private readonly SerialDisposable _delaySubscription = new SerialDisposable();
		
		/// <summary>
		/// Static counter; each instance takes the next value, and that number tells instances
		/// apart in debug logs.
		/// </summary>
		static long _nextNo = 1;
		private readonly IScheduler _dispatcher;
		private readonly long _no;

		public IfDataContext()
		{
			_no = _nextNo++;

			// The dispatcher scheduler is captured once at construction and used for delays and
			// the IWaitable2 wait.
			_dispatcher = this.GetDispatcherScheduler();

			InitPartial();
			InitPartialStatusAggregator();
		}

		void InitPartial()
		{
			this.DefaultStyleKey = typeof(IfDataContext);
			
			DataContextChangedHelper<IfDataContext>.Bind(this);
		}

		private void ProcessDataContextChanged(object dataContext)
		{
			if (dataContext != null)
			{
				var waitable = dataContext as IWaitable;
				var waitable2 = dataContext as IWaitable2;
				if (waitable != null)
				{
					Log("DataContextChanged - Waiting for IWaitable in DataContext - " + dataContext.GetType());
					_contentPresent = false;
					// Cancels any delayed display still pending from the previous DataContext
					// before the new wait starts.
					_delaySubscription.Disposable = null;
					// The first ready value, delayed by Delay on the dispatcher, marks content
					// present and calls Update. Errors are only logged, which leaves the waiting
					// template showing.
					_subscription.Disposable =
							waitable.WaitUntilReady
								.Delay(this.Delay, _dispatcher)
								.SubscribeToElement(this,

								_ =>
								{
									_contentPresent = true;
									Update();
								},
								ex =>
								{
									this.Log().Error("WaitUntilReady-Subscription", ex);
								}
								, () => { },
								SubscribeToElementOptions.WhenLoadedSync | SubscribeToElementOptions.ScheduleOnDispatcher);
				}
				else if (waitable2 != null)
				{
					_contentPresent = false;
					_subscription.Disposable = null;
					_delaySubscription.Disposable = null;
					// The token given to the scheduled work is passed on to WaitUntilReady;
					// exceptions, including those from cancellation, are caught and logged.
					_delaySubscription.Disposable = _dispatcher.Schedule(async token =>
						{
							Log("DataContextChanged - Waiting for IWaitable2 in DataContext - " + dataContext.GetType());
							try
							{
								await waitable2.WaitUntilReady(token);
								_contentPresent = true;
								Update();
							}
							catch (Exception ex)
							{
								this.Log().Error("WaitUntilReady", ex);
							}
						});
				}
				else
				{
					Log("DataContextChanged - Content present and not implementing IWaitable or IWaitable2- " + dataContext.GetType());
					_subscription.Disposable = null;
					_delaySubscription.Disposable = null;
					_contentPresent = true;
				}
			}
			else
			{
				Log("DataContextChanged - Content not present (still waiting) - <NULL>");
				_subscription.Disposable = null;
				_delaySubscription.Disposable = null;
				_contentPresent = false;
			}
			// Runs in every branch, so the waiting template appears right away while a wait is
			// still pending.
			Update();
		}

		private void Log(string str)
		{
			if (this.Log().IsDebugEnabled)
				this.Log().Debug("IFDataContext[{0}, {1}] {2}".InvariantCultureFormat(Name, _no, str));
			
		}

		void Update()
		{
			// Inside a design tool, Content is placed directly with no template, whatever the
			// readiness state.
			if (Umbrella.Presentation.Light.DesignTimeHelper.IsInDesignTool)
			{
				_contentPresenter.ContentTemplate = null;
				_contentPresenter.Content = Content;
			}

			if (_contentPresenter == null)
			{
				Log("Update() - No Content Presenter yet");
				return;
			}
			// Example: Content is replaced while the control is ready, so the presenter still
			// holds the old element. Clearing it sends Update into the next branch, which assigns
			// the new element.
			if (_contentPresent && _contentPresenter.Content != Content)
			{
				Log("Update() - Content is CHANGED!"  );
				_contentPresenter.Content = null;
			}


			if (_contentPresent && (_contentPresenter.Content == null))
			{
				Log("Update() - Content is present");
				Action act = () =>
					{
						Log("Update() - Content is finally updated");
						// The template is cleared before Content is assigned so that
						// WaitingTemplate is not applied to the real content.
						_contentPresenter.ContentTemplate = null;
						_contentPresenter.Content = Content;
						if (InvalidateLayoutOnChange)
						{
							Content.InvalidateMeasure();
						}
						NotifyIdle();
					};

				// The delayed display goes into _delaySubscription, so a DataContext change before
				// it fires cancels it.
				if (Delay.Ticks > 0)
				{
					_delaySubscription.Disposable =
						Scheduler.Schedule(_dispatcher, Delay, act);
				}
				else
				{
					act();
				}
			}
			else
			{
				// Not ready: the presenter shows only WaitingTemplate with null content, and Busy
				// is reported.
				if (!_contentPresent)
				{
					Log("Update() - Content not present");
					_contentPresenter.Content = null;
					_contentPresenter.ContentTemplate = WaitingTemplate;
					NotifyBusy();
					if (InvalidateLayoutOnChange)
					{
						Content.InvalidateMeasure();
					}
				}
			}
		}
		void NotifyIdle()
		{
			_stateChanged.OnNext(ProgressState.Idle);
		}

		void NotifyBusy()
		{
			_stateChanged.OnNext(ProgressState.Busy);
		}


		/// <summary>
		/// If PART_Content is not in the template, the error is logged and a detached
		/// ContentPresenter is used. That presenter is not in the visual tree, so nothing appears,
		/// but Update still has a presenter to work with.
		/// </summary>
		protected override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			_contentPresenter = GetTemplateChild(ContentPresenterPartName) as ContentPresenter;

			if (_contentPresenter == null)
			{
				if (this.Log().IsErrorEnabled)
					this.Log().ErrorFormat("The part name {0} cannot be found in the IfDataContext control template", ContentPresenterPartName);

				_contentPresenter = new ContentPresenter();
			}
			
			Log("OnApplyTemplate()");

			Update();
		}

		/// <summary>
		/// Readiness processing starts from the new DataContext value only.
		/// </summary>
		void IDataContextChanged<IfDataContext>.OnDataContextChanged(IfDataContext sender, DataContextChangedEventArgs e)
		{
			ProcessDataContextChanged(e.NewValue);
		}

	}
}
