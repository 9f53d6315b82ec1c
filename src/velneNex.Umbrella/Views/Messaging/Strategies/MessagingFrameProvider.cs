/*
 * ActivateFrame returns a disposable presenter into which views are added and removed
 * asynchronously under a cancellation token; an optional callback may be passed for dismissal.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Utilities.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media;

namespace velneNex.Umbrella.Views.Messaging.Strategies
{
    public interface IMessagingFrameProvider
    {
		IMessagingPresenter ActivateFrame(Action onDismissed = null);
	}

	public interface IMessagingPresenter : IDisposable
	{
		Task Add(CancellationToken ct, FrameworkElement view);

		Task Remove(CancellationToken ct, FrameworkElement view);
	}
}
