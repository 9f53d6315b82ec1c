// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.Foundation;
using Windows.System;
using Windows.UI.Xaml;

namespace Windows.UI.Core
{
	/// <summary>The window the UI thread runs: its dispatcher, keys and pointer.</summary>
	public sealed class CoreWindow
	{
		private readonly HashSet<VirtualKey> _keysDown = new HashSet<VirtualKey>();

		internal CoreWindow(CoreDispatcher dispatcher)
		{
			Dispatcher = dispatcher;
		}

		public CoreDispatcher Dispatcher { get; }

		public Point PointerPosition { get; internal set; }

		public bool Visible { get; internal set; }

		public event TypedEventHandler<CoreWindow, KeyEventArgs> KeyDown;

		public event TypedEventHandler<CoreWindow, KeyEventArgs> KeyUp;

		public event TypedEventHandler<CoreWindow, WindowActivatedEventArgs> Activated;

		public event TypedEventHandler<CoreWindow, CoreWindowEventArgs> Closed;

		public event TypedEventHandler<CoreWindow, VisibilityChangedEventArgs> VisibilityChanged;

		/// <summary>The window of the calling UI thread, or null on other threads.</summary>
		public static CoreWindow GetForCurrentThread()
		{
			return Window.Current?.CoreWindow;
		}

		/// <summary>
		/// Only Down or None comes back here, while WinRT also sets a Locked flag for toggled keys
		/// such as Caps Lock, and this stub's enum has no Locked member.
		/// </summary>
		public CoreVirtualKeyStates GetKeyState(VirtualKey virtualKey)
		{
			lock (_keysDown)
			{
				return _keysDown.Contains(virtualKey) ? CoreVirtualKeyStates.Down : CoreVirtualKeyStates.None;
			}
		}

		public void Activate() => Window.Main.Activate();

		public void Close() => Window.Main.Close();

		internal void RaiseActivated(WindowActivatedEventArgs e) => Activated?.Invoke(this, e);

		internal void RaiseClosed(CoreWindowEventArgs e) => Closed?.Invoke(this, e);

		internal void RaiseVisibilityChanged(VisibilityChangedEventArgs e) => VisibilityChanged?.Invoke(this, e);
	}
}
