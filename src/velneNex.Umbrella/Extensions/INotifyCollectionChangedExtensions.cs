using System;
using System.Collections.Specialized;
using System.Reactive.Linq;

namespace velneNex.Umbrella.Extensions
{
	/// <summary>
	/// Observes the changes of an <see cref="INotifyCollectionChanged"/>.
	/// </summary>
	public static class INotifyCollectionChangedExtensions
	{
		/// <summary>
		/// The CollectionChanged events of the collection.
		/// </summary>
		public static IObservable<NotifyCollectionChangedEventArgs> ObserveCollection(this INotifyCollectionChanged collection)
		{
			if (collection == null)
			{
				throw new ArgumentNullException(nameof(collection));
			}

			return Observable
				.FromEventPattern<NotifyCollectionChangedEventHandler, NotifyCollectionChangedEventArgs>(
					h => collection.CollectionChanged += h,
					h => collection.CollectionChanged -= h)
				.Select(e => e.EventArgs);
		}
	}
}
