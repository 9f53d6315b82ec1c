using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Views;
using velneNex.Umbrella.Views.Extensions;
using System;
using System.Windows.Input;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using System.Diagnostics.CodeAnalysis;
using System.Reactive.Linq;
using System.Reactive.Concurrency;

namespace ApplicationFramework.Behaviors
{
	/// <summary>
	/// An attached behaviour that keeps a button disabled while its Command is bound but still
	/// null.
	/// </summary>
	public class CommandEnabledBehavior
	{
		public static readonly DependencyProperty DisableWhenNoCommandSetProperty =
			DependencyProperty.RegisterAttached("DisableWhenNoCommandSet", typeof(bool), typeof(CommandEnabledBehavior), new PropertyMetadata(false, OnEnabledPropertyChanged));

		public static bool GetDisableWhenNoCommandSet(DependencyObject obj)
		{
			return (bool)obj.GetValue(DisableWhenNoCommandSetProperty);
		}

		public static void SetDisableWhenNoCommandSet(DependencyObject obj, bool value)
		{
			obj.SetValue(DisableWhenNoCommandSetProperty, value);
		}

		[SuppressMessage("velnenex.Usage", "NV2005", Justification = "GenericApp")]
		private static void OnEnabledPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Only true is accepted. Setting false throws, so the behaviour has to be removed
			// instead.
			if ((bool)e.NewValue != true) { throw new NotSupportedException("Disabling this behavior is not supported, remove it instead"); }

			// The target must be a ButtonBase, or the cast throws.
			var buttonBase = (ButtonBase)d;
			// The button starts disabled until RefreshState decides its state.
			buttonBase.IsEnabled = false;

			var element = buttonBase;

			// Observe Command assignment.
			DependencyPropertyObserver<ButtonBase, ICommand>
				.Observe(buttonBase, "Command")
				.SubscribeToElement(element,
					commandChanged => RefreshState(buttonBase),
					exc => element.Log().Error("Error observing Command assignment in {0}: {1}".InvariantCultureFormat(typeof(CommandEnabledBehavior).Name, exc.Message), exc),
					() => { },
					SubscribeToElementOptions.Default);

			// Observe when the element is loaded so that at least we'll validate the state of the actual dependency property.
			// This catches the case where the element had IsEnabled bound to a command.
			// The above DependencyObserver only catch transition from a default state to non-default state, so it itself will
			// not catch a transition from a command-bound state (i.e. IsEnabled = Binding) to disabled default state without this event.
			Observable.FromEventPattern<RoutedEventHandler, RoutedEventArgs>(h => element.Loaded += h, h => element.Loaded -= h, Scheduler.Immediate).Take(1)
				.SubscribeToElement(element,
					args => RefreshState(buttonBase),
					exc => element.Log().Error("Error observing Loaded event in {0}: {1}".InvariantCultureFormat(typeof(CommandEnabledBehavior).Name, exc.Message), exc),
					() => { },
					SubscribeToElementOptions.Default);

			// Also handle immediate synchronous values.  Normally we would rely completely on the PropertyObserver
			// but because when you set Command before IsEnabled = False, the PropertyObserver has no way to be informed 
			// design-time.  In this scenario, there is no need to be async.
			RefreshState(buttonBase);
		}

		/// <summary>
		/// Disables the button only when Command is bound and still null.
		/// </summary>
		private static void RefreshState(ButtonBase buttonBase)
		{
			var commandBinding = buttonBase.GetBindingExpression(ButtonBase.CommandProperty);
			if (buttonBase.Command == null
				&& commandBinding != null)
			{
				buttonBase.IsEnabled = false;
			}
			else
			{
				// Clearing the local value restores the default or styled IsEnabled instead of
				// forcing it to true.
				buttonBase.SetValue(Control.IsEnabledProperty, DependencyProperty.UnsetValue);
			}
		}
	}
}
