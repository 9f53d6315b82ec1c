using velneNex.Umbrella.Extensions;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reactive.Linq;
using velneNex.Umbrella.Presentation;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Services;
using System.Reactive.Disposables;
using Windows.System;
using velneNex.Umbrella;

namespace Solridex.Presentation
{
	/// <summary>
	/// ViewModel extension methods.
	/// </summary>
	[SuppressMessage("velnenex.usage", "NV0062", Justification = "This is a memory diagnostic class")]
	public static class MemoryViewModelBaseExtensions
	{
		/// <summary>
		/// Percent-of-limit thresholds; the larger the device's app memory limit, the higher the
		/// share of it that may be used before HasEnoughMemoryAvailable reports false.
		/// </summary>
		private const int _LowMemoryUsageLimit = 65;
		private const int _MediumMemoryUsagelimit = 75;
		private const int _HighMemoryUsageLimit = 80;

		private const int _LowMemoryInboxLimit = 30;
		private const int _MediumMemoryInboxLimit = 50;
		private const int _HighMemoryInboxLimit = 100;

		/// <summary>
		/// Device memory tiers in megabytes, compared against _AppMemoryUsageLimit.
		/// </summary>
		private const ulong LOW_APP_MEMORY_LIMIT = 185 /*MB*/;
		private const ulong MEDIUM_APP_MEMORY_LIMIT = 390 /*MB*/;
		private const ulong HIGH_APP_MEMORY_LIMIT = 825 /*MB*/;
		/// <summary>
		/// Bytes to megabytes, read once per process. Example: a limit of 419430400 bytes gives
		/// 400, which falls in the medium tier.
		/// </summary>
		private static readonly ulong _AppMemoryUsageLimit = MemoryManager.AppMemoryUsageLimit / 1024 / 1024;

		/// <summary>
		/// Used for VMs that are instanciated and displayed in the collection control (ContentControl, ItemsControl, ListBox ...)
		/// </summary>
		/// <returns>The item view model tracked.</returns>
		/// <param name="viewModel">View model.</param>
		/// <param name="builder">Builder.</param>
		/// <typeparam name="TViewModel">The 1st type parameter.</typeparam>
		public static TViewModel CreateItemViewModelTracked<TViewModel>(
			this ViewModelBase viewModel,
			Func<TViewModel> builder) where TViewModel : ViewModelBase
		{
			return viewModel.CreateItemViewModel(() =>
				{
					var vm = builder();
					// Destroying the item view model is tied to its own subscriptions, so
					// disposing the item also releases it from the parent.
					vm.Subscriptions.Add(Disposable.Create(() => viewModel.DestroyItemViewModel(vm, dispose: false)));
					return vm;
				});
		}

		private static bool SetUpPeriodicPolling()
		{
			return true;
		}

		/// <summary>
		/// Determines whether [has enough memory available] [the specified view model]
		/// </summary>
		/// <returns><c>true</c> if [has enough memory available] [the specified view model]; otherwise, <c>false</c>.</returns>
		/// <param name="viewModel">The view.</param>
		public static bool HasEnoughMemoryAvailable(
			this ViewModelBase viewModel)
		{
			// Usage as a percentage of the limit. Example: 300 MB used of a 400 MB limit gives 75,
			// which is not above the medium threshold of 75, so the result is true. The float cast
			// keeps integer division from truncating the ratio to 0.
			return !(MemoryManager.AppMemoryUsage / (float)MemoryManager.AppMemoryUsageLimit * 100 > GetMemoryUsageLimit());
		}

		private static int GetMemoryUsageLimit()
		{
			// Below 390 MB uses 65%, from 390 MB up to 825 MB uses 75%, and 825 MB or more uses
			// 80%; the low tier constant is never compared here.
			if (_AppMemoryUsageLimit < MEDIUM_APP_MEMORY_LIMIT)
			{
				return _LowMemoryUsageLimit;
			}
			else if (_AppMemoryUsageLimit < HIGH_APP_MEMORY_LIMIT)
			{
				return _MediumMemoryUsagelimit;
			}

			return _HighMemoryUsageLimit;
		}
	}
}
