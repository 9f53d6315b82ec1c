// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml
{
	public struct Duration
	{
		public Duration(TimeSpan timeSpan)
		{
			TimeSpan = timeSpan;
			HasTimeSpan = true;
		}

		public static Duration Automatic => default(Duration);

		public TimeSpan TimeSpan { get; }

		public bool HasTimeSpan { get; }

		public static implicit operator Duration(TimeSpan timeSpan) => new Duration(timeSpan);
	}
}
