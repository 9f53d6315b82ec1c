using System;
using System.Linq;

namespace velneNex.Umbrella.Presentation
{
	/// <summary>
	/// Combines initialization gates into one: it is closed while any of them is closed, destroyed
	/// once all of them are destroyed, and opened otherwise (a destroyed gate no longer holds the
	/// others back).
	/// </summary>
	public static class CompositeInitializationGate
	{
		/// <summary>
		/// Null gates are ignored; with a single gate left, that gate is returned as it is, and with
		/// none the result is always opened.
		/// </summary>
		public static IInitializationGate Build(params IInitializationGate[] gates)
		{
			var actualGates = (gates ?? new IInitializationGate[0]).Where(gate => gate != null).ToArray();

			return actualGates.Length == 1
				? actualGates[0]
				: new Composite(actualGates);
		}

		private sealed class Composite : IInitializationGate
		{
			private readonly IInitializationGate[] _gates;
			private EventHandler _statusChanged;

			public Composite(IInitializationGate[] gates)
			{
				_gates = gates;
			}

			public GateStatus Status
			{
				get
				{
					var statuses = _gates.Select(gate => gate.Status).ToArray();

					if (statuses.Any(status => status == GateStatus.Closed))
					{
						return GateStatus.Closed;
					}

					return statuses.Length > 0 && statuses.All(status => status == GateStatus.Destroyed)
						? GateStatus.Destroyed
						: GateStatus.Opened;
				}
			}

			public event EventHandler GateStatusChanged
			{
				add
				{
					lock (_gates)
					{
						if (_statusChanged == null)
						{
							foreach (var gate in _gates)
							{
								gate.GateStatusChanged += OnInnerStatusChanged;
							}
						}
						_statusChanged += value;
					}
				}
				remove
				{
					lock (_gates)
					{
						_statusChanged -= value;
						if (_statusChanged == null)
						{
							foreach (var gate in _gates)
							{
								gate.GateStatusChanged -= OnInnerStatusChanged;
							}
						}
					}
				}
			}

			private void OnInnerStatusChanged(object sender, EventArgs e)
			{
				_statusChanged?.Invoke(this, EventArgs.Empty);
			}
		}
	}
}
