/*
 * Four dispatcher priority levels with explicit values rising from Idle at 0 to High at 3, so a
 * larger number means a higher priority.
 */
using System.Collections.Concurrent;
using System.Reactive;
using System.Reactive.Linq;
using Windows.ApplicationModel.Core;
using Windows.Foundation;
using Windows.UI.Xaml;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Threading;
using CoreDispatcherPriority = Windows.UI.Core.CoreDispatcherPriority;

namespace velneNex.Umbrella.Presentation.Extensions
{
	public enum DispatcherPriority
	{
		Idle = 0,
		Low = 1,
		Normal = 2,
		High = 3
	}
}
