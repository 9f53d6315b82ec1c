/*
 * Delegate shapes for animations a presenter runs in a container panel: bringing in a new view,
 * taking out an old one, or switching between them in a direction; each returns an ActionAsync.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace velneNex.Umbrella.Views.Services.ViewPresenters
{
    public delegate ActionAsync EntranceAnimationFactory<in TPresenter>(TPresenter presenter, Panel container, FrameworkElement newView);

    public delegate ActionAsync ExitAnimationFactory<in TPresenter>(TPresenter presenter, Panel container, FrameworkElement oldView);

    public delegate ActionAsync TransitionAnimationFactory<in TPresenter>(TPresenter presenter, Panel container, FrameworkElement oldView, FrameworkElement newView, TransitionDirection direction);
}
