using System;
using System.Threading;

namespace velneNex.Umbrella.Diagnostics.Eventing
{
	/// <summary>
	/// An activity of a trace provider: an id that relates its events. When it was opened with a
	/// stop event, disposing it writes that event once.
	/// </summary>
	public class EventActivity : IDisposable
	{
		private Action<EventActivity> _onDispose;

		public EventActivity(Guid id, Action<EventActivity> onDispose = null)
		{
			Id = id;
			_onDispose = onDispose;
		}

		/// <summary>
		/// The id of the activity.
		/// </summary>
		public Guid Id { get; private set; }

		public void Dispose()
		{
			Interlocked.Exchange(ref _onDispose, null)?.Invoke(this);
		}

		public override string ToString()
		{
			return Id.ToString();
		}
	}
}
