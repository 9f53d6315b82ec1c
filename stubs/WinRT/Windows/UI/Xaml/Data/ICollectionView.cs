// Part of the stand-in for the Windows Runtime.
using System;
using Windows.Foundation;
using Windows.Foundation.Collections;

namespace Windows.UI.Xaml.Data
{
	public interface ICollectionView : IObservableVector<object>
	{
		IObservableVector<object> CollectionGroups { get; }

		object CurrentItem { get; }

		int CurrentPosition { get; }

		bool HasMoreItems { get; }

		bool IsCurrentAfterLast { get; }

		bool IsCurrentBeforeFirst { get; }

		event EventHandler<object> CurrentChanged;

		event CurrentChangingEventHandler CurrentChanging;

		IAsyncOperation<LoadMoreItemsResult> LoadMoreItemsAsync(uint count);

		bool MoveCurrentTo(object item);

		bool MoveCurrentToPosition(int index);

		bool MoveCurrentToFirst();

		bool MoveCurrentToLast();

		bool MoveCurrentToNext();

		bool MoveCurrentToPrevious();
	}
}
