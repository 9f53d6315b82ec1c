using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using velneNex.Umbrella.Logging;

namespace velneNex.Umbrella.Extensions
{
	/// <summary>
	/// Extensions on sequences and lists.
	/// </summary>
	public static class EnumerableExtensions
	{
		/// <summary>
		/// Returns the sequence, or an empty one when it is null.
		/// </summary>
		public static IEnumerable<T> Safe<T>(this IEnumerable<T> source)
		{
			return source ?? Enumerable.Empty<T>();
		}

		/// <summary>
		/// Returns the sequence without its null items.
		/// </summary>
		public static IEnumerable<T> Trim<T>(this IEnumerable<T> source)
			where T : class
		{
			return source.Where(item => item != null);
		}

		/// <summary>
		/// Tells whether the sequence has no item.
		/// </summary>
		public static bool None<T>(this IEnumerable<T> source)
		{
			return !source.Any();
		}

		/// <summary>
		/// Tells whether no item of the sequence matches the predicate.
		/// </summary>
		public static bool None<T>(this IEnumerable<T> source, Func<T, bool> predicate)
		{
			return !source.Any(predicate);
		}

		/// <summary>
		/// Tells whether the sequence has no item.
		/// </summary>
		public static bool Empty<T>(this IEnumerable<T> source)
		{
			return !source.Any();
		}

		/// <summary>
		/// Tells whether at least one value is true.
		/// </summary>
		public static bool AnyTrue(this IEnumerable<bool> source)
		{
			return source.Any(value => value);
		}

		/// <summary>
		/// Runs the action on each item, at once.
		/// </summary>
		public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
		{
			foreach (var item in source)
			{
				action(item);
			}
		}

		/// <summary>
		/// Runs the action on each item, with its index first, at once.
		/// </summary>
		public static void ForEach<T>(this IEnumerable<T> source, Action<int, T> action)
		{
			var index = 0;
			foreach (var item in source)
			{
				action(index++, item);
			}
		}

		/// <summary>
		/// Enumerates the sequence to its end, for the side effects of its items.
		/// </summary>
		public static void ForEach<T>(this IEnumerable<T> source)
		{
			foreach (var item in source)
			{
			}
		}

		/// <summary>
		/// Yields the items of the sequence, running the action on each one as it goes by.
		/// </summary>
		public static IEnumerable<T> Do<T>(this IEnumerable<T> source, Action<T> action)
		{
			foreach (var item in source)
			{
				action(item);
				yield return item;
			}
		}

		/// <summary>
		/// Adds the items to the collection.
		/// </summary>
		public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
		{
			foreach (var item in items)
			{
				collection.Add(item);
			}
		}

		/// <summary>
		/// Adds the item unless the collection already holds an equal one.
		/// </summary>
		/// <returns>Whether the item was added.</returns>
		public static bool AddDistinct<T>(this ICollection<T> collection, T item, IEqualityComparer<T> comparer = null)
		{
			comparer = comparer ?? EqualityComparer<T>.Default;

			if (collection.Any(existing => comparer.Equals(existing, item)))
			{
				return false;
			}

			collection.Add(item);
			return true;
		}

		/// <summary>
		/// Returns the first item that matches the predicate; when there is none, creates one with
		/// the factory and adds it.
		/// </summary>
		public static T FindOrCreate<T>(this ICollection<T> collection, Func<T, bool> predicate, Func<T> factory)
		{
			foreach (var item in collection)
			{
				if (predicate(item))
				{
					return item;
				}
			}

			var created = factory();
			collection.Add(created);
			return created;
		}

		/// <summary>
		/// Joins the items with the separator.
		/// </summary>
		public static string JoinBy<T>(this IEnumerable<T> source, string separator)
		{
			return string.Join(separator, source);
		}

		/// <summary>
		/// Returns the largest item, or the default value of T when the sequence is empty.
		/// </summary>
		public static T MaxOrDefault<T>(this IEnumerable<T> source)
		{
			var comparer = Comparer<T>.Default;
			var hasValue = false;
			var max = default(T);

			foreach (var item in source)
			{
				if (!hasValue || comparer.Compare(item, max) > 0)
				{
					max = item;
					hasValue = true;
				}
			}

			return max;
		}

		/// <summary>
		/// Runs the i-th operation on the i-th item. Items past the last operation all get the last
		/// operation; operations past the last item are not run.
		/// </summary>
		public static void DistributeOperationsWithOverflow<T>(this IEnumerable<T> source, params Action<T>[] operations)
		{
			if (operations == null || operations.Length == 0)
			{
				return;
			}

			var index = 0;
			foreach (var item in source)
			{
				operations[Math.Min(index++, operations.Length - 1)](item);
			}
		}

