/*
 * Named counters and timed measures. Measure either takes the action to time or returns an
 * IDisposable. Increment and Decrement return a long, observables report one or all counters and
 * measures, and GenerateReport returns CounterReport entries.
 */
using System;
using velneNex.Umbrella.Patterns;

namespace velneNex.Umbrella.Services.Contract.Diagnostics
{
    public interface IPerformanceCountersService
    {
        bool IsEnabled { get; set; }

        IDisposable Measure(string name);

        void Measure(string name, Action action);

        void Reset();

        long Increment(string name);

        long Decrement(string name);

        IObservable<long> ObserveCounter(string name);

        IObservable<Tuple<string, long>> ObserveCounters();

        IObservable<TimeSpan> ObserveMeasure(string name);

        IObservable<Tuple<string, TimeSpan>> ObserveMeasures();

        CounterReport[] GenerateReport();
    }
}
