/*
 * Carries the data of a cancellable navigating step: the source page type and the XAML navigation
 * mode, plus a Cancel flag that starts false.
 */
namespace velneNex.Umbrella.Presentation.Navigation
{
  using System;

  using Windows.UI.Xaml.Navigation;

  internal class PrivateNavigatingCancelEventArgs
  {
    #region Constructors and Destructors

    public PrivateNavigatingCancelEventArgs(Type sourcePageType, NavigationMode mode)
    {
      this.NavigationMode = mode;
      this.SourcePageType = sourcePageType;
    }

    #endregion

    #region Public Properties

    public bool Cancel { get; set; }
    public NavigationMode NavigationMode { get; set; }
    public Type SourcePageType { get; set; }

    #endregion
  }
}
