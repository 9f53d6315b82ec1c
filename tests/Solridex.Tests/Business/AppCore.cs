using System;
using System.Reactive.Concurrency;
using ApplicationFramework.Concurrency;
using ApplicationFramework.Serialization;
using CommonServiceLocator;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Patterns.IoC;
using velneNex.Umbrella.Patterns.Serialization;
using velneNex.Umbrella.Services.Contract.Settings;
using velneNex.Umbrella.Services.Settings;
using velneNex.Umbrella.Web.Cache;
using Solridex.Tests.Framework;
using Windows.Storage;

namespace Solridex.Tests.Business
{
	/// <summary>
	/// The core container as Module.GetCoreContainer builds it (Module itself does not build yet):
	/// the schedulers, serializer, settings and cache that Module.InitializeSchedulers and
	/// RegisterCoreServices register, then the app's Support and Business modules, whose
	/// repositories point at the server named by SOLRIDEX_SERVER.
	/// </summary>
	public static class AppCore
	{
		public static Container Create()
		{
			AppStart.Schedulers();
			var core = new Container();
			ServiceLocator.SetLocatorProvider(() => core);
			Func<Container, IScheduler> background = c => c.Resolve<IBackgroundSchedulerProvider<SchedulerScope>>().GenericBackgroundProcessing();

			core.Register<IPriorityEventLoopScheduler>(c => new TaskPriorityEventLoopSchedulerBeta(e => { }, null, null, (ushort)Environment.ProcessorCount));
			core.Register<IBackgroundSchedulerProvider<SchedulerScope>>(c => new BackgroundSchedulerProvider<SchedulerScope>(
				c.Resolve<IPriorityEventLoopScheduler>(), scope => (byte)scope, scheduler => new CachePropagationScheduler(scheduler)));
#pragma warning disable CS0618 // the program registers the legacy schedulers
			core.Register<ISchedulers>(c => new GenericSchedulers(e => { }, _ => background(c), _ => background(c)));
#pragma warning restore CS0618
			core.Register<ISerializer>("JsonSerializer", c => new JSonSerializer());
			core.Register<ISettingsService<string>>(c => new SettingsService<string>(
				new ApplicationDataContainerSettingProvider(background(c), c.ResolveNamed<ISerializer>("JsonSerializer"), ApplicationData.Current.LocalSettings), background(c)));
			core.Register<ICacheService>(c => new CacheService(ThreadPoolScheduler.Instance, ThreadPoolScheduler.Instance, background(c), new GenericSerializer()));

			Solridex.Support.Module.InitializeCore(core);
			Solridex.Business.Module.InitializeCore(core);
			return core;
		}
	}
}
