using System;
using Windows.UI.Xaml.Navigation;


namespace velneNex.Umbrella.Presentation.Navigation
{
    /// <summary>
    /// Arguments of event raised by the <see cref="INavigationController"/> before to perform a navigation
    /// </summary>
    public class NavigatingToEventArgs<T> : EventArgs
    {
        /// <summary>
        /// Cancellation goes through these delegates, so setting IsCanceled writes straight through
        /// to the underlying navigation event when one was given.
        /// </summary>
        private readonly Func<bool> _getIsCancel;
        private readonly Action<bool> _setIsCancel;
        private readonly bool _isCancelable;

        /// <summary>
        /// Initialize a new instance of <see cref="NavigatingToEventArgs"/>
        /// </summary>
        /// <param name="navigationEventArgs">Arguments of underlaying navigation technology</param>
        /// <param name="source">Source of the navigation</param>
        /// <param name="page">Destination of the navigation</param>
        public NavigatingToEventArgs(NavigatingCancelEventArgs navigationEventArgs, T source, T page)
            : this(navigationEventArgs.NavigationMode,
                   source,
                   page,
                   () => navigationEventArgs.Cancel,
                   value => navigationEventArgs.Cancel = value)
        { }

        /// <summary>
        /// Initialize a new instance of <see cref="NavigatingToEventArgs"/>
        /// </summary>
        /// <param name="mode">Navigation mode</param>
        /// <param name="source">PageUri representation of the navigation source</param>
        /// <param name="page">PageUri representation of the navigation destination</param>
        public NavigatingToEventArgs(NavigationMode mode, T source, T page, Func<bool> getIsCancel = null, Action<bool> setIsCancel = null)
        {
            // Passing only one delegate would allow reading without writing or the reverse, so
            // exactly zero or two are accepted.
            if ((getIsCancel == null && setIsCancel != null) || (getIsCancel != null && setIsCancel == null))
            {
                throw new ArgumentNullException("You cannot provide getIsCancel OR setIsCancel, you must set NONE or BOTH getIsCancel AND setIsCancel.");
            }

            // Without delegates the event reports the navigation but cannot stop it.
            _isCancelable = (setIsCancel != null);

            _getIsCancel = getIsCancel;
            _setIsCancel = setIsCancel;

            NavigationMode = mode;
            Page = page;
            Source = source;
        }

        /// <summary>
        /// Get or set if the navigation is canceled
        /// </summary>
        public bool IsCanceled
        {
            // Always false when not cancelable, so reading is allowed even when writing would
            // throw.
            get { return _getIsCancel != null && _getIsCancel(); }
            set
            {
                // Callers should check IsCancelable before setting, since setting without
                // delegates throws.
                if (!_isCancelable)
                {
                    throw new InvalidOperationException("Navigation is not cancelable. Check IsCancelable before set IsCanceled");
                }
                _setIsCancel(value);
            }
        }

        /// <summary>
        /// Get if the naviagtion can be canceled or not
        /// </summary>
        public bool IsCancelable
        {
            get { return _isCancelable; }
        }

        /// <summary>
        /// Get the destination of the navigation
        /// </summary>
        public T Page { get; private set; }

        /// <summary>
        /// Get the source of the navigation
        /// </summary>
        public T Source { get; private set; }

        /// <summary>
        /// Get the navigation mode
        /// </summary>
        public NavigationMode NavigationMode { get; private set; }
    }
}
