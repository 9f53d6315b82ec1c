using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reflection;
using velneNex.Umbrella.Presentation.PageState;

namespace velneNex.Umbrella.Binding
{
	/// <summary>
	/// Exposes the current value of an observable enum state as conditions that can be bound:
	/// <c>source["Landscape"]</c> is true while the state is (or, for a flags enum, has) Landscape.
	/// A query may combine names with '|' (any of them) or '&amp;' (all of them), and a name may be
	/// negated with a leading '!'. Every query asked once is watched: when its value changes,
	/// <see cref="ConditionChanged"/> publishes the query and its new value, and PropertyChanged
	/// is raised for the indexer. Values are updated on the dispatcher scheduler.
	/// </summary>
	public class EnumObservableSource<T> : IEnumObservableSource, IDisposable
	{
		private readonly object _gate = new object();
		private readonly Dictionary<string, bool> _queries = new Dictionary<string, bool>(StringComparer.Ordinal);
		private readonly Subject<KeyValuePair<string, object>> _conditionChanged = new Subject<KeyValuePair<string, object>>();
		private readonly IDisposable _subscription;
		private readonly bool _isFlags = typeof(T).GetTypeInfo().IsDefined(typeof(FlagsAttribute), false);
		private T _current;

		public EnumObservableSource(Func<IObservable<T>> state, IScheduler dispatcher, IScheduler initScheduler = null)
		{
			if (state == null)
			{
				throw new ArgumentNullException(nameof(state));
			}
			if (dispatcher == null)
			{
				throw new ArgumentNullException(nameof(dispatcher));
			}

			var source = Observable.Defer(state);
			if (initScheduler != null)
			{
				source = source.SubscribeOn(initScheduler);
			}

			_subscription = source
				.ObserveOn(dispatcher)
				.Subscribe(OnState, _conditionChanged.OnError);
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public IObservable<KeyValuePair<string, object>> ConditionChanged => _conditionChanged;

		public object this[string query]
		{
			get
			{
				lock (_gate)
				{
					bool value;
					if (!_queries.TryGetValue(query, out value))
					{
						_queries[query] = value = Evaluate(query, _current);
					}
					return value;
				}
			}
		}

		public void Dispose()
		{
			_subscription.Dispose();
			_conditionChanged.OnCompleted();
			_conditionChanged.Dispose();
		}

		private void OnState(T state)
		{
			var changes = new List<KeyValuePair<string, object>>();

			lock (_gate)
			{
				_current = state;

				foreach (var query in _queries.Keys.ToArray())
				{
					var value = Evaluate(query, state);
					if (_queries[query] != value)
					{
						_queries[query] = value;
						changes.Add(new KeyValuePair<string, object>(query, value));
					}
				}
			}

			foreach (var change in changes)
			{
				_conditionChanged.OnNext(change);
			}

			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Item[]"));
		}

		private bool Evaluate(string query, T state)
		{
			if (string.IsNullOrWhiteSpace(query))
			{
				return false;
			}

			if (query.Contains("|"))
			{
				return query.Split('|').Any(part => Evaluate(part, state));
			}

			if (query.Contains("&"))
			{
				return query.Split('&').All(part => Evaluate(part, state));
			}

			var name = query.Trim();
			if (name.StartsWith("!", StringComparison.Ordinal))
			{
				return !Evaluate(name.Substring(1), state);
			}

			object parsed;
			if (!Enum.TryParse(typeof(T), name, true, out parsed))
			{
				return false;
			}

			if (_isFlags)
			{
				var flags = Convert.ToInt64(parsed);
				var current = Convert.ToInt64(state);
				return flags == 0 ? current == 0 : (current & flags) == flags;
			}

			return Equals(parsed, state);
		}
	}
}
