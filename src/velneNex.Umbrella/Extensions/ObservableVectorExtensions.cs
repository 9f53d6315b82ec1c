using System;
using System.Collections.Specialized;
using System.Reactive.Linq;
using velneNex.Umbrella.Views;
using Windows.Foundation.Collections;

namespace velneNex.Umbrella.Extensions
{
	/// <summary>
	/// Observes the changes of a collection used as an items source.
	/// </summary>
	public static class ObservableVectorExtensions
	{
		/// <summary>
		/// The changes of the collection: the VectorChanged events of an observable vector, the
		/// CollectionChanged events of other observable collections (told as vector changes), and
		/// nothing for a collection that never changes.
		/// </summary>
		public static IObservable<IVectorChangedEventArgs> ObserveVectorChanged(this object source)
		{
			if (source is IObservableVector<object> vector)
			{
				return Observable.FromEvent<VectorChangedEventHandler<object>, IVectorChangedEventArgs>(
					onNext => (sender, args) => onNext(args),
					h => vector.VectorChanged += h,
					h => vector.VectorChanged -= h);
			}

			if (source is INotifyCollectionChanged collection)
			{
				return Observable
					.FromEventPattern<NotifyCollectionChangedEventHandler, NotifyCollectionChangedEventArgs>(
						h => collection.CollectionChanged += h,
						h => collection.CollectionChanged -= h)
					.SelectMany(args => ToVectorChanges(args.EventArgs));
			}

			return Observable.Never<IVectorChangedEventArgs>();
		}

		private static IVectorChangedEventArgs[] ToVectorChanges(NotifyCollectionChangedEventArgs args)
		{
			switch (args.Action)
			{
				case NotifyCollectionChangedAction.Add when args.NewItems?.Count == 1:
					return new IVectorChangedEventArgs[] { new VectorChangedEventArgs(CollectionChange.ItemInserted, (uint)args.NewStartingIndex) };
				case NotifyCollectionChangedAction.Remove when args.OldItems?.Count == 1:
					return new IVectorChangedEventArgs[] { new VectorChangedEventArgs(CollectionChange.ItemRemoved, (uint)args.OldStartingIndex) };
				case NotifyCollectionChangedAction.Replace when args.NewItems?.Count == 1:
					return new IVectorChangedEventArgs[] { new VectorChangedEventArgs(CollectionChange.ItemChanged, (uint)args.NewStartingIndex) };
				default:
					// Moves and changes of several items are told as a reset, as a vector cannot tell them.
					return new IVectorChangedEventArgs[] { new VectorChangedEventArgs(CollectionChange.Reset, 0) };
			}
		}
	}
}
