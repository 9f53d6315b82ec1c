using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace velneNex.Umbrella.Equality
{
	/// <summary>
	/// Compares weak references by the objects they point to; two dead references are equal.
	/// </summary>
	public class WeakReferenceEqualityComparer<T> : IEqualityComparer<WeakReference<T>>
		where T : class
	{
		public bool Equals(WeakReference<T> x, WeakReference<T> y)
		{
			if (ReferenceEquals(x, y))
			{
				return true;
			}

			return Equals(x, GetTarget(y));
		}

		/// <summary>
		/// Tells whether the reference points to the given object.
		/// </summary>
		public bool Equals(WeakReference<T> reference, T target)
		{
			return ReferenceEquals(GetTarget(reference), target);
		}

		public int GetHashCode(WeakReference<T> obj)
		{
			var target = GetTarget(obj);
			return target == null ? 0 : RuntimeHelpers.GetHashCode(target);
		}

		private static T GetTarget(WeakReference<T> reference)
		{
			T target;
			return reference != null && reference.TryGetTarget(out target) ? target : null;
		}
	}
}
