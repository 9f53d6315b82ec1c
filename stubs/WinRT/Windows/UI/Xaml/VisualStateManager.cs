// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.UI.Xaml.Controls;

namespace Windows.UI.Xaml
{
	/// <summary>
	/// Switches a control between the visual states its template declares (attached VisualStateGroups on the
	/// template's root). A control without the state stays as it is and GoToState answers false.
	/// </summary>
	public class VisualStateManager : DependencyObject
	{
		public static DependencyProperty VisualStateGroupsProperty { get; } = DependencyProperty.RegisterAttached("VisualStateGroups", typeof(IList<VisualStateGroup>), typeof(VisualStateManager), new PropertyMetadata(null));

		public static IList<VisualStateGroup> GetVisualStateGroups(FrameworkElement obj)
		{
			var groups = (IList<VisualStateGroup>)obj.GetValue(VisualStateGroupsProperty);
			if (groups == null)
			{
				groups = new List<VisualStateGroup>();
				obj.SetValue(VisualStateGroupsProperty, groups);
			}
			return groups;
		}

		public static bool GoToState(Control control, string stateName, bool useTransitions)
		{
			if (control == null) throw new ArgumentNullException(nameof(control));
			if (!(control.TemplateRoot is FrameworkElement root)) return false;
			foreach (var group in GetVisualStateGroups(root))
			{
				var state = group.States.FirstOrDefault(s => s.Name == stateName);
				if (state == null) continue;
				var old = group.CurrentState;
				if (old == state) return true;
				old?.Storyboard?.Stop();
				group.CurrentState = state;
				state.Storyboard?.Begin();
				if (!useTransitions) state.Storyboard?.SkipToFill();
				group.RaiseCurrentStateChanged(old, state, control);
				return true;
			}
			return false;
		}
	}
}
