// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Markup;

namespace Windows.UI.Xaml
{
	/// <summary>
	/// Unlike the platform's VisualStateGroup, this has no Transitions or CurrentStateChanging
	/// event.
	/// </summary>
	[ContentProperty(Name = "States")]
	public sealed class VisualStateGroup : DependencyObject
	{
		public VisualStateGroup()
		{
		}

		public string Name { get; set; }

		public IList<VisualState> States { get; } = new List<VisualState>();

		public VisualState CurrentState { get; internal set; }

		public event VisualStateChangedEventHandler CurrentStateChanged;

		internal void RaiseCurrentStateChanged(VisualState oldState, VisualState newState, Control control)
			=> CurrentStateChanged?.Invoke(this, new VisualStateChangedEventArgs { OldState = oldState, NewState = newState, Control = control });
	}
}
