using System;
using System.Reactive.Disposables;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace velneNex.Umbrella.Views.Behaviors
{
  /// <summary>
  /// Provides an attachable behavior that enables setting focus on the FrameworkElement to which it's attached.
  /// </summary>
  public class AutoFocusBehavior : AutoDisposableLoadBehaviorBase<Control>
  {
    /// <summary>
    /// Called after the behavior is attached to an AssociatedObject.
    /// </summary>
    /// <remarks>Override this to hook
    /// up functionality to the AssociatedObject</remarks>
    protected override IDisposable Attach()
    {
      // Runs once when the control loads; there is nothing to undo, so an empty disposable is
      // returned.
      AssociatedObject.Focus(FocusState.Pointer);

      return Disposable.Empty;
    }
  }
}