		/// <summary>
		/// Returns the index of the first item equal to the given one, or -1.
		/// </summary>
		public static int IndexOf<T>(this IEnumerable<T> source, T value, IEqualityComparer<T> comparer = null)
		{
			comparer = comparer ?? EqualityComparer<T>.Default;

			var index = 0;
			foreach (var item in source)
			{
				if (comparer.Equals(item, value))
				{
					return index;
				}
				index++;
			}

			return -1;
		}

		/// <summary>
		/// Removes the items from the given index to the end of the list.
		/// </summary>
		public static void RemoveAllAt<T>(this List<T> list, int index)
		{
			if (index < list.Count)
			{
				list.RemoveRange(index, list.Count - index);
			}
		}

		/// <summary>
		/// Removes every item that matches the predicate.
		/// </summary>
		public static void Remove<T>(this IList<T> list, Func<T, bool> predicate)
		{
			for (var i = list.Count - 1; i >= 0; i--)
			{
				if (predicate(list[i]))
				{
					list.RemoveAt(i);
				}
			}
		}

		/// <summary>
		/// Returns the sequence followed by one more item.
		/// </summary>
		public static IEnumerable<T> Concat<T>(this IEnumerable<T> source, T item)
		{
			foreach (var existing in source)
			{
				yield return existing;
			}

			yield return item;
		}

		/// <summary>
		/// Returns the distinct items of the sequence other than the given ones, as
		/// <see cref="Enumerable.Except{TSource}(IEnumerable{TSource}, IEnumerable{TSource})"/> does.
		/// </summary>
		public static IEnumerable<T> Except<T>(this IEnumerable<T> source, params T[] items)
		{
			return Enumerable.Except(source, items);
		}

		/// <summary>
		/// Returns the distinct items of the sequence other than the given ones, compared with the
		/// comparer.
		/// </summary>
		public static IEnumerable<T> Except<T>(this IEnumerable<T> source, IEqualityComparer<T> comparer, params T[] items)
		{
			return Enumerable.Except(source, items, comparer);
		}

		/// <summary>
		/// Replaces every item that matches the predicate with the given one.
		/// </summary>
		public static void Replace<T>(this IList<T> list, Func<T, bool> predicate, T replacement)
		{
			for (var i = 0; i < list.Count; i++)
			{
				if (predicate(list[i]))
				{
					list[i] = replacement;
				}
			}
		}

		/// <summary>
		/// Copies a non-generic sequence into an array of objects.
		/// </summary>
		public static object[] ToObjectArray(this IEnumerable source)
		{
			return source == null ? new object[0] : source.Cast<object>().ToArray();
		}

		/// <summary>
		/// Disposes every item.
		/// </summary>
		public static void DisposeAll(this IEnumerable<IDisposable> source)
		{
			foreach (var item in source.ToArray())
			{
				item?.Dispose();
			}
		}

		/// <summary>
		/// Disposes every item; an item whose disposal throws is logged with the message and the
		/// others are still disposed.
		/// </summary>
		public static void DisposeAllOrLog<T>(this IEnumerable<T> source, string errorMessage)
			where T : IDisposable
		{
			foreach (var item in source.ToArray())
			{
				try
				{
					item?.Dispose();
				}
				catch (Exception e)
				{
					LogManager.GetLogger(typeof(EnumerableExtensions)).Error(errorMessage, e);
				}
			}
		}

		/// <summary>
		/// Makes the collection hold the given items, in order, changing only the positions that
		/// differ, so that bound views keep the items that stay.
		/// </summary>
		public static void Update<T>(this IList<T> collection, IEnumerable<T> items)
		{
			var comparer = EqualityComparer<T>.Default;
			var index = 0;

			foreach (var item in items)
			{
				if (index < collection.Count)
				{
					if (!comparer.Equals(collection[index], item))
					{
						collection[index] = item;
					}
				}
				else
				{
					collection.Add(item);
				}

				index++;
			}

			while (collection.Count > index)
			{
				collection.RemoveAt(collection.Count - 1);
			}
		}

		/// <summary>
		/// Replaces the whole content of the collection with the given items.
		/// </summary>
		public static void ReplaceWith<T>(this ICollection<T> collection, IEnumerable<T> items)
		{
			var newItems = items.ToArray();

			collection.Clear();
			foreach (var item in newItems)
			{
				collection.Add(item);
			}
		}

		/// <summary>
		/// Copies the sequence into a new observable collection.
		/// </summary>
		public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> source)
		{
			return new ObservableCollection<T>(source);
		}
	}
}
