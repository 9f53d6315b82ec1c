using System;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using System.Reactive.Linq;

namespace ApplicationFramework.Presentation
{
	#region Samples Documentation
	/// <sample>
	/// This sample shows how to create a item that is selectable. This is a core concept in many situations. 
	/// </sample>
	#endregion
	public class SelectableItem<TItem>
	{
		public SelectableItem(TItem item)
		{
			Item = item;
		}

		public SelectableItem(TItem item, bool isSelected)
		{
			Item = item;
			IsSelected = isSelected;
		}

		public TItem Item { get; }

		public bool IsSelected { get; set; }

		/// <summary>
		/// Equality and hashing use Item only, so two instances differing just in IsSelected are
		/// equal; IsSelected can change without moving an item in a hash set.
		/// </summary>
		public override int GetHashCode() => Item?.GetHashCode() ?? 0;

		public override bool Equals(object obj) => this.Equality().Equal(obj, Fields);

		private static readonly Func<SelectableItem<TItem>, object[]> Fields = obj => new object[] { obj.Item };
	}
}
