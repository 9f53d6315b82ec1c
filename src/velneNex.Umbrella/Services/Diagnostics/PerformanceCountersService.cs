/*
 * Keeps named counters and timing statistics in two dictionaries under one lock, and publishes
 * each change on synchronized subjects after the lock is released. Measure returns a disposable
 * whose disposal stops the stopwatch and records the time, so a measure covers the span until
 * disposal. GenerateReport joins both dictionaries by name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using velneNex.Umbrella.Services.Contract.Diagnostics;

namespace velneNex.Umbrella.Services.Diagnostics
{
	/// <summary>
	/// In-memory performance counters. Counters (<see cref="Increment"/>/<see cref="Decrement"/>)
	/// always count; measures are timed only while <see cref="IsEnabled"/> is set (a disabled
	/// service still runs the measured actions). <see cref="Reset"/> clears both.
	/// </summary>
	public class PerformanceCountersService : IPerformanceCountersService
	{
		private readonly object _gate = new object();
		private readonly Dictionary<string, long> _counters = new Dictionary<string, long>(StringComparer.Ordinal);
		private readonly Dictionary<string, MeasureStatistics> _measures = new Dictionary<string, MeasureStatistics>(StringComparer.Ordinal);
		/// <summary>
		/// Synchronized so that notifications from threads updating at the same time reach
		/// observers one at a time.
		/// </summary>
		private readonly ISubject<Tuple<string, long>> _counterChanges = Subject.Synchronize(new Subject<Tuple<string, long>>());
		private readonly ISubject<Tuple<string, TimeSpan>> _measureChanges = Subject.Synchronize(new Subject<Tuple<string, TimeSpan>>());
		private volatile bool _isEnabled;

		public bool IsEnabled
		{
			get { return _isEnabled; }
			set { _isEnabled = value; }
		}

		public IDisposable Measure(string name)
		{
			// The enabled flag is read only when a measure starts, so turning it off mid-measure
			// still records that measure.
			if (!_isEnabled)
			{
				return Disposable.Empty;
			}

			var stopwatch = Stopwatch.StartNew();
			return Disposable.Create(() =>
			{
				stopwatch.Stop();
				AddMeasure(name, stopwatch.Elapsed);
			});
		}

		public void Measure(string name, Action action)
		{
			using (Measure(name))
			{
				action();
			}
		}

		/// <summary>
		/// Observers get no notification of a reset, and a counter observed afterwards starts again
		/// from 0.
		/// </summary>
		public void Reset()
		{
			lock (_gate)
			{
				_counters.Clear();
				_measures.Clear();
			}
		}

		public long Increment(string name)
		{
			return AddToCounter(name, 1);
		}

		public long Decrement(string name)
		{
			return AddToCounter(name, -1);
		}

		/// <summary>
		/// The counter's current value, then each new value.
		/// </summary>
		public IObservable<long> ObserveCounter(string name)
		{
			// Deferred so each subscriber gets the value at its own subscription, not at this
			// call; a name never counted starts with 0.
			return Observable.Defer(() =>
			{
				long current;
				lock (_gate)
				{
					_counters.TryGetValue(name, out current);
				}

				return _counterChanges
					.Where(change => change.Item1 == name)
					.Select(change => change.Item2)
					.StartWith(current);
			});
		}

		public IObservable<Tuple<string, long>> ObserveCounters()
		{
			return _counterChanges;
		}

		public IObservable<TimeSpan> ObserveMeasure(string name)
		{
			// Unlike ObserveCounter, this gives no starting value, only durations recorded after
			// subscription.
			return _measureChanges
				.Where(measure => measure.Item1 == name)
				.Select(measure => measure.Item2);
		}

		public IObservable<Tuple<string, TimeSpan>> ObserveMeasures()
		{
			return _measureChanges;
		}

		/// <summary>
		/// One line per name counted or measured, by name.
		/// </summary>
		public CounterReport[] GenerateReport()
		{
			lock (_gate)
			{
				return _counters.Keys
					.Union(_measures.Keys)
					.OrderBy(name => name, StringComparer.Ordinal)
					.Select(name =>
					{
						long value;
						MeasureStatistics statistics;
						_counters.TryGetValue(name, out value);
						_measures.TryGetValue(name, out statistics);

						// A name that was only measured reports Value 0; a name that was only
						// counted leaves the measure fields at their defaults.
						var report = new CounterReport { Name = name, Value = value };
						if (statistics != null)
						{
							report.Count = statistics.Count;
							report.Total = statistics.Total;
							// Count is at least 1 whenever statistics exist, and the integer
							// division drops the remainder, so 30 ticks over 4 measures averages 7
							// ticks.
							report.Average = TimeSpan.FromTicks(statistics.Total.Ticks / statistics.Count);
							report.Minimum = statistics.Minimum;
							report.Maximum = statistics.Maximum;
						}

						return report;
					})
					.ToArray();
			}
		}

		private long AddToCounter(string name, long delta)
		{
			long value;
			lock (_gate)
			{
				_counters.TryGetValue(name, out value);
				value += delta;
				_counters[name] = value;
			}

			// Published outside the lock with the value computed inside it, so two concurrent
			// increments from 0 publish 1 and 2, possibly in either order.
			_counterChanges.OnNext(Tuple.Create(name, value));
			return value;
		}

		private void AddMeasure(string name, TimeSpan duration)
		{
			lock (_gate)
			{
				MeasureStatistics statistics;
				if (!_measures.TryGetValue(name, out statistics))
				{
					// The first duration seeds both the minimum and the maximum, so the
					// comparisons below change them only for later durations.
					_measures[name] = statistics = new MeasureStatistics { Minimum = duration, Maximum = duration };
				}

				statistics.Count++;
				statistics.Total += duration;
				if (duration < statistics.Minimum)
				{
					statistics.Minimum = duration;
				}

				if (duration > statistics.Maximum)
				{
					statistics.Maximum = duration;
				}
			}

			_measureChanges.OnNext(Tuple.Create(name, duration));
		}

		private class MeasureStatistics
		{
			public long Count;
			public TimeSpan Total;
			public TimeSpan Minimum;
			public TimeSpan Maximum;
		}
	}
}
