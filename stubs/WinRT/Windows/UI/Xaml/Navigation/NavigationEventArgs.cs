// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Navigation
{
	public sealed class NavigationEventArgs
	{
		internal NavigationEventArgs(object content, object parameter, Type sourcePageType, NavigationMode navigationMode)
		{
			Content = content;
			Parameter = parameter;
			SourcePageType = sourcePageType;
			NavigationMode = navigationMode;
		}

		public object Content { get; }

		public object Parameter { get; }

		public Type SourcePageType { get; }

		public NavigationMode NavigationMode { get; }

		public Uri Uri { get; set; }
	}
}
