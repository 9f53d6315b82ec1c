using System;
using System.Threading;
using System.Threading.Tasks;
using Windows.UI.Xaml.Media.Animation;

namespace velneNex.Umbrella.Views.Extensions
{
	/// <summary>
	/// Runs storyboards as tasks.
	/// </summary>
	public static class StoryboardExtensions
	{
		/// <summary>
		/// How the storyboard is started.
		/// </summary>
		public enum SubscribeAction
		{
			/// <summary>
			/// Begins the storyboard at once.
			/// </summary>
			Begin,

			/// <summary>
			/// Begins the storyboard once the current work of the dispatcher is done, so that the
			/// elements it animates are laid out first.
			/// </summary>
			WhenDelayed,
		}

		/// <summary>
		/// What is done to a storyboard still running when the task is cancelled.
		/// </summary>
		public enum DisposeAction
		{
			/// <summary>
			/// The storyboard stays where it is.
			/// </summary>
			Pause,

			/// <summary>
			/// The storyboard jumps to its end values.
			/// </summary>
			Complete,

			/// <summary>
			/// The storyboard is stopped (the animated values go back to their base values).
			/// </summary>
			Stop,
		}

		/// <summary>
		/// Runs the storyboard (it must be called on the dispatcher of its elements); the task
		/// completes when the storyboard completes, or is cancelled with the token, after the
		/// dispose action was applied.
		/// </summary>
		public static async Task Run(this Storyboard storyboard, CancellationToken ct, SubscribeAction subscribeAction = SubscribeAction.Begin, DisposeAction disposeAction = DisposeAction.Complete)
		{
			if (storyboard == null) throw new ArgumentNullException(nameof(storyboard));

			var completed = new TaskCompletionSource<object>(TaskCreationOptions.RunContinuationsAsynchronously);
			EventHandler<object> onCompleted = (snd, e) => completed.TrySetResult(null);

			storyboard.Completed += onCompleted;
			try
			{
				if (subscribeAction == SubscribeAction.WhenDelayed)
				{
					await Task.Yield();
				}

				ct.ThrowIfCancellationRequested();
				storyboard.Begin();

				using (ct.Register(() =>
				{
					switch (disposeAction)
					{
						case DisposeAction.Pause:
							storyboard.Pause();
							break;
						case DisposeAction.Stop:
							storyboard.Stop();
							break;
						default:
							storyboard.SkipToFill();
							break;
					}
					completed.TrySetCanceled();
				}))
				{
					await completed.Task;
				}
			}
			finally
			{
				storyboard.Completed -= onCompleted;
			}
		}
	}
}
