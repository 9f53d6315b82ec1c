using System;

namespace velneNex.Umbrella
{
	/// <summary>
	/// Cached functions of one type.
	/// </summary>
	public static class Funcs<T>
	{
		/// <summary>
		/// A function that returns the default value of T.
		/// </summary>
		public static readonly Func<T> Default = () => default(T);
	}
}
