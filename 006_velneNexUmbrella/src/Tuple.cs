using System;
using System.Collections.Generic;

namespace velneNex.Umbrella
{
	/// <summary>
	/// A mutable pair, filled through its T and U properties (object initializer) or its
	/// constructor. Inside the framework's namespaces this name hides <see cref="System.Tuple{T1,T2}"/>,
	/// so it also reads as one: Item1 and Item2 are T and U, it converts to and from a system tuple,
	/// and two pairs are equal when their items are.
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

		public TFirst Item1 => T;

		public TSecond Item2 => U;

		public static implicit operator Tuple<TFirst, TSecond>(System.Tuple<TFirst, TSecond> tuple)
		{
			return tuple == null ? null : new Tuple<TFirst, TSecond>(tuple.Item1, tuple.Item2);
		}

		public static implicit operator System.Tuple<TFirst, TSecond>(Tuple<TFirst, TSecond> tuple)
		{
			return tuple == null ? null : System.Tuple.Create(tuple.T, tuple.U);
		}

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
