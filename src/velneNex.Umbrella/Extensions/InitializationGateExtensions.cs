using System;
using System.Reactive.Linq;
using velneNex.Umbrella.Presentation;

namespace velneNex.Umbrella.Extensions
{
	/// <summary>
	/// Extensions to <see cref="IInitializationGate"/>.
	/// </summary>
	public static class InitializationGateExtensions
	{
		public static bool IsClosed(this IInitializationGate gate)
		{
			return gate.Status == GateStatus.Closed;
		}

		/// <summary>
		/// Runs the action once, as soon as the gate is opened: at once if it already is. A gate
		/// destroyed before opening never runs it.
		/// </summary>
		public static void OnOpened(this IInitializationGate gate, Action action)
		{
			var ran = 0;
			EventHandler handler = null;

			handler = (snd, e) =>
			{
				var status = gate.Status;
				if (status == GateStatus.Closed)
				{
					return;
				}

				gate.GateStatusChanged -= handler;

				if (status == GateStatus.Opened && System.Threading.Interlocked.Exchange(ref ran, 1) == 0)
				{
					action();
				}
			};

			gate.GateStatusChanged += handler;

			// Checked after subscribing, so an opening between the check and the subscription is
			// not missed.
			handler(gate, EventArgs.Empty);
		}

		/// <summary>
		/// Sends the status of the gate at subscription, then each change of it.
		/// </summary>
		public static IObservable<GateStatus> ToObservable(this IInitializationGate gate)
		{
			return Observable
				.Create<GateStatus>(observer =>
				{
					EventHandler handler = (snd, e) => observer.OnNext(gate.Status);

					gate.GateStatusChanged += handler;
					observer.OnNext(gate.Status);

					return () => gate.GateStatusChanged -= handler;
				})
				.DistinctUntilChanged();
		}

		/// <summary>
		/// A gate that starts with the given status, then is opened when the source sends true and
		/// closed when it sends false. It is destroyed when the source ends.
		/// </summary>
		public static IInitializationGate ToGate(this IObservable<bool> source, GateStatus initialStatus)
		{
			return new ObservableGate(source, initialStatus);
		}

		private sealed class ObservableGate : IInitializationGate
		{
			private GateStatus _status;

			public ObservableGate(IObservable<bool> source, GateStatus initialStatus)
			{
				_status = initialStatus;

				source.Subscribe(
					isOpened => SetStatus(isOpened ? GateStatus.Opened : GateStatus.Closed),
					e => SetStatus(GateStatus.Destroyed),
					() => SetStatus(GateStatus.Destroyed));
			}

			public GateStatus Status => _status;

			public event EventHandler GateStatusChanged;

			private void SetStatus(GateStatus status)
			{
				lock (this)
				{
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
}
