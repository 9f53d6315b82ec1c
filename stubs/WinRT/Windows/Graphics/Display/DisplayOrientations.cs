// Part of the stand-in for the Windows Runtime.
namespace Windows.Graphics.Display
{
	/// <summary>Screen orientations. Only its namespace is used: views of part 009 import it.</summary>
	public enum DisplayOrientations
	{
	}
}
