using System;
using System.Reactive.Concurrency;

namespace velneNex.Umbrella.Concurrency
{
	/// <summary>
	/// Static entry point to the application's default background scheduler. The application sets
	/// <see cref="Provider"/> once at start-up; <see cref="Default"/> then forwards to it.
	/// </summary>
	public static class Schedulers
	{
		private static volatile ISchedulersProvider _provider;

		/// <summary>
		/// The provider of the default schedulers; null until the application sets it.
		/// </summary>
		public static ISchedulersProvider Provider
		{
			get { return _provider; }
			set { _provider = value; }
		}

		/// <summary>
		/// The default background scheduler, read from <see cref="Provider"/> at each access so a
		/// provider set later is picked up.
		/// </summary>
		public static IScheduler Default
		{
			get
			{
				var provider = _provider;
				if (provider == null)
				{
					throw new InvalidOperationException("Schedulers.Default has not been initialized. Set Schedulers.Provider at start-up.");
				}

				return provider.Default;
			}
		}
	}
}
