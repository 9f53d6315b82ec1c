/*
 * Runs an ICommand when the control is tapped, and keeps IsEnabled and the Normal/Disabled visual
 * state in step with the command's CanExecute. A pointer press enters the Pressed state and
 * listens for PointerReleased, which executes the command unless a cancel, exit or capture loss
 * ends the listening first. A short, nearly motionless manipulation also executes it. Both a new
 * Command value and Loaded go through SubscribeCanExecuteChanged, which keeps a single
 * CanExecuteChanged subscription and recomputes IsEnabled. StopPropagation marks the events that
 * lead to execution as handled.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Windows.Input;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Patterns;
using Windows.UI.Input;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using velneNex.Umbrella.Views.Extensions;

namespace velneNex.Umbrella.Views.Controls
{
   public class TapButton : ContentControl
   {
      /// <summary>
      /// Changing Command drops the old CanExecuteChanged subscription, subscribes to the new
      /// command's and recomputes IsEnabled.
      /// </summary>
      public static readonly DependencyProperty CommandProperty =
         DependencyProperty.Register("Command", typeof (ICommand), typeof (TapButton),
            new PropertyMetadataHelper((o, e) => ((TapButton) o).OnCommandChanged(e)));

      public ICommand Command
      {
         get { return (ICommand) GetValue(CommandProperty); }
         set { SetValue(CommandProperty, value); }
      }

      /// <summary>
      /// When true, Tapped and the events that lead to execution are marked handled so they stop
      /// routing further; defaults to false.
      /// </summary>
      public static readonly DependencyProperty StopPropagationProperty =
            DependencyProperty.Register("StopPropagation", typeof(bool), typeof(TapButton),
               new PropertyMetadataHelper(defaultValue: false));

      public bool StopPropagation
      {
         get { return (bool)GetValue(StopPropagationProperty); }
         set { SetValue(StopPropagationProperty, value); }
      }


      /// <summary>
      /// CanExecute receives this parameter, so a new value can change the result and IsEnabled is
      /// recomputed.
      /// </summary>
      public static readonly DependencyProperty CommandParameterProperty =
         DependencyProperty.Register("CommandParameter", typeof (object), typeof (TapButton),
            new PropertyMetadataHelper((o, e) => ((TapButton) o).UpdateIsEnabled()));

      public object CommandParameter
      {
         get { return (object) GetValue(CommandParameterProperty); }
         set { SetValue(CommandParameterProperty, value); }
      }

      /// <summary>
      /// Decides IsEnabled only while Command is null: the default true disables the control, and
      /// false leaves it enabled.
      /// </summary>
      public static readonly DependencyProperty DisableWhenNoCommandProperty =
         DependencyProperty.Register("DisableWhenNoCommand", typeof (bool), typeof (TapButton),
            new PropertyMetadataHelper((o, e) => ((TapButton) o).UpdateIsEnabled(), defaultValue: true));

      public bool DisableWhenNoCommand
      {
         get { return (bool) GetValue(DisableWhenNoCommandProperty); }
         set { SetValue(DisableWhenNoCommandProperty, value); }
      }

      /// <summary>
      /// Disposed before each new subscription so that only the current command's CanExecuteChanged
      /// is observed.
      /// </summary>
      private IDisposable _canExecuteSubscription;
      /// <summary>
      /// Started when a manipulation begins and read at completion to time the gesture.
      /// </summary>
      private Stopwatch _start;
      private IScheduler _dispatcher;
      /// <summary>
      /// Assigning Disposable disposes the previous press's release listener, so only the latest
      /// press can fire the command.
      /// </summary>
      private SerialDisposable _pressedSubscriptions;

      private void TapButton_Tapped(object sender, TappedRoutedEventArgs e)
      {
         if (StopPropagation)
            e.Handled = true;
      }

      private void TapButton_PointerPressed(object sender, PointerRoutedEventArgs e)
      {
         VisualStateManager.GoToState(this, "Pressed", true);

         // TakeUntil ends the release stream on the first PointerCanceled, PointerExited or
         // PointerCaptureLost, so dragging off the control and releasing does not execute. The
         // immediate scheduler keeps every handler synchronous, so Handled is set while the event
         // is still being raised.
         _pressedSubscriptions.Disposable = Observable
               .FromEventPattern<PointerEventHandler, PointerRoutedEventArgs>(
                     eventHandler => PointerReleased += eventHandler, eventHandler => PointerReleased -= eventHandler, Scheduler.Immediate)
               .TakeUntil(Observable
                     .Merge(Observable.FromEventPattern<PointerEventHandler, PointerRoutedEventArgs>(
                           eventHandler => PointerCanceled += eventHandler, eventHandler => PointerCanceled -= eventHandler, Scheduler.Immediate),
                           Observable.FromEventPattern<PointerEventHandler, PointerRoutedEventArgs>(
                           eventHandler => PointerExited += eventHandler, eventHandler => PointerExited -= eventHandler, Scheduler.Immediate),
                           Scheduler.Immediate)
                     .Merge(Observable.FromEventPattern<PointerEventHandler, PointerRoutedEventArgs>(
                           eventHandler => PointerCaptureLost += eventHandler, eventHandler => PointerCaptureLost -= eventHandler, Scheduler.Immediate),
                           Scheduler.Immediate)
                     .Select(_ =>
                     {
                        // An aborted press leaves the Pressed state by recomputing Normal or
                        // Disabled.
                        UpdateIsEnabled();
                        return Unit.Default;
                     })
                  )
               .Subscribe(arg =>
               {
                  // Moves the control from Pressed back to Normal or Disabled before executing.
                  UpdateIsEnabled();

                  if (StopPropagation)
                     arg.EventArgs.Handled = true;

                  if (Command != null)
                  {
                     Command.Execute(CommandParameter);
                  }
               }, err => 
               {
                  // Stream errors are logged and not rethrown.
                  this.Log().Debug("TapButton EventSubsriptions", err);
               } );
      }

      private void TapButton_ManipulationStarted(object sender, ManipulationStartedRoutedEventArgs e)
      {
         _start = Stopwatch.StartNew();
      }

      private void TapButton_ManipulationCompleted(object sender, ManipulationCompletedRoutedEventArgs e)
      {
         // Nothing executes unless a manipulation start was timed.
         if (Command != null && _start != null)
         {
            // A tap is accepted only if it took under one second, had zero cumulative Scale, and
            // moved less than 15 on each axis. For example, 0.4 s with translation (3, -7)
            // executes, but a movement of (10, 20) fails the Y check.
            if (_start.Elapsed.TotalSeconds < 1 && e.Cumulative.Scale == 0)
            {
               ManipulationDelta cumulative = e.Cumulative;
               if (Math.Abs(cumulative.Translation.X) < 15 && Math.Abs(cumulative.Translation.Y) < 15)
               {
                  if (StopPropagation)
                     e.Handled = true;

                  Command.Execute(CommandParameter);
               }
            }
         }
      }

      private void TapButton_Loaded(object sender, RoutedEventArgs e)
      {
         // Subscribes again on load because the CanExecuteChanged subscription ends when the
         // unloaded stream fires.
         SubscribeCanExecuteChanged(Command);
      }

      private void OnCommandChanged(DependencyPropertyChangedEventArgs e)
      {
         ICommand command = e.NewValue as ICommand;
         SubscribeCanExecuteChanged(command);
      }

      private void SubscribeCanExecuteChanged(ICommand command)
      {
         if (_canExecuteSubscription != null)
            _canExecuteSubscription.Dispose();

         if (command != null)
         {
            // The subscription lasts until ObserveUnloaded fires, and its errors are ignored.
            _canExecuteSubscription = Observable.FromEventPattern(
                  h =>
                  {
                     command.CanExecuteChanged += h;
                  },
                  h =>
                  {
                     command.CanExecuteChanged -= h;
                  }, Scheduler.Immediate).TakeUntil(this.ObserveUnloaded())
               .Subscribe(_ =>
               {
                  UpdateIsEnabled();
               }, ex =>
               {
               });
         }

         // Runs even for a null command, so IsEnabled then follows DisableWhenNoCommand.
         UpdateIsEnabled();
      }

      private void UpdateIsEnabled()
      {
         // Example: Command is null and DisableWhenNoCommand keeps its default of true, so
         // isEnabled is false and the Disabled state is shown.
         bool isEnabled = Command == null
                          ? !DisableWhenNoCommand
                          : Command.CanExecute(CommandParameter);

         IsEnabled = isEnabled;

         if (isEnabled)
         {
            VisualStateManager.GoToState(this, "Normal", true);
         }
         else
         {
            VisualStateManager.GoToState(this, "Disabled", true);
         }
      }
   }
}
