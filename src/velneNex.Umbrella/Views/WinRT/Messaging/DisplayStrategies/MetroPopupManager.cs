/*
 * Locks the screen while a modal popup is shown by optionally moving web views off the top,
 * halving a control's opacity, disabling it, and running caller-supplied lock operations. Every
 * undo action is gathered in one composite disposable. Unlock disposes it, which restores the
 * saved opacity and enabled state, then clears it so the next Lock starts fresh.
 */
using System;
using System.Linq;
using System.Reactive.Disposables;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using CommonServiceLocator;
using System.Reactive.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Views.Services;
using Control = Windows.UI.Xaml.Controls.Control;

namespace velneNex.Umbrella.Views.WinRT.Messaging.DisplayStrategies
{
	public class MetroPopupManager : velneNex.Umbrella.Views.Messaging.DisplayStrategies.ModalPopupManager
	{
		[Flags]
		public enum LockingOptions
		{
			None = 0,
			DimeFrame = 1, 
			DisableFrame = 2,
			RemoveWebViewsFromTop = 4,
			/// <summary>
			/// All sets every bit, so HasFlag succeeds for each defined option.
			/// </summary>
			All = 255,
			Default = All
		}

		private readonly Control _controlToDim;
		private readonly Func<IDisposable>[] _extraLockOperations;
		private CompositeDisposable _lockSubscription;

		public MetroPopupManager(
			Control controlToDim, IScheduler dispatcher,
            LockingOptions options = LockingOptions.All,
			params Func<IDisposable>[] extraLockOperations)
			: base(dispatcher)
		{
			_controlToDim = controlToDim;
			_extraLockOperations = extraLockOperations;
			Options = options;
		}

        public LockingOptions Options { get; set; }

		protected override void Lock()
		{
			// A second Lock before Unlock does nothing, so the saved values stay the pre-lock ones
			// rather than the already dimmed ones.
			if (_lockSubscription != null)
			{
				return;
			}

			_lockSubscription = new CompositeDisposable(4);

			if (Options.HasFlag(LockingOptions.RemoveWebViewsFromTop))
			{
				WebViewService.RemoveAllWebViewsFromTop().DisposeWith(_lockSubscription);
			}

			if (Options.HasFlag(LockingOptions.DimeFrame))
			{
				var previousOpacity = _controlToDim.Opacity;
				_controlToDim.Opacity = 0.5;
				// Restores the captured value, for example 1.0, rather than assuming full opacity.
				new DisposableAction(() => _controlToDim.Opacity  = previousOpacity).DisposeWith(_lockSubscription);
			}

			if (Options.HasFlag(LockingOptions.DisableFrame))
			{
				var oldIsEnabled = _controlToDim.IsEnabled;
				_controlToDim.IsEnabled = false;
				new DisposableAction(() => _controlToDim.IsEnabled = oldIsEnabled)
					.DisposeWith(_lockSubscription);
			}

			// Each operation runs now, and the disposable it returns undoes it on Unlock.
			_extraLockOperations.Safe().ForEach(lockOperation => lockOperation().DisposeWith(_lockSubscription));
		}

		protected override void Unlock()
		{
			_lockSubscription.SafeDispose();
			_lockSubscription = null;
		}
	}
}
