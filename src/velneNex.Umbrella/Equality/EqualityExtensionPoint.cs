using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace velneNex.Umbrella.Equality
{
	/// <summary>
	/// Member-wise equality helpers for the Equals and GetHashCode overrides of a type, reached
	/// through <c>this.Equality()</c>. The members are given as a function that lists the values to
	/// compare.
	/// </summary>
	public class EqualityExtensionPoint<T>
	{
		public EqualityExtensionPoint(T value)
		{
			ExtendedValue = value;
		}

		/// <summary>
		/// The value being compared.
		/// </summary>
		public T ExtendedValue { get; private set; }

		/// <summary>
		/// Tells whether the other object is a T whose members equal those of the value, one by one.
		/// </summary>
		public bool Equal(object other, Func<T, IEnumerable<object>> members)
		{
			if (ReferenceEquals(ExtendedValue, other))
			{
				return true;
			}

			if (ExtendedValue == null || !(other is T))
			{
				return false;
			}

			return members(ExtendedValue).SequenceEqual(members((T)other), MemberComparer.Instance);
		}

		/// <summary>
		/// Combines the hash codes of the members of the value.
		/// </summary>
		public int GetHashCode(Func<T, IEnumerable<object>> members)
		{
			if (ExtendedValue == null)
			{
				return 0;
			}

			var hash = new HashCode();
			foreach (var member in members(ExtendedValue))
			{
				hash.Add(member, MemberComparer.Instance);
			}

			return hash.ToHashCode();
		}

		/// <summary>
		/// Tells whether the value equals the other object, by the value's own Equals (not by
		/// reference).
		/// </summary>
		public override bool Equals(object other)
		{
			return object.Equals(ExtendedValue, other);
		}

		public override int GetHashCode()
		{
			return ExtendedValue == null ? 0 : ExtendedValue.GetHashCode();
		}

		/// <summary>
		/// Compares members by value; members that are sequences (other than strings) are compared
		/// item by item.
		/// </summary>
		private sealed class MemberComparer : IEqualityComparer<object>
		{
			public static readonly MemberComparer Instance = new MemberComparer();

			public new bool Equals(object x, object y)
			{
				if (ReferenceEquals(x, y))
				{
					return true;
				}

				if (x == null || y == null)
				{
					return false;
				}

				if (x is IEnumerable xs && !(x is string) && y is IEnumerable ys && !(y is string))
				{
					return xs.Cast<object>().SequenceEqual(ys.Cast<object>(), this);
				}

				return x.Equals(y);
			}

			public int GetHashCode(object obj)
			{
				if (obj == null)
				{
					return 0;
				}

				if (obj is IEnumerable items && !(obj is string))
				{
					var hash = new HashCode();
					foreach (var item in items)
					{
						hash.Add(GetHashCode(item));
					}
					return hash.ToHashCode();
				}

				return obj.GetHashCode();
			}
		}
	}
}
