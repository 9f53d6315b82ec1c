// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.UI.Xaml.Markup;
using Windows.UI.Xaml.Media.Animation;

namespace Windows.UI.Xaml.Controls.Primitives
{
	/// <summary>Shows its child above the window's content while open (the child is then in the live tree).</summary>
	[ContentProperty(Name = "Child")]
	public sealed class Popup : FrameworkElement
	{
		private static readonly List<Popup> _open = new List<Popup>();

		public Popup()
		{
		}

		public static DependencyProperty ChildProperty { get; } = DependencyProperty.Register("Child", typeof(UIElement), typeof(Popup), new PropertyMetadata(null, OnChildChanged));
		public static DependencyProperty IsOpenProperty { get; } = DependencyProperty.Register("IsOpen", typeof(bool), typeof(Popup), new PropertyMetadata(false, OnIsOpenChanged));
		public static DependencyProperty HorizontalOffsetProperty { get; } = DependencyProperty.Register("HorizontalOffset", typeof(double), typeof(Popup), new PropertyMetadata(0.0));
		public static DependencyProperty VerticalOffsetProperty { get; } = DependencyProperty.Register("VerticalOffset", typeof(double), typeof(Popup), new PropertyMetadata(0.0));
		public static DependencyProperty IsLightDismissEnabledProperty { get; } = DependencyProperty.Register("IsLightDismissEnabled", typeof(bool), typeof(Popup), new PropertyMetadata(false));
		public static DependencyProperty ChildTransitionsProperty { get; } = DependencyProperty.Register("ChildTransitions", typeof(TransitionCollection), typeof(Popup), new PropertyMetadata(null));

		public UIElement Child { get => (UIElement)GetValue(ChildProperty); set => SetValue(ChildProperty, value); }
		public bool IsOpen { get => (bool)GetValue(IsOpenProperty); set => SetValue(IsOpenProperty, value); }
		public double HorizontalOffset { get => (double)GetValue(HorizontalOffsetProperty); set => SetValue(HorizontalOffsetProperty, value); }
		public double VerticalOffset { get => (double)GetValue(VerticalOffsetProperty); set => SetValue(VerticalOffsetProperty, value); }
		public bool IsLightDismissEnabled { get => (bool)GetValue(IsLightDismissEnabledProperty); set => SetValue(IsLightDismissEnabledProperty, value); }
		public TransitionCollection ChildTransitions { get => (TransitionCollection)GetValue(ChildTransitionsProperty); set => SetValue(ChildTransitionsProperty, value); }

		public event EventHandler<object> Opened;

		public event EventHandler<object> Closed;

		internal static IReadOnlyList<Popup> OpenPopups
		{
			get
			{
				lock (_open) return _open.ToArray();
			}
		}

		/// <summary>The child is shown over the window (not inside the popup element) and is live while the popup is open.</summary>
		internal override bool ChildrenShareLiveTree => false;

		private static void OnChildChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var popup = (Popup)d;
			popup.DetachChild(e.OldValue as UIElement);
			popup.AttachChild(e.NewValue as UIElement);
			if (popup.IsOpen) (e.NewValue as UIElement)?.EnterLiveTree();
		}

		private static void OnIsOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var popup = (Popup)d;
			if ((bool)e.NewValue)
			{
				lock (_open) _open.Add(popup);
				Window.Main.RequestLayout();
				popup.Child?.EnterLiveTree();
				popup.Opened?.Invoke(popup, null);
			}
			else
			{
				lock (_open) _open.Remove(popup);
				popup.Child?.LeaveLiveTree();
				popup.Closed?.Invoke(popup, null);
			}
		}
	}
}
