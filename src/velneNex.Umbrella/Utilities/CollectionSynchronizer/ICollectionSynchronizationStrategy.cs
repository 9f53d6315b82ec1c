using System.Collections.Generic;

namespace velneNex.Umbrella.Utilities.CollectionSynchronizer
{
	/// <summary>
	/// What a <see cref="CollectionSynchronizer{T}"/> does with each change of its source: the
	/// changes come with the values (items of type <typeparamref name="T"/>) and indexes of the
	/// source.
	/// </summary>
	public interface ICollectionSynchronizationStrategy<T>
	{
		/// <summary>
		/// The source changed as a whole: <paramref name="newValues"/> is all of it.
		/// </summary>
		void Reset(IList<object> newValues);

		void Add(IList<object> values, int startingIndex);

		void Remove(int startingIndex, int itemsCount);

		void Replace(IList<object> newValues, int startingIndex);

		void Move(IList<object> values, int oldStartingIndex, int newStartingIndex);
	}
}
