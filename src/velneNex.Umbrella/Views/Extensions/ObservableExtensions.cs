using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using velneNex.Umbrella.Extensions;
using Windows.UI.Xaml;

namespace velneNex.Umbrella.Views.Extensions
{
	/// <summary>
	/// Ties subscriptions to the life of UI elements.
	/// </summary>
	public static class ObservableExtensions
	{
		/// <summary>
		/// Subscribes to the source while the element is loaded: the subscription is disposed when
		/// the element is unloaded, and made again when it is loaded again (also after the source
		/// ended, with <see cref="SubscribeToElementOptions.ResubscribeOnLoadEvenIfCompleted"/>).
		/// With <see cref="SubscribeToElementOptions.StartLoaded"/> (or, for an element already in
		/// the tree, <see cref="SubscribeToElementOptions.DetectIsLoaded"/> and
		/// <see cref="SubscribeToElementOptions.WhenLoadedSync"/>) the source is subscribed to at
		/// once, as if the element had just been loaded. With
		/// <see cref="SubscribeToElementOptions.ScheduleOnDispatcher"/> the handlers run on the
		/// dispatcher of the element. Disposing the result ends it all.
		/// </summary>
		public static IDisposable SubscribeToElement<T>(
			this IObservable<T> source,
			FrameworkElement element,
			Action<T> onNext,
			Action<Exception> onError,
			Action onCompleted,
			SubscribeToElementOptions options = SubscribeToElementOptions.Default)
		{
			if (source == null) throw new ArgumentNullException(nameof(source));
			if (element == null) throw new ArgumentNullException(nameof(element));

			var gate = new object();
			var subscription = new SerialDisposable();
			var hasEnded = false;
			var isDisposed = false;

			var observed = options.HasFlag(SubscribeToElementOptions.ScheduleOnDispatcher)
				? source.ObserveOn(element.GetDispatcherScheduler())
				: source;

			Action subscribe = () =>
			{
				lock (gate)
				{
					if (isDisposed || (hasEnded && !options.HasFlag(SubscribeToElementOptions.ResubscribeOnLoadEvenIfCompleted)))
					{
						return;
					}
					hasEnded = false;
				}

				subscription.Disposable = observed.Subscribe(
					value => onNext?.Invoke(value),
					e =>
					{
						lock (gate) { hasEnded = true; }
						onError?.Invoke(e);
					},
					() =>
					{
						lock (gate) { hasEnded = true; }
						onCompleted?.Invoke();
					});
			};

			RoutedEventHandler loaded = (snd, e) => subscribe();
			RoutedEventHandler unloaded = (snd, e) => subscription.Disposable = null;

			element.Loaded += loaded;
			element.Unloaded += unloaded;

			var isInTree = element.Parent != null;
			if (options.HasFlag(SubscribeToElementOptions.StartLoaded)
				|| (isInTree && (options.HasFlag(SubscribeToElementOptions.DetectIsLoaded) || options.HasFlag(SubscribeToElementOptions.WhenLoadedSync))))
			{
				subscribe();
			}

			return Disposable.Create(() =>
			{
				lock (gate)
				{
					isDisposed = true;
				}

				element.Loaded -= loaded;
				element.Unloaded -= unloaded;
				subscription.Dispose();
			});
		}
	}
}
