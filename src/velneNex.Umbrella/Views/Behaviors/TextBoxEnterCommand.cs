/*
 * Lets a TextBox run a command after Enter. The EnterCommand attached property subscribes to the
 * box's KeyUp events, and each change of the property disposes the subscription stored in a
 * private attached property before making a new one. On Enter, box_KeyUp disables the box and
 * waits for LostFocus; on that event it re-enables the box and executes the command set at that
 * moment, with a null parameter. Errors in the chain are only logged, at debug level.
 */
namespace velneNex.Umbrella.Views.Behaviors
{
    using System;
    using Extensions;
    using Logging;
    using Patterns;
    using System.Reactive.Concurrency;
    using System.Reactive.Linq;
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Controls;
    using Windows.UI.Xaml.Input;

    public class TextBoxEnterCommand
    {
        /// <summary>
        /// Created on first use and read only when the KeyUp chain reports an error.
        /// </summary>
        private static readonly Lazy<ILog> _log = new Lazy<ILog>(() => LogManager.GetLogger("TextBoxEnterCommand"), isThreadSafe: true);


        public static System.Windows.Input.ICommand GetEnterCommand(TextBox obj)
        {
            return (System.Windows.Input.ICommand)obj.GetValue(EnterCommandProperty);
        }

        public static void SetEnterCommand(TextBox obj, System.Windows.Input.ICommand value)
        {
            obj.SetValue(EnterCommandProperty, value);
        }

        // Using a DependencyProperty as the backing store for EnterCommand.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty EnterCommandProperty =
            DependencyProperty.RegisterAttached("EnterCommand", typeof(System.Windows.Input.ICommand), typeof(TextBoxEnterCommand), new PropertyMetadata(default(System.Windows.Input.ICommand), EnterCommandChanged));

        // Holds the current KeyUp subscription of a TextBox so it can be disposed when the command changes.
        private static readonly DependencyProperty EnterCommandSubscriptionProperty =
            DependencyProperty.RegisterAttached("EnterCommandSubscription", typeof(IDisposable), typeof(TextBoxEnterCommand), new PropertyMetadata(null));

        /// <summary>
        /// Each change of the property replaces the previous KeyUp subscription of the box.
        /// </summary>
        private static void EnterCommandChanged(object d, DependencyPropertyChangedEventArgs e)
        {
            var box = d as TextBox;
            if (box != null)
            {
                // Disposing the old subscription first keeps a single KeyUp handler from this
                // behavior on each box.
                var previous = box.GetValue(EnterCommandSubscriptionProperty) as IDisposable;
                if (previous != null)
                    previous.Dispose();
                // Handle the UIElement.KeyUp event, filter on the Enter/Return key and raise Input.ICommand.
                var subscription = Observable
                    .FromEventPattern<KeyEventHandler, KeyRoutedEventArgs>(
                        h => box.KeyUp += h,
                        h => box.KeyUp -= h,
                        Scheduler.Immediate)
                    .Where(a => a.EventArgs.Key == Windows.System.VirtualKey.Enter && a.Sender is TextBox)
                    .SelectMany(a => box_KeyUp(a.Sender, a.EventArgs))
                    .Subscribe(_ => { }, err => 
                        { if (_log.Value.IsDebugEnabled) _log.Value.DebugFormat("{0}: TextBoxEnterCommand KeyUp EnterCommand error: {1} ; {2}",
                            box.Name, err.Message, err.StackTrace); });
                // The chain uses Scheduler.Immediate, so handlers run on the thread that raises
                // the event. Under Rx rules an error ends the subscription, and Enter has no
                // effect until EnterCommand changes.
                box.SetValue(EnterCommandSubscriptionProperty, subscription);
            }
        }

        private static IAsyncValue<System.Reactive.Unit> box_KeyUp(object sender, KeyRoutedEventArgs e)
        {
            // The Where filter has already checked that the sender is a TextBox, so this cast
            // holds.
            var box = (TextBox)sender;
            // The box stays disabled until it loses focus, and the command does not run before
            // that.
            box.IsEnabled = false;
            return
                Observable
                .FromEventPattern<RoutedEventHandler, RoutedEventArgs>(
                    h => box.LostFocus += h,
                    h => box.LostFocus -= h,
                    Scheduler.Immediate)
                .Select(_ =>
                    {
                        box.IsEnabled = true;
                        // The command is read when LostFocus arrives, so a command replaced while
                        // waiting is the one that runs.
                        var cmd = GetEnterCommand(box);
                        cmd.Execute(null);
                        return System.Reactive.Unit.Default;
                    })
                .AsAsyncValue();
        }
    }
}
