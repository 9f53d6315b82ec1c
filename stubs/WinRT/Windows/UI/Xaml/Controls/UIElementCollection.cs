// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Windows.UI.Xaml.Controls
{
	/// <summary>The children of a <see cref="Panel"/>: adding parents the element to the panel, removing unparents it.</summary>
	public sealed class UIElementCollection : IList<UIElement>
	{
		private readonly List<UIElement> _items = new List<UIElement>();
		private readonly Panel _owner;

		internal UIElementCollection(Panel owner)
		{
			_owner = owner;
		}

		public int Count => _items.Count;

		public bool IsReadOnly => false;

		public UIElement this[int index]
		{
			get => _items[index];
			set
			{
				var old = _items[index];
				if (old == value) return;
				_items[index] = value;
				_owner.DetachChild(old);
				_owner.AttachChild(value);
			}
		}

		public void Add(UIElement item)
		{
			if (item == null) throw new ArgumentNullException(nameof(item));
			_items.Add(item);
			_owner.AttachChild(item);
		}

		public void Insert(int index, UIElement item)
		{
			if (item == null) throw new ArgumentNullException(nameof(item));
			_items.Insert(index, item);
			_owner.AttachChild(item);
		}

		public bool Remove(UIElement item)
		{
			if (!_items.Remove(item)) return false;
			_owner.DetachChild(item);
			return true;
		}

		public void RemoveAt(int index)
		{
			var item = _items[index];
			_items.RemoveAt(index);
			_owner.DetachChild(item);
		}

		public void Clear()
		{
			var items = _items.ToArray();
			_items.Clear();
			foreach (var item in items) _owner.DetachChild(item);
		}

		/// <summary>Moves the child at <paramref name="oldIndex"/> to <paramref name="newIndex"/> without unparenting it.</summary>
		public void Move(uint oldIndex, uint newIndex)
		{
			var item = _items[(int)oldIndex];
			_items.RemoveAt((int)oldIndex);
			_items.Insert((int)newIndex, item);
			Window.ScheduleLayout(_owner);
		}

		public int IndexOf(UIElement item) => _items.IndexOf(item);

		public bool Contains(UIElement item) => _items.Contains(item);

		public void CopyTo(UIElement[] array, int arrayIndex) => _items.CopyTo(array, arrayIndex);

		public IEnumerator<UIElement> GetEnumerator() => _items.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}
