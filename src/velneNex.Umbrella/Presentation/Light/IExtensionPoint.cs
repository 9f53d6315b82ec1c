using System;

namespace velneNex.Umbrella.Presentation.Light
{
	/// <summary>
	/// An object through which extension methods reach a group of services for a value (the
	/// extended value), as in <c>this.Resources()</c>.
	/// </summary>
	public interface IExtensionPoint
	{
		/// <summary>
		/// The type of the extended value.
		/// </summary>
		Type ExtendedType { get; }

		/// <summary>
		/// The extended value.
		/// </summary>
		object ExtendedValue { get; }
	}
}
