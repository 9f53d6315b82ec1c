/*
 * Every member is virtual and forwards straight to Target. A subclass that overrides one member,
 * such as Add, leaves the others, including Insert and the indexer setter, still writing to the
 * inner list.
 */
using System.Collections;
using System.Collections.Generic;

namespace velneNex.Umbrella.Collections
{
	/// <summary>
	/// A list that hands every operation on to an inner list; derived classes override the
	/// operations they change.
	/// </summary>
	public class ListDecorator<T> : IList<T>
	{
		public ListDecorator(IList<T> target)
		{
			Target = target;
		}

		/// <summary>
		/// The inner list.
		/// </summary>
		public IList<T> Target { get; private set; }

		/// <summary>
		/// Both accessors forward to Target, so range checks and the exception for a bad index come
		/// from the inner list.
		/// </summary>
		public virtual T this[int index]
		{
			get { return Target[index]; }
			set { Target[index] = value; }
		}

		public virtual int Count => Target.Count;

		public virtual bool IsReadOnly => Target.IsReadOnly;

		public virtual void Add(T item)
		{
			Target.Add(item);
		}

		public virtual void Clear()
		{
			Target.Clear();
		}

		public virtual bool Contains(T item)
		{
			return Target.Contains(item);
		}

		public virtual void CopyTo(T[] array, int arrayIndex)
		{
			Target.CopyTo(array, arrayIndex);
		}

		public virtual IEnumerator<T> GetEnumerator()
		{
			return Target.GetEnumerator();
		}

		public virtual int IndexOf(T item)
		{
			return Target.IndexOf(item);
		}

		public virtual void Insert(int index, T item)
		{
			Target.Insert(index, item);
		}

		public virtual bool Remove(T item)
		{
			return Target.Remove(item);
		}

		public virtual void RemoveAt(int index)
		{
			Target.RemoveAt(index);
		}

		/// <summary>
		/// The non-generic enumerator calls the virtual GetEnumerator, so an override of that
		/// method also changes non-generic enumeration.
		/// </summary>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
