// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Windows.UI.Xaml.Media.Animation
{
	public sealed class ObjectAnimationUsingKeyFrames : Timeline
	{
		public ObjectAnimationUsingKeyFrames()
		{
		}

		public IList<ObjectKeyFrame> KeyFrames { get; } = new List<ObjectKeyFrame>();

		internal override TimeSpan NaturalDuration => KeyFrames.Count == 0 ? TimeSpan.Zero : KeyFrames.Max(k => k.KeyTime);

		internal override void ApplyEnd(DependencyObject target, string path)
		{
			if (KeyFrames.Count == 0 || !PropertyPathWalker.TryResolve(target, path, out var owner, out var dp)) return;
			owner.SetValue(dp, KeyFrames.OrderBy(k => k.KeyTime).Last().Value);
		}
	}
}
