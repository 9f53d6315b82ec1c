// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Media.Animation
{
	/// <summary>Finds the object and dependency property a path such as "(UIElement.RenderTransform).(CompositeTransform.TranslateX)" names.</summary>
	internal static class PropertyPathWalker
	{
		public static bool TryResolve(DependencyObject target, string path, out DependencyObject owner, out DependencyProperty property)
		{
			owner = null;
			property = null;
			if (target == null || string.IsNullOrEmpty(path)) return false;
			var segments = new PropertyPath(path).Segments;
			var current = target;
			for (var i = 0; i < segments.Count; i++)
			{
				var dp = DependencyProperty.Find(current.GetType(), segments[i]);
				if (dp == null) return false;
				if (i == segments.Count - 1)
				{
					owner = current;
					property = dp;
					return true;
				}
				current = current.GetValue(dp) as DependencyObject;
				if (current == null) return false;
			}
			return false;
		}
	}
}
