// Part of the stand-in for the Windows Runtime.
using System;
using Windows.UI.Xaml.Navigation;

namespace Windows.UI.Xaml.Controls
{
	/// <summary>A screen that a <see cref="Frame"/> navigates to.</summary>
	public class Page : UserControl
	{
		public Page()
		{
		}

		public static DependencyProperty FrameProperty { get; } = DependencyProperty.Register("Frame", typeof(Frame), typeof(Page), new PropertyMetadata(null));
		public static DependencyProperty TopAppBarProperty { get; } = DependencyProperty.Register("TopAppBar", typeof(AppBar), typeof(Page), new PropertyMetadata(null));
		public static DependencyProperty BottomAppBarProperty { get; } = DependencyProperty.Register("BottomAppBar", typeof(AppBar), typeof(Page), new PropertyMetadata(null));

		public Frame Frame { get => (Frame)GetValue(FrameProperty); internal set => SetValue(FrameProperty, value); }
		public AppBar TopAppBar { get => (AppBar)GetValue(TopAppBarProperty); set => SetValue(TopAppBarProperty, value); }
		public AppBar BottomAppBar { get => (AppBar)GetValue(BottomAppBarProperty); set => SetValue(BottomAppBarProperty, value); }

		public NavigationCacheMode NavigationCacheMode { get; set; }

		protected internal virtual void OnNavigatedTo(NavigationEventArgs e)
		{
		}

		protected internal virtual void OnNavigatedFrom(NavigationEventArgs e)
		{
		}

		protected internal virtual void OnNavigatingFrom(NavigatingCancelEventArgs e)
		{
		}
	}
}
