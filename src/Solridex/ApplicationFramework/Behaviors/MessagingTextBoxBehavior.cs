using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Windows.Input;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Views.Behaviors;
using Windows.System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;

namespace ApplicationFramework.Behaviors
{
    /// <summary>
    /// This behavior implements a 'multiline switch'. Usually, a TextBox with multiline = true
    /// will allow users to use Enter for new lines. This behavior aims to make a TextBox with
    /// multiline be used more as a messaging TextBox by using Ctrl+Shift to enable multiline input.
    /// You can attach a command to this behavior to have it as behavior as "enter as button".
    /// </summary>
    /// <remarks>Unfortunately, making a enter button won't be testable with pure Reactive because
    /// of the order of KeyUp calls.</remarks>
    public class MessagingTextBoxBehavior : BehaviorBase<TextBox>
    {
        /// <summary>
        /// Gets or sets whether the associated <see cref="TextBox"/> is touchable or not.
        /// </summary>
        public bool IsTouch
        {
            get { return (bool)GetValue(IsTouchProperty); }
            set { SetValue(IsTouchProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="IsTouch"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsTouchProperty =
            DependencyProperty.Register("IsTouch",
                                        typeof(bool),
                                        typeof(MessagingTextBoxBehavior),
                                        new PropertyMetadata(false, OnIsTouchChanged));

        /// <summary>
        /// Only updates AcceptsReturn when a TextBox is attached; a value set before attaching is
        /// not copied to the TextBox by this code.
        /// </summary>
        private static void OnIsTouchChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as MessagingTextBoxBehavior).Maybe(behavior =>
                behavior.AssociatedObject.Maybe(textBox => textBox.AcceptsReturn = (bool)e.NewValue));
        }

        /// <summary>
        /// Gets or sets the command that will be executed when Enter is pressed.
        /// </summary>
        public ICommand EnterCommand
        {
            get { return (ICommand)GetValue(EnterCommandProperty); }
            set { SetValue(EnterCommandProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="EnterCommand"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty EnterCommandProperty =
            DependencyProperty.Register("EnterCommand",
                                        typeof(ICommand),
                                        typeof(MessagingTextBoxBehavior),
                                        new PropertyMetadata(null));

        /// <summary>
        /// Attaches to the associated object.
        /// </summary>
        /// <returns>A disposable object that when nulled or disposed, will unattach the behavior from the associated object.</returns>
        protected override IDisposable Attach()
        {
            var subscriptions = new System.Reactive.Disposables.CompositeDisposable();

            // Order matters: the Control/Shift KeyDown handler is subscribed before the Enter
            // handler, so AcceptsReturn is already updated when a later key is filtered.
            this.ObserveKeyUp(subscriptions);
            this.ObserveControlShift(subscriptions);
            this.ObserveEnter(subscriptions);

            return subscriptions;
        }

        /// <summary>
        /// Releasing Control or Shift switches Enter back to send mode; releasing either one is
        /// enough, even if the other is still held.
        /// </summary>
        private void ObserveKeyUp(System.Reactive.Disposables.CompositeDisposable subscriptions)
        {
            Observable.FromEventPattern<KeyEventHandler, KeyRoutedEventArgs>(
                h => AssociatedObject.KeyUp += h,
                h => AssociatedObject.KeyUp -= h,
                DispatcherScheduler
            ).Where(s => !IsTouch && (s.EventArgs.Key == VirtualKey.Control || s.EventArgs.Key == VirtualKey.Shift))
            .Subscribe(
                _ => { AssociatedObject.AcceptsReturn = false; },
                e => this.Log().Error("An error occurred in MessagingTextBoxBehavior ObserveKeyUp subscription.", null)
            ).DisposeWith(subscriptions);
        }

        /// <summary>
        /// Holding Control or Shift makes the next Enter insert a new line instead of sending.
        /// </summary>
        private void ObserveControlShift(System.Reactive.Disposables.CompositeDisposable subscriptions)
        {
            // We also want the behavior to reactivate the AcceptReturn property
            Observable.FromEventPattern<KeyEventHandler, KeyRoutedEventArgs>(
                h => AssociatedObject.KeyDown += h,
                h => AssociatedObject.KeyDown -= h,
                DispatcherScheduler
            ).Where(s => !IsTouch && (s.EventArgs.Key == VirtualKey.Control || s.EventArgs.Key == VirtualKey.Shift))
            .Subscribe(
                _ => { AssociatedObject.AcceptsReturn = true; },
                e => this.Log().Error("An error occurred in MessagingTextBoxBehavior ObserveControlShift subscription.", null)
            ).DisposeWith(subscriptions);
        }

        /// <summary>
        /// Sends only in send mode (not touch, AcceptsReturn false) and only when the text has
        /// something besides whitespace, so a blank message never runs EnterCommand.
        /// </summary>
        private void ObserveEnter(System.Reactive.Disposables.CompositeDisposable subscriptions)
        {
            // Handled is set before the command runs so the TextBox doesn't also take the Enter
            // key; EnterCommand is called without a CanExecute check and must be set when this
            // fires.
            Observable.FromEventPattern<KeyEventHandler, KeyRoutedEventArgs>(
                h => AssociatedObject.KeyDown += h,
                h => AssociatedObject.KeyDown -= h,
                DispatcherScheduler
            ).Where(eventInfo => !IsTouch && AssociatedObject.AcceptsReturn == false
                              && eventInfo.EventArgs.Key == VirtualKey.Enter
                              // Prevent pressing enter if textbox is empty
                              && AssociatedObject.Text.Trim().HasValue())
            .Do(eventInfo => { eventInfo.EventArgs.Handled = true; })
            .Subscribe(
                _ => { this.EnterCommand.Execute(null); },
                e => this.Log().Error("An error occurred in MessagingTextBoxBehavior ObserveEnter subscription.", null)
            ).DisposeWith(subscriptions);
        }
    }
}
