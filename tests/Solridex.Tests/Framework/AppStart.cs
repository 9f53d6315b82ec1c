using System.Reactive.Concurrency;
using velneNex.Umbrella.Concurrency;

namespace Solridex.Tests.Framework
{
	/// <summary>
	/// The part of the program's start-up (Module.InitializeSchedulers) that the framework's static
	/// members read: the default background scheduler.
	/// </summary>
	public static class AppStart
	{
		public static void Schedulers()
		{
			if (velneNex.Umbrella.Concurrency.Schedulers.Provider == null)
			{
				velneNex.Umbrella.Concurrency.Schedulers.Provider = new DefaultSchedulersProvider(TaskPoolScheduler.Default);
			}
		}
	}
}
