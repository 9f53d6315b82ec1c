using System;
using System.Collections.Generic;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;

namespace ApplicationFramework.Presentation
{
	/// <summary>
	/// A sample selectable item ViewModel.
	/// </summary>
	#region Samples Documentation
	/// <sample>
	/// <para>
	/// This sample shows you how to create a Selectable item.
	/// </para>
	/// </sample>
	#endregion
	public class SelectableItemViewModel<T> : ViewModelBase
	{
		public SelectableItemViewModel(T item)
		{
			SelectableItem = item;
		}

		/// <summary>
		/// Has a public setter, but it feeds the hash code, so changing it while the instance sits
		/// in a hash set or dictionary key breaks lookups.
		/// </summary>
		public T SelectableItem { get; set; }

		public bool IsSelected
		{
			get { return GetValue<bool>(nameof(IsSelected)); }
			// Stored through the view model's value store rather than a field, which lets
			// ObserveProperty("IsSelected") see changes.
			set { SetValue(nameof(IsSelected), value); }
		}

		/// <summary>
		/// Equality and hash use SelectableItem only, so IsSelected does not affect set or
		/// dictionary placement.
		/// </summary>
		public override int GetHashCode() => SelectableItem?.GetHashCode() ?? 0;

		public override bool Equals(object obj) => this.Equality().Equal(obj, Fields);

		private static readonly Func<SelectableItemViewModel<T>, IEnumerable<object>> Fields = obj => new object[] { obj.SelectableItem };
	}
}
