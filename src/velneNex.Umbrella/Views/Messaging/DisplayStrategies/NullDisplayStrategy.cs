using System.Reactive;
using System.Reactive.Linq;

namespace velneNex.Umbrella.Views.Messaging.DisplayStrategies
{
	/// <summary>
	/// A Null Display strategy display nothing and wait forever.
	/// </summary>
	public class NullDisplayStrategy : IAsyncMessaginServiceDisplayStrategy
	{
		public IAsyncValue<Unit> ShowAndWaitForExit()
		{
			// Never completes, so callers waiting on it wait forever.
			return Observable.Never<Unit>().AsAsyncValue();
		}
	}
}
