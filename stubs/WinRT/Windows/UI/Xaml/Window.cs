// Part of the stand-in for the Windows Runtime.
using System;
using System.Linq;
using Windows.Foundation;
using Windows.UI.Core;
using Windows.UI.Xaml.Controls.Primitives;

namespace Windows.UI.Xaml
{
	/// <summary>
	/// The app's one window: its content, its UI thread's dispatcher and core window. Setting Content puts
	/// the element into the live tree (templates are built, Loaded is raised) and queues a layout pass that
	/// measures and arranges it to the window's bounds.
	/// </summary>
	public sealed class Window
	{
		private static readonly object _gate = new object();
		private static Window _current;
		private UIElement _content;
		private bool _layoutPending;
		private bool _activated;
		private bool _closed;

		private Window()
		{
			Dispatcher = new CoreDispatcher("UI thread");
			CoreWindow = new CoreWindow(Dispatcher);
		}

		/// <summary>The window of the calling thread: the app window on its UI thread, null on other threads.</summary>
		public static Window Current
		{
			get
			{
				var dispatcher = CoreDispatcher.ForCurrentThread;
				if (dispatcher == null) return null;
				lock (_gate)
				{
					return _current != null && _current.Dispatcher == dispatcher ? _current : null;
				}
			}
		}

		/// <summary>The app window, from any thread (created with its UI thread on first use).</summary>
		internal static Window Main
		{
			get
			{
				lock (_gate)
				{
					return _current ?? (_current = new Window());
				}
			}
		}

		public UIElement Content
		{
			get => _content;
			set
			{
				var old = _content;
				if (old == value) return;
				_content = value;
				old?.LeaveLiveTree();
				RequestLayout();
				value?.EnterLiveTree();
			}
		}

		/// <summary>The window's area (a phone screen in portrait).</summary>
		public Rect Bounds { get; } = new Rect(0, 0, 480, 800);

		public CoreWindow CoreWindow { get; }

		public CoreDispatcher Dispatcher { get; }

		public bool Visible { get; private set; }

		public event WindowActivatedEventHandler Activated;

		public event WindowClosedEventHandler Closed;

		public event WindowVisibilityChangedEventHandler VisibilityChanged;

		/// <summary>Shows the window: raises Activated and, the first time, VisibilityChanged.</summary>
		public void Activate()
		{
			var args = new WindowActivatedEventArgs(CoreWindowActivationState.CodeActivated);
			Activated?.Invoke(this, args);
			CoreWindow.RaiseActivated(args);
			if (_activated) return;
			_activated = true;
			SetVisible(true);
		}

		/// <summary>Closes the window: its content leaves the tree, Closed is raised and the UI thread ends.</summary>
		public void Close()
		{
			if (_closed) return;
			_closed = true;
			if (Visible) SetVisible(false);
			_content?.LeaveLiveTree();
			var args = new CoreWindowEventArgs();
			Closed?.Invoke(this, args);
			CoreWindow.RaiseClosed(args);
			Dispatcher.Stop();
		}

		private void SetVisible(bool visible)
		{
			Visible = visible;
			CoreWindow.Visible = visible;
			var args = new VisibilityChangedEventArgs(visible);
			VisibilityChanged?.Invoke(this, args);
			CoreWindow.RaiseVisibilityChanged(args);
		}

		/// <summary>Queues a layout pass when <paramref name="element"/> is shown in the window.</summary>
		internal static void ScheduleLayout(UIElement element)
		{
			Window window;
			lock (_gate) window = _current;
			if (window != null && element != null && element.IsInLiveTree) window.RequestLayout();
		}

		internal void RequestLayout()
		{
			lock (_gate)
			{
				if (_layoutPending) return;
				_layoutPending = true;
			}
			Dispatcher.Post(CoreDispatcherPriority.Low, RunLayout);
		}

		/// <summary>Measures and arranges the content and the open popups, then raises LayoutUpdated.</summary>
		private void RunLayout()
		{
			lock (_gate) _layoutPending = false;
			var size = new Size(Bounds.Width, Bounds.Height);
			var root = _content;
			if (root != null)
			{
				root.Measure(size);
				root.Arrange(new Rect(0, 0, size.Width, size.Height));
			}
			foreach (var popup in Popup.OpenPopups)
			{
				var child = popup.Child;
				if (child == null) continue;
				child.Measure(size);
				child.Arrange(new Rect(popup.HorizontalOffset, popup.VerticalOffset, child.DesiredSize.Width, child.DesiredSize.Height));
			}
			if (root != null) RaiseLayoutUpdated(root);
			foreach (var popup in Popup.OpenPopups)
			{
				if (popup.Child != null) RaiseLayoutUpdated(popup.Child);
			}
		}

		private static void RaiseLayoutUpdated(UIElement element)
		{
			(element as FrameworkElement)?.RaiseLayoutUpdated();
			foreach (var child in element.GetChildElements().ToList()) RaiseLayoutUpdated(child);
		}
	}
}
