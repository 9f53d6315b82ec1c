using Windows.UI.Xaml;
using velneNex.Umbrella.Views.Controls;

namespace velneNex.Umbrella.Views.Behaviors
{
  internal sealed partial class ActiveLoadingIndicatorBehavior
  {
    /// <summary>
    /// Once an indicator has active states, it binds itself to the nearest presenter each time it
    /// is loaded (the handler is added once, however often the states are set).
    /// </summary>
    private static void OnActivsStatesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      var indicator = (LoadingIndicator)d;

      indicator.Loaded -= AttachToNearestAsyncValuePresenter;
      indicator.Loaded += AttachToNearestAsyncValuePresenter;
    }
  }
}
