using System;
using System.ComponentModel;
using Windows.UI.Xaml.Navigation;

namespace velneNex.Umbrella.Presentation.Navigation
{
    /// <summary>
    /// Arguments of event raised by the <see cref="INavigationController"/> after performing a navigation
    /// </summary>
    public class NavigatedToEventArgs<T> : EventArgs
    {
        /// <summary>
        /// Initialize a new instance of <see cref="NavigatedToEventArgs"/>
        /// </summary>
        /// <param name="navigationEventArgs">Arguments of underlaying navigation technology</param>
        /// <param name="navigationMode">Mode of navigation</param>
        /// <param name="page">Destination of the navigation</param>
        /// <param name="source">Source of the navigation</param>
        /// <param name="content">Content of the navigation</param>
        public NavigatedToEventArgs(EventArgs navigationEventArgs, NavigationMode navigationMode, T page, T source, object content)
        {
            // Every value is set once here; the setters are private, so the arguments cannot
            // change after the event is raised.
            NavigationEventArgs = navigationEventArgs;
            NavigationMode = navigationMode;
            // Page is the destination and Source is where the navigation started; both use the
            // controller's page type.
            Page = page;
            Source = source;
            Content = content;
        }

        /// <summary>
        /// Get the arguments of underlaying navigation technology
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Legacy("NV0053")]
        public EventArgs NavigationEventArgs { get; private set; }

        /// <summary>
        /// Get the source of the navigation
        /// </summary>
        public T Source { get; private set; }

        /// <summary>
        /// Get the destination of the navigation
        /// </summary>
        public T Page { get; private set; }

        /// <summary>
        /// Get the navigation mode
        /// </summary>
        public NavigationMode NavigationMode { get; private set; }

        /// <summary>
        /// Get the navigation content
        /// </summary>
        public object Content { get; private set; }
    }
}
