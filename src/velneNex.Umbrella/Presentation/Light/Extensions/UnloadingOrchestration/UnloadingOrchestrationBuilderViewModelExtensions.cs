/*
 * Gives each view model owner a single unloading orchestration builder, created on first use and
 * kept in the owner's volatile store. That builder is handed to a caller-supplied configuration
 * callback.
 */
using System;
using velneNex.Umbrella.Extensions;

namespace velneNex.Umbrella.Presentation.Light.Extensions.UnloadingOrchestration
{
	public static class UnloadingOrchestrationBuilderViewModelExtensions
	{
		private static string UnloadingOrchestrationBuilderKey = "UnloadingOrchestrationBuilderKey.Instance";
		public static IViewModelBuilder UnloadingOrchestration(this IViewModelBuilder builder, Func<IUnloadingOrchestrationBuilder, IUnloadingOrchestrationBuilder> selector)
		{
			UnloadingOrchestrationBuilder uBuilder = builder.GetUnloadingOrchestrationBuilder();
			selector(uBuilder);
			return builder;
		}

		private static UnloadingOrchestrationBuilder GetUnloadingOrchestrationBuilder(this IViewModelBuilder parentBuilder)
		{
			// The owner must implement IViewModelExtensionSource or the cast throws. The fixed key
			// keeps one builder per owner, so repeated configuration calls accumulate on it.
			return (UnloadingOrchestrationBuilder)((IViewModelExtensionSource)parentBuilder.Owner).VolatileStore.FindOrCreate(UnloadingOrchestrationBuilderKey, () =>
			{
				var newBuilder = new UnloadingOrchestrationBuilder(parentBuilder);
				// Build is registered as a build dependency only when the builder is first
				// created, not on later lookups.
				parentBuilder.RegisterBuildDependency(() => newBuilder.Build(), false);
				return newBuilder;
			});

		}
	}
}
