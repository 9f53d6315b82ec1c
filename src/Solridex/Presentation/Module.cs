/*
 * Registers the presentation layer's types in the container and sets process-wide defaults for
 * user commands and async value view models. Initialize first sets those static defaults, then
 * registers navigation types, then services. InitializeCore registers conversion support on its
 * own. Registration callbacks receive the container, so dependencies such as the resources service
 * are resolved only when an instance is requested.
 */
using velneNex.Umbrella;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Conversion;
using velneNex.Umbrella.Patterns.IoC;
using velneNex.Umbrella.Presentation.Activities;
using velneNex.Umbrella.Presentation.Activities.Building;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions;
using velneNex.Umbrella.Presentation.Light.Resources;
using velneNex.Umbrella.Services;
using velneNex.Umbrella.Services.Contract;
using Solridex.Presentation.Contracts;
using Solridex.Presentation.Services;

namespace Solridex.Presentation
{
	public class Module
	{
		#region Core Module

		public static void InitializeCore(Container container)
		{
			container.Register<IConversionExtensions>(c => new DefaultConversionExtensions());
		}

		#endregion

		public static void Initialize(Container container)
		{
			ConfigurePresentationLayer();
			InitializeNavigation(container);
			InitializeServices(container);
		}

		static void InitializeServices(Container container)
		{
			container.Register<ILicenseService>(c => new LicenseService(c.Resolve<IResourcesService>()));
		}

		static void ConfigurePresentationLayer()
		{
			// These are static assignments, so they affect every view model built after this call.
			DynamicPropertiesBuilderExtensions.UserCommandDefaultBehavior = new ViewModelBaseExtensions.UserCommandDefaultBehavior();

			AsyncValueViewModelProvider.AppendBuilder(provider => {
				provider.DefaultBuilder = ViewModelBaseExtensions.DefaultAvvmBehavior;
				return provider;
			});
		}

		static void InitializeNavigation(Container container)
		{
			container.Register<IActivityProvider>(c => new ActivityProvider());
			// The registry and view model factory are registered with method groups that take the
			// container, in the same way as the lambdas around them.
			container.Register<IViewActivityRegistry>(Activities.ViewActivities.BuildRegistry);
			container.Register<IViewModelFactory>(GlobalProperties.GetViewModelFactory);
			container.Register<IActivityLauncher>(c => new ActivityLauncher(c, Schedulers.Default));
		}
	}
}
