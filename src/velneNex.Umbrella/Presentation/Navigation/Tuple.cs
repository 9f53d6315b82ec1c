using System;
using System.Collections.Generic;

namespace velneNex.Umbrella.Presentation.Navigation
{
	/// <summary>
	/// A mutable pair, filled through its T and U properties (object initializer) or its
	/// constructor; two pairs are equal when their items are. Where this namespace encloses the
	/// code (or is imported inside its namespace block), the name hides <see cref="System.Tuple{T1,T2}"/>.
	/// </summary>
	public class Tuple<TFirst, TSecond> : IEquatable<Tuple<TFirst, TSecond>>
	{
		public Tuple()
		{
		}

		public Tuple(TFirst t, TSecond u)
		{
			T = t;
			U = u;
		}

		public TFirst T { get; set; }

		public TSecond U { get; set; }

		public bool Equals(Tuple<TFirst, TSecond> other)
		{
			return other != null
				&& EqualityComparer<TFirst>.Default.Equals(T, other.T)
				&& EqualityComparer<TSecond>.Default.Equals(U, other.U);
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as Tuple<TFirst, TSecond>);
		}

		public override int GetHashCode()
		{
			return HashCode.Combine(T, U);
		}

		public override string ToString()
		{
			return "(" + T + ", " + U + ")";
		}
	}
}
