using System;

namespace velneNex.Umbrella.Presentation.Light.Extensions
{
	/// <summary>
	/// An <see cref="IInitializationGate"/> opened and closed by hand. It starts closed, and raises
	/// <see cref="GateStatusChanged"/> each time its status really changes.
	/// </summary>
	public sealed class BasicInitializationGate : IInitializationGate
	{
		private readonly object _gate = new object();
		private GateStatus _status = GateStatus.Closed;

		public GateStatus Status
		{
			get { lock (_gate) { return _status; } }
		}

		public event EventHandler GateStatusChanged;

		public void Open()
		{
			SetStatus(GateStatus.Opened);
		}

		public void Close()
		{
			SetStatus(GateStatus.Closed);
		}

		private void SetStatus(GateStatus status)
		{
			lock (_gate)
			{
				// A destroyed gate stays destroyed, and an unchanged status raises nothing.
				if (_status == status || _status == GateStatus.Destroyed)
				{
					return;
				}

				_status = status;
			}

			GateStatusChanged?.Invoke(this, EventArgs.Empty);
		}
	}
}
