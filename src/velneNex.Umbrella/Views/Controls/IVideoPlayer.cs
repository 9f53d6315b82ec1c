/*
 * A video player that opens a source asynchronously, by URI or by stream provider, then plays,
 * resumes or resets it and reports its state.
 */
namespace velneNex.Umbrella.Views.Controls
{
	using System;
	using System.Reactive;

	public interface IVideoPlayer
	{
		void PlayResume();

		void Reset();

		IAsyncValue<Unit> OpenSource(Uri uri);

		IAsyncValue<Unit> OpenSource(IStreamProvider streamProvider);

		IObservable<MediaPlayerState> ObserveState();
	}
}
