using velneNex.Umbrella.Presentation.StructuredContent;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace velneNex.Umbrella.Presentation.Light.Extensions.AVVM.Paging
{
	/// <summary>
	/// A collection view model handling paging.
	/// </summary>
	public interface IAsyncPagingCollectionView : IServiceLocatorProvider
	{
		/// <summary>
		/// The real index of the item that is currently
		/// fetched.
		/// </summary>
		int FirstLoadedItemIndex { get; }

		/// <summary>
		/// Fetch the previous page
		/// </summary>
		void GetPreviousPage();

		/// <summary>
		/// Fetch the next page
		/// </summary>
		void GetNextPage();

		/// <summary>
		/// Returns true when any paging fetching is occuring.
		/// Typically used to display a spinner at the end of a list.
		/// </summary>
		IObservable<bool> Executing { get; }

		/// <summary>
		/// The original collection being decorated
		/// </summary>
		object OriginalCollection { get; }
	}

	/// <summary>
	/// A collection view model handling paging.
	/// </summary>
	public interface IAsyncPagingCollectionView<T>
		: IAsyncPagingCollectionView
	{
		/// <summary>
		/// <see cref="AsyncCollectionViewModel{T}.InitialAsyncValue"/>
		/// </summary>
		IAsyncValue<IEnumerable<T>> InitialAsyncValue { get; }
	}

	/// <summary>
	/// Interface used by push updaters
	/// </summary>
	public interface IPushCollectionUpdater
	{
		/// <summary>
		/// Registers the updater.
		/// </summary>
		/// <param name="innerCollection">The inner collection containing all the loaded items</param>
		/// <returns>A disposable object used to unregister the updater</returns>
		IDisposable Subscribe(
			IAsyncValue<ObservableCollection<Object>> innerCollection);
	}
}
