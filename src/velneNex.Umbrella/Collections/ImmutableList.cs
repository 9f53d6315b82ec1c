using System;

namespace velneNex.Umbrella.Collections
{
	/// <summary>
	/// A list that never changes: Add and RemoveAt return a new list. The items are exposed as an
	/// array in <see cref="Data"/>, which must not be written to.
	/// </summary>
	public sealed class ImmutableList<T>
	{
		public static readonly ImmutableList<T> Empty = new ImmutableList<T>(new T[0]);

		private ImmutableList(T[] data)
		{
			Data = data;
		}

		/// <summary>
		/// The items, in order.
		/// </summary>
		public T[] Data { get; private set; }

		/// <summary>
		/// Returns a list with the item added at the end.
		/// </summary>
		public ImmutableList<T> Add(T item)
		{
			var data = new T[Data.Length + 1];
			Array.Copy(Data, data, Data.Length);
			data[Data.Length] = item;
			return new ImmutableList<T>(data);
		}

		/// <summary>
		/// Returns a list without the item at the index.
		/// </summary>
		public ImmutableList<T> RemoveAt(int index)
		{
			if (index < 0 || index >= Data.Length)
			{
				throw new InvalidOperationException("There is no item at index " + index + ".");
			}

			var data = new T[Data.Length - 1];
			Array.Copy(Data, 0, data, 0, index);
			Array.Copy(Data, index + 1, data, index, Data.Length - index - 1);
			return new ImmutableList<T>(data);
		}
	}
}
