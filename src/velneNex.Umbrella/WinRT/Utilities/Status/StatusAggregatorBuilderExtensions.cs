using System;

namespace velneNex.Umbrella.WinRT.Utilities.Status
{
    /// <summary>
    /// Each method mutates the builder it is given and returns that same instance, so calls can be
    /// chained in any order.
    /// </summary>
    public static class StatusAggregatorBuilderExtensions
    {
        /// <summary>
        /// Allows customization of the message box given as a result of the given exception in the system.
        /// </summary>
        /// <typeparam name="T">Message-box triggering exception type.</typeparam>
        /// <param name="builder">This instance.</param>
        /// <param name="selector">Instance selector from <see cref="Exception"/> instances.</param>
        /// <param name="title">Message-box title.</param>
        /// <param name="message">Message-box message.</param>
        /// <returns>This instance.</returns>
        public static IStatusAggregatorBuilder MessageBoxOnError<T> (this IStatusAggregatorBuilder builder, Func<T, bool> selector, string title, string message)
            where T : Exception
        {
            // The action yields null when the exception is not a T or the selector rejects it; the
            // type test runs first, so the cast and selector only ever see a T. Actions are
            // appended, so registering the same type twice adds a second action rather than
            // replacing the first.
            builder.ErrorActions.Add (e => e is T && selector ((T) e) ? new ErrorMessageText { Title = title, Message = message } : null);
            return builder;
        }

        /// <summary>
        /// Allows customization of the generic message box given all message-box triggering exceptions not picked up by another error action in the system.
        /// </summary>
        /// <remarks>
        /// You might need to use explicit errors (those not sharing a generic type) to avoid infinite resolution loops.
        /// </remarks>
        /// <param name="builder">This instance.</param>
        /// <param name="title">Message-box title.</param>
        /// <param name="message">Message-box message.</param>
        /// <returns>This instance.</returns>
        public static IStatusAggregatorBuilder GenericMessageBoxOnError(this IStatusAggregatorBuilder builder, string title, string message)
        {
            // A single fallback: calling this again overwrites the previous title and message.
            builder.GenericMessage = new ErrorMessageText { Title = title, Message = message };
            return builder;
        }

        /// <summary>
        /// Prevents triggering of message boxes in the status aggregator when an instance of the selected type is found in the instance chain.
        /// </summary>
        /// <typeparam name="T">Message-box ignored exception type.</typeparam>
        /// <param name="builder">This instance.</param>
        /// <returns>This instance.</returns>
        public static IStatusAggregatorBuilder IgnoreException<T>(this IStatusAggregatorBuilder builder) where T: Exception
        {
            // Only the type is recorded; no dedup happens here, so ignoring the same type twice
            // adds it twice.
            builder.NoMessageBoxExceptions.Add (typeof (T));
            return builder;
        }

        /// <summary>
        /// Sets the amount of time used to determine whether an error was handled.
        /// </summary>
        /// <param name="builder">This instance.</param>
        /// <param name="window">Window between error detection and determination of it being handled.</param>
        /// <returns>This instance.</returns>
        public static IStatusAggregatorBuilder DefaultErrorDisplayWindow(this IStatusAggregatorBuilder builder, TimeSpan window)
        {
            // The window is stored as given, with no check for zero or negative values; later
            // calls replace earlier ones.
            builder.DefaultErrorDisplayWindow = window;
            return builder;
        }
    }
}
