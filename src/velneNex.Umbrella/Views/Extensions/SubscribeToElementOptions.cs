using System;
using Windows.UI.Xaml;

namespace velneNex.Umbrella.Views.Extensions
{
    /// <summary>
    /// Bit flags, so options combine; Default already holds StartLoaded and
    /// ResubscribeOnLoadEvenIfCompleted, and DetectIsLoaded must be added to it when needed.
    /// </summary>
    [Flags]
    public enum SubscribeToElementOptions : byte
    {
        /// <summary>
        /// Don't set a flag.
        /// </summary>
        None = 0,

        /// <summary>
        /// Whether or not to start checking if the element is loaded when calling SubscribeToElement or StartLoaded.
        /// </summary>
        StartLoaded = 1 << 0,

        /// <summary>
        /// Whether or not to continue receiving Loaded events after detecting the element has been loaded.
        /// </summary>
        ResubscribeOnLoadEvenIfCompleted = 1 << 1,

        /// <summary>
        /// If the element is loaded after calling SubscribeToElement, detect it as if the event occured.
        /// </summary>
        DetectIsLoaded = 1 << 2,

        /// <summary>
        /// The default option of StartLoaded | ResubscribeOnLoadEvenIfCompleted.
        /// </summary>
        Default = StartLoaded | ResubscribeOnLoadEvenIfCompleted,
        /// <summary>
        /// Runs the handlers on the dispatcher of the element.
        /// </summary>
        ScheduleOnDispatcher = 1 << 3,
        /// <summary>
        /// If the element is already loaded, handles it at once, on the subscribing thread.
        /// </summary>
        WhenLoadedSync = 1 << 4,
        /// <summary>
        /// The default options, with the handlers run on the dispatcher of the element.
        /// </summary>
        Dispatcher = Default | ScheduleOnDispatcher,
        /// <summary>
        /// All the options.
        /// </summary>
        All = StartLoaded | ResubscribeOnLoadEvenIfCompleted | DetectIsLoaded | ScheduleOnDispatcher | WhenLoadedSync
    }
}
