using System;
using System.Collections.Generic;

namespace velneNex.Umbrella.Presentation.Light.Extensions.AVVM.Grouping
{
	/// <summary>
	/// A builder for collection grouping infos
	/// </summary>
	public interface ICollectionGroupingBuilder<TGroup, TKey, TItem>
	{
		/// <summary>
		/// Selector for group's key
		/// </summary>
		Func<TGroup, TKey> GroupKeySelector { get; set; }

		/// <summary>
		/// Selector for underlying group collection
		/// </summary>
		Func<TGroup, IList<TItem>> GroupItemsSelector { get; set; }

		/// <summary>
		/// Factory of new group instances
		/// </summary>
		Func<TKey, TGroup> GroupFactory { get; set; }

		/// <summary>
		/// Selector of a group from an item
		/// </summary>
		Func<TItem, TKey> ItemKeySelector { get; set; }

		/// <summary>
		/// Builds the collection of <see cref="ICollectionGroupingInfo{TGroup,TKey,TItem}" />
		/// from the the information provided on the builder.
		/// </summary>
		ICollectionGroupingInfo<TGroup, TKey, TItem> Build();

		/// <summary>
		/// Describes the path to the property containing items of each group
		/// </summary>
		string ItemsPath { get; set; }
	}
}
