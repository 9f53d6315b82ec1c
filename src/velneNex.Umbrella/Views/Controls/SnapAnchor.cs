/*
 * Flags for snap positions, near, center or far, with None at zero.
 */
namespace velneNex.Umbrella.Views.Controls
{
	using System;

	[Flags]
	public enum SnapAnchor
	{
		None = 0,
		Near = 1,
		Center = 2,
		Far = 4,
	}
}
