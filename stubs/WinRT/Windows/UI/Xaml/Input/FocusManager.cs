// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml.Controls;

namespace Windows.UI.Xaml.Input
{
	/// <summary>Keeps the focused control; moving focus raises LostFocus on the old one and GotFocus on the new. The soft keyboard shows while a text box has the focus.</summary>
	public static class FocusManager
	{
		private static Control _focused;

		public static object GetFocusedElement() => _focused;

		/// <summary>Moves the focus to the next (or previous) enabled tab stop of the window's tree.</summary>
		public static bool TryMoveFocus(FocusNavigationDirection focusNavigationDirection)
		{
			var root = Window.Main.Content;
			if (root == null) return false;
			var stops = new List<Control>();
			Collect(root, stops);
			if (stops.Count == 0) return false;
			var index = _focused == null ? -1 : stops.IndexOf(_focused);
			var backwards = focusNavigationDirection == FocusNavigationDirection.Previous || focusNavigationDirection == FocusNavigationDirection.Up || focusNavigationDirection == FocusNavigationDirection.Left;
			var next = backwards ? (index <= 0 ? stops.Count - 1 : index - 1) : (index + 1) % stops.Count;
			return stops[next].Focus(FocusState.Keyboard);
		}

		internal static void SetFocus(Control control, FocusState state)
		{
			var old = _focused;
			_focused = control;
			if (old != null && old != control) old.OnFocusChanged(FocusState.Unfocused, false);
			control.OnFocusChanged(state, true);
			InputPane.GetForCurrentView().SetVisible(control is TextBox || control is PasswordBox || control is RichEditBox);
		}

		private static void Collect(UIElement element, List<Control> stops)
		{
			if (element.Visibility != Visibility.Visible) return;
			if (element is Control control && control.IsTabStop && control.IsEnabled) stops.Add(control);
			foreach (var child in element.GetChildElements()) Collect(child, stops);
		}
	}
}
