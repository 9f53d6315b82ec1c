namespace velneNex.Umbrella.Presentation.Light.Extensions
{
    /// <summary>
    /// Extension methods for <see cref="AsyncValueDataState"/>
    /// </summary>
    public static class AsyncValueDataStateExtensions
    {
        /// <summary>
        /// Determines if the operation associated with the data state is waiting.
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public static bool IsWaiting(this AsyncValueDataState state) 
        { 
            // Relies on the enum's declared order: the waiting states lie between
            // WaitingForRefreshAndRetrieveAndFetch inclusive and CancelledByNewOne exclusive.
            return state >= AsyncValueDataState.WaitingForRefreshAndRetrieveAndFetch
                && state < AsyncValueDataState.CancelledByNewOne; 
        }

        /// <summary>
        /// Determines if the operation associated with the data state is completed.
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public static bool IsCompleted(this AsyncValueDataState state) 
        { 
            // Every state from CancelledByNewOne onward counts as completed, so completed states
            // must be declared after it.
            return state >= AsyncValueDataState.CancelledByNewOne; 
        }

        /// <summary>
        /// Determines it the data state indicates the operation is new.
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public static bool IsNew(this AsyncValueDataState state) 
        { 
            // New and initialized are exact complements, split at
            // WaitingForRefreshAndRetrieveAndFetch.
            return state < AsyncValueDataState.WaitingForRefreshAndRetrieveAndFetch; 
        }

        /// <summary>
        /// Determines if the operation associated with the data state is initialized.
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public static bool IsInitialized(this AsyncValueDataState state) 
        { 
            return state >= AsyncValueDataState.WaitingForRefreshAndRetrieveAndFetch; 
        }
    }
}
