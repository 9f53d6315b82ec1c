/*
 * Pairs a fixed sort category with a mutable IsSelected flag kept in the base class's value store.
 * Equality and hashing use only SortCategory, so changing the selection never changes an item's
 * identity.
 */
using System;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using Solridex.Business.Entities;

namespace Solridex.Presentation.Content.Library
{
	public class SortLibraryItemViewModel : ViewModelBase
	{
		public SortLibraryItemViewModel(SortCategory sortCategory)
		{
			SortCategory = sortCategory;

			this.Build(b => b);
		}

		/// <summary>
		/// The getter and setter use the same "IsSelected" key, so the two always refer to one
		/// stored value.
		/// </summary>
		public bool IsSelected
		{
			get => this.GetValue<bool>("IsSelected");
			set => this.SetValue<bool>("IsSelected", value);
		}

		public SortCategory SortCategory { get; }

		private static readonly Func<SortLibraryItemViewModel, object[]> Fields = obj => new object[] { obj.SortCategory };
		public override int GetHashCode() => SortCategory.GetHashCode();
		public override bool Equals(object obj) => this.Equality().Equal(obj, Fields);
	}
}
