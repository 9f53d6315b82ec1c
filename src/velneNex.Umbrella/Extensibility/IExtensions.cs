using System;

namespace velneNex.Umbrella.Extensibility
{
	/// <summary>
	/// The extensions registered with a target, at most one of each type.
	/// </summary>
	public interface IExtensions<out TTarget>
	{
		/// <summary>
		/// Returns the registered extension of that type, or creates it with the factory, registers
		/// it and applies it to the target.
		/// </summary>
		TExtension FindOrCreateExtension<TExtension>(Func<TExtension> factory)
			where TExtension : IExtension;
	}
}
