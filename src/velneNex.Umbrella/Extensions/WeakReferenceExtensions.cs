using System;

namespace velneNex.Umbrella.Extensions
{
	/// <summary>
	/// Extensions on weak references.
	/// </summary>
	public static class WeakReferenceExtensions
	{
		/// <summary>
		/// Returns the object of the reference, or null when it was collected.
		/// </summary>
		public static T GetTarget<T>(this WeakReference<T> reference)
			where T : class
		{
			T target;
			return reference != null && reference.TryGetTarget(out target) ? target : null;
		}
	}
}
