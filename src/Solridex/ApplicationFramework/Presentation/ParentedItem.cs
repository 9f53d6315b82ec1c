/*
 * Pairs an item with its parent, with equality and hashing based on the item alone, so two pairs
 * with equal items are equal even when their parents differ.
 */
using System;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;

namespace ApplicationFramework.Presentation
{
	public class ParentedItem<TItem, TParent>
	{
		public ParentedItem(TItem item, TParent parent)
		{
            this.Item = item;
            this.Parent = parent;
		}

        public TItem Item { get; private set; }

        public TParent Parent { get; private set; }

        /// <summary>
        /// Only Item is listed, so Equal never compares Parent, which keeps it consistent with
        /// GetHashCode.
        /// </summary>
        private static readonly Func<ParentedItem<TItem, TParent>, object[]> Fields = 
			obj => new object[]
		{
			obj.Item,
		};

		public override int GetHashCode()
		{
			return this.Item.SelectOrDefault(t => t.GetHashCode());
		}

		public override bool Equals(object obj)
		{
			return this.Equality()
				.Equal(obj, Fields);
		}
	}
}
