/*
 * Event data that bundles the page content, the navigation parameter, the source page type, its
 * Uri and the XAML navigation mode, all passed in at construction and settable afterwards.
 */
namespace velneNex.Umbrella.Presentation.Navigation
{
  using System;

  using Windows.UI.Xaml.Navigation;

  internal class PrivateNavigationEventArgs : EventArgs
  {
    #region Constructors and Destructors

    public PrivateNavigationEventArgs(
      object content, object parameter, Type sourcePageType, Uri uri, NavigationMode navigationMode)
    {
      this.Content = content;
      this.Parameter = parameter;
      this.SourcePageType = sourcePageType;
      this.Uri = uri;
      this.NavigationMode = navigationMode;
    }

    #endregion

    #region Public Properties

    public object Content { get; set; }
    public NavigationMode NavigationMode { get; set; }
    public object Parameter { get; set; }
    public Type SourcePageType { get; set; }
    public Uri Uri { get; set; }

    #endregion
  }
}
