// Part of the stand-in for the Windows Runtime.
using System;
using Windows.Foundation;

namespace Windows.UI.Xaml.Documents
{
	/// <summary>A position in rich text: the element it is inside and its offset from the start of the whole text.</summary>
	public sealed class TextPointer
	{
		internal TextPointer(DependencyObject parent, int offset, LogicalDirection direction)
		{
			Parent = parent;
			Offset = offset;
			LogicalDirection = direction;
		}

		public DependencyObject Parent { get; }

		public int Offset { get; }

		public LogicalDirection LogicalDirection { get; }
	}
}
