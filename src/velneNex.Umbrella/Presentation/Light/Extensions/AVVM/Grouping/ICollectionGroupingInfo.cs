using System.Collections.Generic;

namespace velneNex.Umbrella.Presentation.Light.Extensions.AVVM.Grouping
{
	/// <summary>
	/// Contains information describing a collection grouping.
	/// </summary>
	public interface ICollectionGroupingInfo<TGroup, TKey, TItem>
	{
		/// <summary>
		/// A comparer of group key
		/// </summary>
		IEqualityComparer<TKey> KeyComparer { get; }

		/// <summary>
		///  Describes the path to the property containing items of each group
		/// </summary>
		string ItemsPath { get; }

		/// <summary>
		/// Gives the grouping key of an item.
		/// </summary>
		TKey GetKey(TItem item);

		/// <summary>
		/// Gives the group key identifying a group.
		/// </summary>
		TKey GetKey(TGroup group);

		/// <summary>
		/// Creates a group from a group key.
		/// </summary>
		TGroup CreateGroup(TKey key);

		/// <summary>
		/// Determines the underlying <see cref="IList{TItem}"/> of a group
		/// </summary>
		IList<TItem> GetItems(TGroup group);
	}
}
