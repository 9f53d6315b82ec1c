/*
 * Registers a deferred step on a view-model builder that lets the caller pull services from the
 * owner's service locator into out parameters. Each service is either resolved at once or through
 * a caching factory. The caller's callback is not run by Services itself; it is handed to
 * RegisterBuildDependency and runs whenever the builder executes its dependencies.
 */
namespace velneNex.Umbrella.Presentation.Light
{
	using System;
	using System.Runtime.CompilerServices;

	/// <remarks /> 
	public static class ServicesViewModelBuilderExtensions
	{
		/// <remarks /> 
		public static T Services<T>(this T builder, Func<IServiceReferenceBuilder, IServiceReferenceBuilder> serviceBuilder)
			where T : IViewModelBuilder
		{
			// Rejecting a null callback here makes the error surface at configuration time rather
			// than later during the build.
			if (serviceBuilder == null)
			{
				throw new ArgumentNullException("serviceBuilder");
			}

			// The owner's locator is read now, when Services is called, and the build step reuses
			// it.
			var sBuilder = new ServiceReferenceBuilder(builder.Owner);

			builder.RegisterBuildDependency(() => serviceBuilder(sBuilder), true);

			return builder;
		}

		private class ServiceReferenceBuilder : IServiceReferenceBuilder
		{
			private readonly CommonServiceLocator.IServiceLocator _serviceLocator;

			internal ServiceReferenceBuilder(IServiceLocatorProvider serviceLocatorProvider)
			{
				_serviceLocator = serviceLocatorProvider.ServiceLocator;
			}

			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			public IServiceReferenceBuilder Resolve<T>(out T fieldSetter, string name = null)
				where T : class
			{
				// A null name selects the unnamed registration; any other value, including an
				// empty string, is passed as a key.
				fieldSetter = name == null
					? _serviceLocator.GetInstance<T>()
					: _serviceLocator.GetInstance<T>(name);

				return this;
			}

			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			public IServiceReferenceBuilder Resolve<T>(out Func<T> lazyFieldSetter, string name = null)
				where T : class
			{
				T service = default(T);
				if (name == null)
				{
					// The closure shares the local service, so the first call resolves and caches
					// the instance and later calls return the cached one. If the locator returns
					// null, the next call tries again.
					lazyFieldSetter = () => service = service ?? _serviceLocator.GetInstance<T>();
				}
				else
				{
					lazyFieldSetter = () => service = service ?? _serviceLocator.GetInstance<T>(name);
				}

				return this;
			}
		}
	}
}
