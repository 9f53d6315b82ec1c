using System;

namespace velneNex.Umbrella.Events
{
	/// <summary>
	/// Keeps the handlers of an event and raises it.
	/// </summary>
	public interface IEventManager<THandler, TArgs> : IDisposable
		where THandler : Delegate
	{
		void Add(THandler handler);

		void Remove(THandler handler);

		/// <summary>
		/// Raises the event; the arguments are built only when there is a handler.
		/// </summary>
		void Raise(Func<TArgs> argsFactory);
	}
}
