/*
 * Stands in as an IVideoPlayer whose commands do nothing and whose async and observable members
 * all fail through one shared helper.
 */
namespace velneNex.Umbrella.Views.Controls
{
    using System;
    using System.Reactive;
    using System.Reactive.Linq;

    using Windows.Foundation;
    using Windows.Graphics.Display;
    using Windows.UI.Core;
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Controls;
    using Windows.UI.Xaml.Media;

    /// <summary>
    /// Placeholder IVideoPlayer used when no player is found in the template.
    /// Opening a source or observing the state fails with an InvalidOperationException.
    /// </summary>
    public class NullVideoPlayer : FrameworkElement, IVideoPlayer
    {
        public void PlayResume()
        {
        }

        public void Reset()
        {
        }

        /// <summary>
        /// The exception is not thrown at the call. It travels in the returned value on the default
        /// scheduler, so callers see it only when they subscribe or await.
        /// </summary>
        private IAsyncValue<T> Throw<T>()
        {
            var ex = new InvalidOperationException("MediaPlayer is a NullMediaPlayer (Player not found in template ??!!)");
            var obs = Observable.Throw<T>(ex, Concurrency.Schedulers.Default);
            return obs.AsAsyncValue();
        }

        public IAsyncValue<Unit> OpenSource(Uri uri)
        {
            return this.Throw<Unit>();
        }

        public IAsyncValue<Unit> OpenSource(IStreamProvider streamProvider)
        {
            return this.Throw<Unit>();
        }

        /// <summary>
        /// The same failing value doubles as the state stream: subscribers get OnError and never
        /// receive a state.
        /// </summary>
        public IObservable<MediaPlayerState> ObserveState()
        {
            return this.Throw<MediaPlayerState>();
        }
    }
}
