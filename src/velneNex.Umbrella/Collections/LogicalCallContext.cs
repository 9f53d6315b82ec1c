using System;
using System.Collections.Immutable;
using System.Threading;

namespace velneNex.Umbrella.Collections
{
	/// <summary>
	/// Named values that flow with the logical call (across awaits and into started tasks), as
	/// <see cref="AsyncLocal{T}"/> does. A change made in a flow is seen by that flow and by the
	/// flows it starts afterwards, not by its caller.
	/// </summary>
	public static class LogicalCallContext
	{
		private static readonly AsyncLocal<ImmutableDictionary<string, ICallContextData>> _slots = new AsyncLocal<ImmutableDictionary<string, ICallContextData>>();

		/// <summary>
		/// Returns the value stored under the name, or null when there is none or it is not a T.
		/// </summary>
		public static T FindData<T>(string name)
			where T : class, ICallContextData
		{
			ICallContextData value = null;
			_slots.Value?.TryGetValue(name, out value);
			return value as T;
		}

		/// <summary>
		/// Replaces the value stored under the name by the one the updater returns from the current
		/// one (null when there is none).
		/// </summary>
		public static void SetData(string name, Func<ICallContextData, ICallContextData> updater)
		{
			var slots = _slots.Value ?? ImmutableDictionary<string, ICallContextData>.Empty;

			ICallContextData current;
			slots.TryGetValue(name, out current);

			_slots.Value = slots.SetItem(name, updater(current));
		}
	}
}
