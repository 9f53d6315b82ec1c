/*
 * Contract for a layout strategy of a virtualizing panel: Init takes the panel and its items and
 * returns a disposable, then the strategy estimates total size, renders and positions items.
 */
using System;
using System.Collections.Generic;
using Windows.Foundation;

namespace velneNex.Umbrella.Views.Controls.VirtualizingPanel
{
	public interface IVirtualizingPanelStrategy
	{
		IDisposable Init(VirtualizingStrategyPanel panel, IReadOnlyList<VirtualizedItem> items);

		Size EstimateTotalSize(Size viewportSize);

		void Render(RenderingOperation operation);

		Rect GetItemPosition(int index, VirtualizedItem item);
	}
}
