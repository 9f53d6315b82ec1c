using System;
using System.Collections.Generic;

namespace velneNex.Umbrella.Extensions
{
	public static class LinkedListExtensions
	{
		/// <summary>
		/// Removes every item that matches the predicate.
		/// </summary>
		public static void Remove<T>(this LinkedList<T> list, Func<T, bool> predicate)
		{
			var node = list.First;
			while (node != null)
			{
				var next = node.Next;
				if (predicate(node.Value))
				{
					list.Remove(node);
				}
				node = next;
			}
		}
	}
}
