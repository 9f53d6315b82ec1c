/*
 * Hides or reveals a view by running one of two storyboards that the caller supplies, each built
 * afresh from the view on every change of state. A cached flag makes repeated calls with the same
 * state do nothing, so a storyboard runs only when the state flips. With transitions, the
 * storyboard is awaited through the Run extension with the token; without them, it jumps straight
 * to its end values.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;

using Windows.UI.Xaml;
using Windows.UI.Xaml.Media.Animation;
using velneNex.Umbrella.Views.Extensions;

namespace velneNex.Umbrella.Views.Services.Obfuscation
{
	public class StoryboardViewObfuscator : IViewObfuscator
	{
		private readonly Func<FrameworkElement, Storyboard> _obfuscate;
		private readonly Func<FrameworkElement, Storyboard> _unObfuscate;
		/// <summary>
		/// Starts false, so a first call that asks for the visible state runs no storyboard.
		/// </summary>
		private bool _isObfuscated;

		public StoryboardViewObfuscator(FrameworkElement view, Func<FrameworkElement, Storyboard> obfuscate, Func<FrameworkElement, Storyboard> unObfuscate)
		{
			View = view;
			_obfuscate = obfuscate;
			_unObfuscate = unObfuscate;
		}

		public FrameworkElement View { get; }

		public async Task Update(CancellationToken ct, bool isObfuscated, bool useTransitions)
		{
			if (_isObfuscated != isObfuscated)
			{
				if (isObfuscated)
				{
					// The flag is set before the storyboard runs, so it stays true even if the
					// awaited run is cancelled or throws.
					_isObfuscated = true;
					var storyboard = _obfuscate(View);

					if (useTransitions)
					{
						await storyboard.Run(ct, StoryboardExtensions.SubscribeAction.Begin, StoryboardExtensions.DisposeAction.Pause);
					}
					else
					{
						// SkipToFill moves every animation to its final values with no visible
						// transition.
						storyboard.SkipToFill();
					}

					storyboard = null;
				}
				else
				{
					_isObfuscated = false;

					var storyboard = _unObfuscate(View);

					if (useTransitions)
					{
						await storyboard.Run(ct, StoryboardExtensions.SubscribeAction.Begin, StoryboardExtensions.DisposeAction.Pause);
					}
					else
					{
						storyboard.SkipToFill();
					}

					storyboard = null;
				}
			}
		}
	}
}
