// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml
{
	/// <summary>Identifies a routed event; knows how to call a handler of its delegate type.</summary>
	public sealed class RoutedEvent
	{
		private readonly Action<Delegate, object, RoutedEventArgs> _invoke;

		internal RoutedEvent(string name, Action<Delegate, object, RoutedEventArgs> invoke)
		{
			Name = name;
			_invoke = invoke;
		}

		internal string Name { get; }

		internal void Invoke(Delegate handler, object sender, RoutedEventArgs args) => _invoke(handler, sender, args);

		public override string ToString() => Name;
	}
}
