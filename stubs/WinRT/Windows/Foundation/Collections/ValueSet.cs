// Part of the stand-in for the Windows Runtime.
namespace Windows.Foundation.Collections
{
	/// <summary>A set of named values passed between the app and the system (continuation data, broker arguments).</summary>
	public sealed class ValueSet : PropertySet
	{
	}
}
