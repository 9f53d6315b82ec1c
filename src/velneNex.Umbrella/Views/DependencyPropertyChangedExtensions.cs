using System;
using System.Reactive.Linq;

namespace velneNex.Umbrella.Views
{
	[Obsolete("Do not use DependencyPropertyObserver (performance issues related to the use of reflection, and memory leaks)")]
    public static class DependencyPropertyChangedExtensions
    {
        /// <summary>
        /// Obtain the NewValue.
        /// </summary>
        /// <typeparam name="T">Type of the changed property.</typeparam>
        /// <param name="source">Observable from which to obtain the new value.</param>
        /// <returns>Observable of the new values of the property.</returns>
        /// <remarks>
        /// This method is named new like this and not simply NewValue so the pattern
        /// observableSequence.NewValue doesn't show up a lot in the Intellisense.
        /// </remarks>
        public static IObservable<T> NewValues<T>(this IObservable<DependencyPropertyChanged<T>> source)
        {
            // The old value and the sender are dropped.
            return from x in source select x.NewValue;
        }

        /// <summary>
        /// Filters to one element first, then keeps only the new values.
        /// </summary>
        public static IObservable<T> NewValuesForObject<T>(this IObservable<DependencyPropertyChanged<T>> source, object forObject)
        {
            return ForObject(source, forObject).NewValues();
        }


        /// <summary>
        /// Keep only the notification for the element specified in parameter.
        /// </summary>
        /// <typeparam name="T">Type of the property which is being observed</typeparam>
        /// <param name="source">Observable from which to observe.</param>
        /// <param name="forObject">Element for which the notification are to be received.</param>
        /// <returns>Observable which only notify the element specified in the parameter.</returns>
        public static IObservable<DependencyPropertyChanged<T>> ForObject<T>(this IObservable<DependencyPropertyChanged<T>> source, object forObject)
        {
            // The element is held weakly, so the filtered stream does not keep it alive. After it
            // is collected, Target is null and Equals(null) lets nothing through.
            var weak = new WeakReference(forObject);

            // The comparison uses the sender's own Equals against the element as it is now.
            return from x in source where x.Sender.Equals(weak.Target) select x;
        }
    }
}
