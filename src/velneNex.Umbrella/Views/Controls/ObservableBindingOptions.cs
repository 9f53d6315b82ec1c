/*
 * Flags for observable bindings that can be combined; None and Default are both zero.
 */
namespace velneNex.Umbrella.Views.Controls
{
	using System;

	[Flags]
	public enum ObservableBindingOptions
	{
		None = 0,
		Default = 0,
		ResubscribeOnLoadEvenIfCompleted = 1,
		UseDefaultValue = 2,
		UseErrorValue = 4,
	}
}
