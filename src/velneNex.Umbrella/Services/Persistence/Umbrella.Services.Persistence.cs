using System;

using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Patterns;
using velneNex.Umbrella.Services.Contract.Persistence;
using velneNex.Umbrella.Utilities;

namespace velneNex.Umbrella.Services.Persistence
{
	/// <summary>
	/// Null persistent store
	/// </summary>
	public class NullPersistentStore : IPersistentStoreProvider
	{
		/// <summary>
		/// Registers the specified persistable state.
		/// </summary>
		/// <param name="persistableState">State of the persistable.</param>
		/// <returns></returns>
		public IDisposable Register(IPersistableState persistableState)
		{
			// Hands back a disposable built from a no-op action. Callers can dispose the
			// registration as usual while no state is ever saved or restored.
			return Actions.Null.ToDisposable();
		}
	}
}
