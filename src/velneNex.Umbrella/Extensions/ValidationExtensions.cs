using System;
using velneNex.Umbrella.Validation;

namespace velneNex.Umbrella.Extensions
{
	/// <summary>
	/// Entry points of the argument checks.
	/// </summary>
	public static class ValidationExtensions
	{
		/// <summary>
		/// Returns the argument checks of the value.
		/// </summary>
		public static ValidationExtensionPoint<T> Validation<T>(this T value)
		{
			return new ValidationExtensionPoint<T>(value);
		}

		/// <summary>
		/// Throws an <see cref="ArgumentNullException"/> naming the argument when the string is null,
		/// and an <see cref="ArgumentException"/> when it is empty; returns the string.
		/// </summary>
		public static string NotNullOrEmpty(this ValidationExtensionPoint<string> validation, string name)
		{
			if (validation.ExtendedValue == null)
			{
				throw new ArgumentNullException(name);
			}

			if (validation.ExtendedValue.Length == 0)
			{
				throw new ArgumentException("The value cannot be empty.", name);
			}

			return validation.ExtendedValue;
		}

		/// <summary>
		/// Throws an <see cref="ArgumentNullException"/> naming the argument when the value is null;
		/// returns the value.
		/// </summary>
		public static T NotNull<T>(this T value, string name)
			where T : class
		{
			if (value == null)
			{
				throw new ArgumentNullException(name);
			}

			return value;
		}
	}
}
