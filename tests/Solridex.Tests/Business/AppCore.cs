using System;
using System.Reactive.Concurrency;
using ApplicationFramework.Repositories;
using ApplicationFramework.Serialization;
using CommonServiceLocator;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Patterns.IoC;
using velneNex.Umbrella.Patterns.Serialization;
using velneNex.Umbrella.Web.Cache;
using velneNex.Umbrella.Web.Query;
using velneNex.Umbrella.Web.Query.Cache;
using Solridex.Business.Repositories;
using Solridex.Tests.Framework;

namespace Solridex.Tests.Business
{
	/// <summary>
	/// The core container as Module.GetCoreContainer builds it, for the part the business calls
	/// rest on: the serializers (Support.Module), the query layer and cache of
	/// Module.RegisterCoreServices, and the repositories of Business/Module.cs, which point at
	/// the server named by SOLRIDEX_SERVER. (Business.Module and Module do not build yet, so
	/// their registrations are made here as they write them.)
	/// </summary>
	public static class AppCore
	{
		public static Container Create()
		{
			AppStart.Schedulers();
			var core = new Container();
			ServiceLocator.SetLocatorProvider(() => core);
			var background = TaskPoolScheduler.Default;

			core.Register<ISerializer>("JsonSerializer", c => new JSonSerializer());
			core.Register<ICacheService>(c => new CacheService(background, background, background, new GenericSerializer()));
#pragma warning disable CS0618 // the program registers the legacy schedulers
			core.Register<ISchedulers>(new GenericSchedulers(e => { }, _ => background, _ => background));
#pragma warning restore CS0618
			Solridex.Support.Module.InitializeCore(core);

			// Business.Module.InitializeCore
			core.Register<IQueryCoordinator>(c => new QueryCoordinator());
			var server = Environment.GetEnvironmentVariable("SOLRIDEX_SERVER");
			core.Register<IRepository>("V4Repository", c => new CustomRepository(c, server));
			core.Register<IRepository>("V3AndV2Repository", c => new CustomRepository(c, server));
			core.Register<IRepositoryProvider>(c => new RepositoryProvider(c));
			core.Register<IQueryBuilderFactory>(c => new QueryBuilderFactory(c, background));
			QueryExecutionExtensions.UseNewHttpStack = true;
			QueryCacheExtensions.EnableEmptyObservable = true;
			return core;
		}
	}
}
