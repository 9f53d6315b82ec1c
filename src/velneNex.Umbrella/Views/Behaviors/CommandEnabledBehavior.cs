using System;
using System.Windows.Input;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Views.Extensions;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;

namespace velneNex.Umbrella.Views.Behaviors
{
  /// <summary>
  /// Implements the behaviors necessary to enable the UI to disable a UI element (like Button) automatically when no Command is assigned.
  /// </summary>
  public class CommandEnabledBehavior
  {
    public static readonly DependencyProperty DisableWhenNoCommandSetProperty = DependencyProperty.RegisterAttached(
      "DisableWhenNoCommandSet",
      typeof(bool),
      typeof(CommandEnabledBehavior),
      new PropertyMetadata(false, OnEnabledPropertyChanged));

    public static bool GetDisableWhenNoCommandSet(DependencyObject obj)
    {
      return (bool)obj.GetValue(DisableWhenNoCommandSetProperty);
    }

    public static void SetDisableWhenNoCommandSet(DependencyObject obj, bool value)
    {
      obj.SetValue(DisableWhenNoCommandSetProperty, value);
    }

    private static void OnEnabledPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      // Only true is accepted, because the subscriptions made below are never removed once set up.
      if (!(bool)e.NewValue)
      {
        throw new NotSupportedException("Disabling this behavior is not supported, remove it instead");
      }

      var buttonBase = (ButtonBase)d;
      // Starts disabled so the button cannot be clicked before the first refresh has checked its
      // Command.
      buttonBase.IsEnabled = false;

      // Handle 2 events:
      // - Command assignments
      // - IsLoaded
      DependencyPropertyObserver<ButtonBase, ICommand>
        .Observe(buttonBase, "Command")
        .SubscribeToElement(
          buttonBase,
          _ => RefreshState(buttonBase),
          exc => buttonBase.Log().Error("Error observing Command assignment in {0}: {1}".InvariantCultureFormat(typeof(CommandEnabledBehavior).Name, exc.Message), exc),
          () => { } /*Nothing to do on complete*/
        );

      buttonBase
        .ObserveIsLoaded()
        .SubscribeToElement(
          buttonBase,
          _ => RefreshState(buttonBase),
          exc => buttonBase.Log().Error("Error observing Loaded event in {0}: {1}".InvariantCultureFormat(typeof(CommandEnabledBehavior).Name, exc.Message), exc),
          () => { } /*Nothing to do on complete*/
        );

      // Immediate refresh covers a Command that was already set before the behavior was attached.
      RefreshState(buttonBase);
    }

    private static void RefreshState(ButtonBase buttonBase)
    {
      // Ignoring binding errors would get an infinite loop because the binding would run each time but be flagged "properly" then get reset everytime
      var binding = buttonBase.GetBindingExpression(ButtonBase.CommandProperty);

      // Disables only when a binding exists but has produced no command yet; a button with no
      // binding at all keeps its normal enabled state.
      if (buttonBase.Command == null && binding != null)
      {
        buttonBase.IsEnabled = false;
      }
      else
      {
        // Clears the local value rather than setting true, so styles or other bindings on
        // IsEnabled take effect again.
        buttonBase.SetValue(Control.IsEnabledProperty, DependencyProperty.UnsetValue);
      }
    }
  }
}
