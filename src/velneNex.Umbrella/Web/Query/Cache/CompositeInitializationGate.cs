using System;
using System.Linq;
using velneNex.Umbrella.Presentation;

namespace velneNex.Umbrella.Web.Query.Cache
{
	/// <summary>
	/// One gate made of several: open when all of them are open, destroyed as soon as one is
	/// destroyed, closed otherwise. Missing (null) gates are left out, and no gate at all is an
	/// open gate.
	/// </summary>
	public static class CompositeInitializationGate
	{
		public static IInitializationGate Build(params IInitializationGate[] gates)
		{
			var actualGates = (gates ?? new IInitializationGate[0]).Where(gate => gate != null).Distinct().ToArray();
			if (actualGates.Length == 1)
			{
				return actualGates[0];
			}

			return new Gate(actualGates);
		}

		private sealed class Gate : IInitializationGate
		{
			private readonly object _lock = new object();
			private readonly IInitializationGate[] _gates;
			private GateStatus _status;

			public Gate(IInitializationGate[] gates)
			{
				_gates = gates;
				_status = Combine();
				foreach (var gate in _gates)
				{
					gate.GateStatusChanged += OnInnerGateStatusChanged;
				}
			}

			public GateStatus Status
			{
				get
				{
					lock (_lock)
					{
						return _status;
					}
				}
			}

			public event EventHandler GateStatusChanged;

			private void OnInnerGateStatusChanged(object sender, EventArgs e)
			{
				GateStatus status;
				lock (_lock)
				{
					status = Combine();
					if (status == _status || _status == GateStatus.Destroyed)
					{
						return;
					}

					_status = status;
				}

				if (status == GateStatus.Destroyed)
				{
					// A destroyed gate never changes again: stop listening to the others.
					foreach (var gate in _gates)
					{
						gate.GateStatusChanged -= OnInnerGateStatusChanged;
					}
				}

				var handler = GateStatusChanged;
				if (handler != null)
				{
					handler(this, EventArgs.Empty);
				}
			}

			private GateStatus Combine()
			{
				var statuses = _gates.Select(gate => gate.Status).ToArray();
				if (statuses.Contains(GateStatus.Destroyed))
				{
					return GateStatus.Destroyed;
				}

				return statuses.All(status => status == GateStatus.Opened) ? GateStatus.Opened : GateStatus.Closed;
			}
		}
	}
}
