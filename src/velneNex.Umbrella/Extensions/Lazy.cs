using System;
using System.Threading;

namespace velneNex.Umbrella.Extensions
{
	/// <summary>
	/// Lazy initialization of fields.
	/// </summary>
	public static class Lazy
	{
		/// <summary>
		/// Returns the field, first setting it with the factory when it is null. Safe across threads:
		/// the factory may run more than once in a race, but every caller gets the value that was
		/// stored first.
		/// </summary>
		public static T Get<T>(ref T field, Func<T> factory)
			where T : class
		{
			return LazyInitializer.EnsureInitialized(ref field, factory);
		}
	}
}
