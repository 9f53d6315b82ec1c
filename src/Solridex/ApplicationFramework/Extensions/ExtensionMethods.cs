using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using ApplicationFramework.Presentation;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Equality;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Services.Messaging;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella;
using velneNex.Umbrella.Presentation.Light.Extensions;
using velneNex.Umbrella.Presentation.Light.Extensions.AVVM.VirtualSource.LinearPaging;
using velneNex.Umbrella.Services.Contract.BackgroundTransfer;
using Windows.Storage;
using CompositeDisposable = System.Reactive.Disposables.CompositeDisposable;

namespace ApplicationFramework.Extensions
{
	public static class AsyncMessagingServiceExtensions
	{
		/// <summary>
		/// Observes when the messaging service is shown and closed.
		/// </summary>
		/// <param name="asyncMessaging">The async messaging service.</param>
		/// <returns>True if it is shown, false if it is closed.</returns>
		public static IObservable<bool> GetAndObserveShown(this IAsyncMessagingService asyncMessaging)
		{
			// StartWith(false) gives subscribers an immediate value, assuming nothing is shown
			// until a shown notification arrives.
			return Observable.Merge(
				asyncMessaging.ObserveClosed().Select(unit => false),
				asyncMessaging.ObserveShown().Select(unit => true)
			).StartWith(false);
		}
	}

	/// <summary>
	/// Extension methods for DynamicProperty AVVMs.
	/// </summary>
	public static class DynamicPropertyExtensions
	{
		/// <summary>
		/// Gets and observes the value, returning an observable.
		/// </summary>
		/// <typeparam name="T">The type of the value.</typeparam>
		/// <param name="property">The property.</param>
		/// <returns>A property that can be observed.</returns>
		public static IObservable<T> GetAndObserveAvvmValue<T>(this IDynamicProperty<IAsyncValueViewModel<T>> property)
		{
			// Awaits the dynamic property once, then follows every value of that AVVM; later AVVMs
			// on the property are not observed.
			return Observable
				.FromAsync(async ct => await property)
				.SelectMany(avvm => avvm.Value.Select(c => (T)c.Value));
		}

		/// <summary>
		/// Gets the avvm's value.
		/// </summary>
		/// <typeparam name="T">The type of the value.</typeparam>
		/// <param name="property">The property.</param>
		/// <param name="ct">The cancellation token.</param>
		public static async Task<T> GetAvvmValue<T>(this IDynamicProperty<IAsyncValueViewModel<T>> property, CancellationToken ct)
		{
			// Completes with the first value the AVVM emits; cancelling ct cancels the wait.
			return await property.GetAndObserveAvvmValue().FirstAsync().ToTask(ct);
		}
	}

	public static class BackgroundTransferItemExtensions
	{
		/// <summary>
		/// Cancels a background transfer item, and then if possible deletes the data it downloaded.
		/// </summary>
		/// <param name="transfer">The active background transfer.</param>
		/// <returns>A task.</returns>
		public static async Task CancelAndCleanUp(this IBackgroundTransferItem transfer, CancellationToken ct)
		{
			// Every failure, including cancellation through ct or a missing destination file, is
			// logged and swallowed, so callers never see an exception.
			try
			{
				await transfer.Cancel(ct);

				transfer.Log().DebugIfEnabled(() => "Cleaning up {0}".InvariantCultureFormat(transfer.DestinationUri));

				// The file is looked up only after the cancel completes, so deletion follows the
				// transfer stopping.
				var file = await StorageFile.GetFileFromPathAsync(transfer.DestinationUri).AsTask(ct);

				await file.DeleteAsync().AsTask(ct);
			}
			catch (Exception ex)
			{
				transfer.Log().ErrorIfEnabled(() => "Cleaning up background transfer item.", ex);
			}
		}
	}


	/// <summary>
	/// Extensions methods for IEnumerable
	/// </summary>
	public static class EnumerableExtensions
	{
		/// <summary>
		/// FirstWithOrDefault. Find the first item that matches the predicate passed. If no item is found, return the first non null object.
		/// </summary>
		public static T FirstMatchOrFirstOrDefault<T>(this IEnumerable<T> source, Func<T, bool> predicate) where T : class
		{
			// first keeps the first element seen before the match; when source is empty or nothing
			// matches, the result is that first element, or null if source is empty.
			var first = default(T);
			var match = source
				.Do(item =>
				{
					// Only replaced while still null, so a leading null element lets the next
					// non-null element become first.
					if (first.SafeEquals(default(T)))
					{
						first = item;
					}
				})
				.FirstOrDefault(predicate);
			// Predicate failed for every item, so Do has walked the whole source and first holds
			// its first non-null item.
			return match ?? first;
		}

		public static IEnumerable<TResult> SelectWithPrevious<TSource, TResult>(this IEnumerable<TSource> source, Func<TSource, TSource, TResult> selector)
		{
			return source.SelectWithPrevious((prev, current, index) => selector(prev, current));
		}

