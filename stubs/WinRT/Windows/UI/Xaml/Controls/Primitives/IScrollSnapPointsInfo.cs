// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;

namespace Windows.UI.Xaml.Controls.Primitives
{
	public interface IScrollSnapPointsInfo
	{
		bool AreHorizontalSnapPointsRegular { get; }

		bool AreVerticalSnapPointsRegular { get; }

		IReadOnlyList<float> GetIrregularSnapPoints(Orientation orientation, SnapPointsAlignment alignment);

		float GetRegularSnapPoints(Orientation orientation, SnapPointsAlignment alignment, out float offset);

		event EventHandler<object> HorizontalSnapPointsChanged;

		event EventHandler<object> VerticalSnapPointsChanged;
	}
}
