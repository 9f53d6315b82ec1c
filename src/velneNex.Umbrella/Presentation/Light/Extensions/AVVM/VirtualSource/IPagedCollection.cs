using System;
using System.Collections;
using System.Collections.Specialized;
using SysReactiveSubjects = System.Reactive.Subjects;
using SysReactiveLinq = System.Reactive.Linq;

namespace velneNex.Umbrella.Presentation.Light.Extensions.AVVM.VirtualSource.
	LinearPaging
{
	/// <summary>
	/// Hook to check whether fetching is occurring in a <see cref="IPagedCollection{T}"/>.
	/// </summary>
	public interface IPagedCollection
		: IList, INotifyCollectionChanged
	{
		/// <summary>
		/// When sets to <see langword="true"/>, the collection
		/// will automatically fetch as soon as the collection is being
		/// read beyond the pre fetching limit.
		/// </summary>
		bool IsAutoFetchingOnIndexReadOverLimit { get; set; }

		/// <summary>
		/// Factory for new observable sequences containing
		/// <see langword="true"/> when the collection is fetching and
		/// <see langword="false"/> otherwise.
		/// </summary>
		IObservable<bool> ObserveFetching();

		/// <summary>
		/// Fetch the next page (without using any virtualization)
		/// </summary>
		void FetchNewPage();
	}

	/// <summary>
	/// A specialized collection implementing several SL/WPF interfaces, to be
	/// registered into a <see cref="AsyncValueViewModelBuilder{TSource,TResult}" />
	/// </summary>
	public interface IPagedCollection<T> : IPagedCollection
	{
		/// <summary>
		/// Adds an item
		/// </summary>
		void Add(T item);

		/// <summary>
		/// Inserts an item at the specified index
		/// </summary>
		void Insert(int index, T item);

		/// <summary>
		/// Removes an item
		/// </summary>
		bool Remove(T item);

		/// <summary>
		/// Removes the item at the specified index
		/// </summary>
		new void RemoveAt(int index);

		/// <summary>
		/// Removes all the items matching the predicate
		/// </summary>
		int RemoveAll(Predicate<T> match);

		/// <summary>
		/// Gives the index of an item
		/// </summary>
		int IndexOf(T item);

		/// <summary>
		/// Gives the index of the first item matching the predicate
		/// </summary>
		int FindIndex(Predicate<T> match);
	}
}
