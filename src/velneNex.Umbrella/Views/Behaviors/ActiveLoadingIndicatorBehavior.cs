/*
 * Lets a LoadingIndicator list which AsyncValueDataState values count as active, then binds its
 * IsActive one-way to the DataState of the nearest AsyncValuePresenter ancestor. IsActive is true
 * exactly when the presenter's current state is in that list. An indicator with no such ancestor
 * is left unbound.
 */
using System;
using System.Linq;
using System.Reactive.Disposables;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Views.Controls;
using velneNex.Umbrella.Views.Converters;
using velneNex.Umbrella.Views.Extensions;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using velneNex.Umbrella.Presentation.Light.Extensions;


namespace velneNex.Umbrella.Views.Behaviors
{
  internal sealed partial class ActiveLoadingIndicatorBehavior
  {
    public static readonly DependencyProperty ActiveStatesProperty = DependencyProperty.RegisterAttached(
      "ActiveStates",
      typeof(AsyncValueDataStateCollection),
      typeof(ActiveLoadingIndicatorBehavior),
      new PropertyMetadata(default(AsyncValueDataStateCollection), OnActivsStatesChanged));

    /// <summary>
    /// Creates and stores an empty collection on first read, so callers never get null; with an
    /// empty list every state converts to false.
    /// </summary>
    public static AsyncValueDataStateCollection GetActiveStates(LoadingIndicator obj)
    {
      var result = (AsyncValueDataStateCollection)obj.GetValue(ActiveStatesProperty);

      if (result == null)
      {
        result = new AsyncValueDataStateCollection();
        SetActiveStates(obj, result);
      }
      return result;
    }

    public static void SetActiveStates(LoadingIndicator obj, AsyncValueDataStateCollection value)
    {
      obj.SetValue(ActiveStatesProperty, value);
    }


    private static void AttachToNearestAsyncValuePresenter(object sender, RoutedEventArgs e)
    {
      var pulseView = (LoadingIndicator)sender;

      // Walks up the visual tree; if no presenter is found, IsActive keeps whatever value it
      // already had.
      var presenter = pulseView.FindFirstParent<AsyncValuePresenter>(searchVisualTree: true);

      if (presenter != null)
      {
        var activeStates = GetActiveStates(pulseView);

        pulseView.SetBinding(
          LoadingIndicator.IsActiveProperty,
          new global::Windows.UI.Xaml.Data.Binding
          {
            // The converter holds the collection fetched above, so later Add calls on it take
            // effect, but a collection set afterwards through SetActiveStates is not seen.
            Source = presenter,
            Path = new PropertyPath("DataState"),

            Converter = new CustomConverter<AsyncValueDataState, bool>(activeStates.Contains, null, null, null),
            Mode = BindingMode.OneWay,
          });
      }
    } 
  }
}
