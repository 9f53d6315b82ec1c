/*
 * Static front for an optional IPerformanceCountersService held in Service. Each member first
 * checks that Service is set and enabled. If it is not, the Measure overloads that return a scope
 * give null, and Increment and Decrement give null. The overloads taking an action still run it,
 * just unmeasured. Overloads taking a Func<string> build the name only when measuring is on.
 */
using System;

namespace velneNex.Umbrella.Services.Diagnostics
{
	public static class Performance
	{
		public static velneNex.Umbrella.Services.Contract.Diagnostics.IPerformanceCountersService Service { get; set; }

		public static IDisposable Measure(string name)
		{
			if (Service != null && Service.IsEnabled)
			{
				return Service.Measure(name);
			}

			return null;
		}

		public static IDisposable Measure(Func<string> name)
		{
			if (Service != null && Service.IsEnabled)
			{
				return Service.Measure(name());
			}

			return null;
		}

		public static void Measure(string name, Action action)
		{
			if (Service != null && Service.IsEnabled)
			{
				Service.Measure(name, action);
			}
			else
			{
				action();
			}
		}

		public static void Measure(Func<string> name, Action action)
		{
			if (Service != null && Service.IsEnabled)
			{
				Service.Measure(name(), action);
			}
			else
			{
				action();
			}
		}

		public static T Measure<T>(string name, Func<T> action)
		{
			if (Service != null && Service.IsEnabled)
			{
				// Service.Measure takes an Action, so the result is passed out through this
				// captured local.
				T result = default(T);
				Service.Measure(name, () => result = action.Invoke());
				return result;
			}

			return action.Invoke();
		}

		public static T Measure<T>(Func<string> name, Func<T> action)
		{
			if (Service != null && Service.IsEnabled)
			{
				T result = default(T);
				Service.Measure(name(), () => result = action.Invoke());
				return result;
			}

			return action();
		}

		public static IDisposable Count(string name)
		{
			if (Service != null && Service.IsEnabled)
			{
				// Increments now and returns a scope that decrements on dispose, reading Service
				// again at that time.
				Service.Increment(name);
				return Actions.ToDisposable(() => Service.Decrement(name));
			}

			return null;
		}

		public static long? Increment(string name)
		{
			if (Service != null && Service.IsEnabled)
			{
				return Service.Increment(name);
			}

			return null;
		}

		public static long? Decrement(string name)
		{
			if (Service != null && Service.IsEnabled)
			{
				return Service.Decrement(name);
			}

			return null;
		}

		public static bool IsEnabled
		{
			get { return Service != null && Service.IsEnabled; }
			set
			{
				// Enabling requires a service, while reading IsEnabled just reports false when
				// there is none.
				if (Service == null)
				{
					throw new InvalidOperationException("Service is null, cannot be set to Enabled.");
				}

				Service.IsEnabled = value;
			}
		}
	}
}
