using System;
using System.Collections.Generic;

namespace velneNex.Umbrella.Extensions
{
	/// <summary>
	/// Null-safe helpers on any value.
	/// </summary>
	public static class ObjectExtensions
	{
		/// <summary>
		/// Applies the selector to the value, or returns the default when the value is null.
		/// </summary>
		public static TResult SelectOrDefault<TSource, TResult>(this TSource source, Func<TSource, TResult> selector, TResult defaultValue = default(TResult))
		{
			return source == null ? defaultValue : selector(source);
		}

		/// <summary>
		/// Runs the action on the value when it is not null.
		/// </summary>
		public static void Maybe<TSource>(this TSource source, Action<TSource> action)
		{
			if (source != null)
			{
				action(source);
			}
		}

		/// <summary>
		/// Runs the action on the value when it is a T.
		/// </summary>
		public static void Maybe<T>(this object source, Action<T> action)
		{
			if (source is T value)
			{
				action(value);
			}
		}

		/// <summary>
		/// Runs the action on the value and returns it, for fluent code.
		/// </summary>
		public static T Apply<T>(this T source, Action<T> action)
		{
			action(source);
			return source;
		}

		/// <summary>
		/// Runs the action on the value when the condition holds, and returns the value.
		/// </summary>
		public static T Apply<T>(this T source, bool condition, Action<T> action)
		{
			if (condition)
			{
				action(source);
			}
			return source;
		}

		/// <summary>
		/// Tells whether two values are equal, null being equal only to null.
		/// </summary>
		public static bool SafeEquals<T>(this T value, T other)
		{
			return EqualityComparer<T>.Default.Equals(value, other);
		}
	}
}