		/// <summary>
		/// Projects the values based on a selector which contains previous and current item.
		/// </summary>
		/// <typeparam name="TSource">The type of the source.</typeparam>
		/// <typeparam name="TResult">The type of the result.</typeparam>
		/// <param name="source">The source.</param>
		/// <param name="selector">The selector.</param>
		public static IEnumerable<TResult> SelectWithPrevious<TSource, TResult>(this IEnumerable<TSource> source, Func<TSource, TSource, int, TResult> selector)
		{
			// The selector receives default(TSource) as previous for the first element, e.g.
			// source 1,2,3 gives (0,1,0), (1,2,1), (2,3,2).
			var previous = default(TSource);
			var index = 0;
			foreach (var current in source)
			{
				// Lazily evaluated; the selector runs only as the result is enumerated, and again
				// on each new enumeration.
				yield return selector(previous, current, index++);
				previous = current;
			}
		}
	}

	public static class GenericTypeExtensions
	{
		/// <summary>
		/// Invoke the action or returns the previous value
		/// </summary>
		/// <typeparam name="TInstance">The Instance type to act upon.</typeparam>
		/// <typeparam name="TModifier">The return value type</typeparam>
		/// <param name="current">The instance on which to call the action</param>
		/// <param name="toExecute">The action</param>
		/// <param name="returnValue">The possibly null previous value (default is default(TModifier)</param>
		/// <returns>The execution content or the default value.</returns>
		public static TModifier InvokeOrReturn<TInstance, TModifier>(this TInstance current, Modifier<TModifier> toExecute, TModifier returnValue = default(TModifier))
		{
			// current is not used; only toExecute decides the result.
			if (toExecute == null)
				return returnValue;

			return toExecute.Invoke();
		}
	}

	public static class PagedCollectionExtensions
	{
		/// <summary>
		/// Replaces the existing item in the paged collection matching the updated item.
		/// </summary>
		/// <typeparam name="TItem">The type of the item.</typeparam>
		/// <param name="pagedCollection">The paged collection.</param>
		/// <param name="updatedItem">The article containing the changes to be saved.</param>
		/// <param name="comparer">The comparer that should be used to compare the values of</param>
		public static void ReplaceMatchingItem<TItem>(this IPagedCollection<TItem> pagedCollection, TItem updatedItem, IEqualityComparer<TItem> comparer)
		{
			pagedCollection.ReplaceMatchingItem(updatedItem, comparer.Equals);
		}

		/// <summary>
		/// Replaces the item in the paged collection matching the updated item.
		/// </summary>
		/// <typeparam name="TItem">The type of the item.</typeparam>
		/// <param name="pagedCollection">The paged collection.</param>
		/// <param name="updatedItem">The updated item.</param>
		/// <param name="matchPredicate">The predicate by which the updated item should be matched.</param>
		public static void ReplaceMatchingItem<TItem>(this IPagedCollection<TItem> pagedCollection, TItem updatedItem, Func<TItem, TItem, bool> matchPredicate)
		{
			// Only the first matching item is replaced; later matches stay.
			var indexOfExistingArticle = pagedCollection.FindIndex(existingItem => matchPredicate(existingItem, updatedItem));
			if (indexOfExistingArticle != -1)
			{
				// Remove then insert at the same index keeps the item's position; nothing happens
				// when no match is found.
				pagedCollection.RemoveAt(indexOfExistingArticle);
				pagedCollection.Insert(indexOfExistingArticle, updatedItem);
			}
		}

		/// <summary>
		/// Inserts the item in the paged collection if it is not already present.
		/// </summary>
		/// <typeparam name="TItem">The type of the item.</typeparam>
		/// <param name="pagedCollection">The paged collection.</param>
		/// <param name="itemToInsert">The item to insert.</param>
		public static void InsertIfNotAlreadyPresent<TItem>(this IPagedCollection<TItem> pagedCollection, TItem itemToInsert, IEqualityComparer<TItem> comparer = null)
		{
			// Without a comparer, items are compared by themselves, i.e. by their own equality.
			comparer = comparer ?? FuncEqualityComparer<TItem>.Create(item => item);
			pagedCollection.InsertIfNotAlreadyPresent(itemToInsert, comparer.Equals);
		}

		/// <summary>
		/// Inserts the item in the paged collection if it is not already present.
		/// </summary>
		/// <typeparam name="TItem">The type of the item.</typeparam>
		/// <param name="pagedCollection">The paged collection.</param>
		/// <param name="itemToInsert">The item to insert.</param>
		/// <param name="matchPredicate">The predicate used for matching.</param>
		public static void InsertIfNotAlreadyPresent<TItem>(this IPagedCollection<TItem> pagedCollection, TItem itemToInsert, Func<TItem, TItem, bool> matchPredicate)
		{
			var isAlreadyInserted = pagedCollection.FindIndex(existingItem => matchPredicate(existingItem, itemToInsert));
			if (isAlreadyInserted == -1)
			{
				// New items go to the top of the collection, at index 0.
				pagedCollection.Insert(0, itemToInsert);
			}
		}
	}

	public static class SelectableItemViewModelExtensions
	{
		public static IObservable<Unit> ObserveSelectionChanged<T>(this IEnumerable<SelectableItemViewModel<T>> list)
		{
			// Emits once per IsSelected change of any item in the list as it is at subscription;
			// items added later are not watched.
			return list
				.Select(selectableItem => selectableItem.ObserveProperty("IsSelected").SelectUnit())
				.Merge(Schedulers.Default);
		}
	}
}
