/*
 * Tells callers whether the current thread owns a XAML window and whether the app is running
 * inside a design tool. The dispatcher-access answer is worked out once per thread and cached in a
 * thread-static field. The design-mode check is only consulted on such a thread.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Windows.ApplicationModel;
using Windows.UI.Xaml;

namespace velneNex.Umbrella.Presentation.Light
{
    public static class DesignTimeHelper
    {
        public static Func<bool> HasDispatcherAccessGetter { get; set; }
        /// <summary>
        /// Returns false on any thread without a window before reading DesignMode.
        /// </summary>
        public static bool IsInDesignTool
        {
            get
            {
                if (!HasDispatcherAccess) return false;

                return DesignMode.DesignModeEnabled;
            }
        }
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields", Justification="Multitargetting artifact")]
        [ThreadStatic]
        private static bool? _forcedHasDispatcherAccess;

        [ThreadStatic]
        private static bool? _hasAccess;
        /// <summary>
        /// Lazily computed on first read for each thread because the field is ThreadStatic. Later
        /// reads on that thread reuse the cached answer.
        /// </summary>
        public static bool HasDispatcherAccess
        {
            get 
            {
                if (_hasAccess == null)
                {
                    _hasAccess = GetHasDispatcherAccess();
                }

                return _hasAccess.Value;
            }
            set
            {
                _forcedHasDispatcherAccess = value;
            }
        }

        private static bool GetHasDispatcherAccess()
        {
            // Window.Current is null on threads that have no XAML window, so only UI threads
            // report true.
            return Window.Current != null;
        }
    }
}
