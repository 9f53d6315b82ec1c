using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Concurrency;

namespace velneNex.Umbrella.Presentation.Light
{
	/// <summary>
	/// Represents a view that can be bound to a <see cref="ViewModelBase"/>.
	/// </summary>
	public interface IView
	{
		IScheduler Dispatcher { get; }

		IObservable<Unit> Loaded { get; }

		IObservable<Unit> Unloaded { get; }

		/// <summary>
		/// Fires when the element with that name inside the view loads.
		/// </summary>
		IObservable<Unit> GetLoadedForElementName(string name);

		IObservable<Unit> GetUnLoadedForElementName(string name);

		IDictionary<object, object> Resources { get; }
	}
}
