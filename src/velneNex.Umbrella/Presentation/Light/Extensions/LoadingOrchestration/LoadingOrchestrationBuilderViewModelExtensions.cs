/*
 * Reuses one loading-orchestration builder per view model by caching it in the owner's volatile
 * store under a fixed key. The first lookup creates the builder and registers its Build as a build
 * dependency of the parent. Repeated LoadingOrchestration calls then configure the same instance.
 */
using velneNex.Umbrella.Extensions;
using System;

namespace velneNex.Umbrella.Presentation.Light.Extensions.LoadingOrchestration
{
	public static class LoadingOrchestrationBuilderViewModelExtensions
	{
		private static string LoadingOrchestrationBuilderKey = "LoadingOrchestrationBuilderKey.Instance";

		internal static LoadingOrchestrationBuilder GetLoadingOrchestrationBuilder(this IViewModelBuilder parentBuilder)
		{
			return (LoadingOrchestrationBuilder)((IViewModelExtensionSource)parentBuilder.Owner).VolatileStore
				.FindOrCreate(LoadingOrchestrationBuilderKey,
					() =>
					{
						var newBuilder = new LoadingOrchestrationBuilder(parentBuilder);
						parentBuilder.RegisterBuildDependency(() => newBuilder.Build());
						return newBuilder;
					});
		}

		public static IViewModelBuilder LoadingOrchestration(this IViewModelBuilder builder, Func<ILoadingOrchestrationBuilder, ILoadingOrchestrationBuilder> selector)
		{
			var orhcestratorBuilder = builder.GetLoadingOrchestrationBuilder();
			// The selector's return value is ignored, so changes must be made on the builder
			// passed in.
			selector(orhcestratorBuilder);
			return builder;
		}
	}

}
