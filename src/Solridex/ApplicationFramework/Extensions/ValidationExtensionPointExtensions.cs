/*
 * Guards a validation extension point's array, throwing when it is null or empty and returning
 * nothing otherwise.
 */
using System;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Validation;

namespace ApplicationFramework.Extensions
{
	/// <summary>
	/// Adds methods to the ValidationExtensionPoint class
	/// </summary>
	public static class ValidationExtensionPointExtensions
	{
		public static void NotNullOrEmpty<T>(this ValidationExtensionPoint<T[]> validationValue, string arrayName)
		{
			// Null is checked first so the Length read below cannot fail.
			if (validationValue.ExtendedValue == null)
			{
				throw new ArgumentNullException(arrayName);
			}
			if (validationValue.ExtendedValue.Length == 0)
			{
				throw new ArgumentException(arrayName);
			}
		}
	}
}
