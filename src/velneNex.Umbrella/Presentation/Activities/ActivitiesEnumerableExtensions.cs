using System;
using System.Collections.Generic;
using System.Linq;

namespace velneNex.Umbrella.Presentation.Activities
{
	/// <summary>
	/// Sequence helpers of the activities: the gates and conditions combine booleans, and the
	/// registry walks the dependencies of the activities.
	/// </summary>
	internal static class ActivitiesEnumerableExtensions
	{
		/// <summary>
		/// Whether every value is true; an empty sequence is all true.
		/// </summary>
		public static bool AllTrue(this IEnumerable<bool> values)
		{
			return values.All(value => value);
		}

		/// <summary>
		/// Whether any value is true, or the given default for an empty sequence.
		/// </summary>
		public static bool AnyTrueOrDefault(this IEnumerable<bool> values, bool defaultValue)
		{
			var hasAny = false;
			foreach (var value in values)
			{
				if (value)
				{
					return true;
				}
				hasAny = true;
			}

			return !hasAny && defaultValue;
		}

		/// <summary>
		/// The item followed by all the items reachable through the children selector, depth
		/// first, each once (a cycle is walked once).
		/// </summary>
		public static IEnumerable<T> Flatten<T>(this T root, Func<T, IEnumerable<T>> children)
		{
			var visited = new HashSet<T>();
			var pending = new Stack<T>();
			pending.Push(root);

			while (pending.Count > 0)
			{
				var item = pending.Pop();
				if (item == null || !visited.Add(item))
				{
					continue;
				}

				yield return item;

				foreach (var child in (children(item) ?? Enumerable.Empty<T>()).Reverse())
				{
					pending.Push(child);
				}
			}
		}
	}
}
