/*
 * Byte-backed enum with two explicit values, StackAll 0 and SimpleConditionalStack 1.
 */
namespace velneNex.Umbrella.Views.Navigation
{
    public enum StackedNavigationMode : byte
    {
		StackAll = 0,
		SimpleConditionalStack = 1
	}
}
