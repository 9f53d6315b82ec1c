/*
 * Fluent configuration of an unloading builder. One method installs a strategy that follows
 * loading orchestration, and the other replaces the control unloading provider. Both also push the
 * same setting into child view model builders.
 */
using System.Reactive.Linq;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light.Extensions.LoadingOrchestration;

namespace velneNex.Umbrella.Presentation.Light.Extensions.UnloadingOrchestration
{
	public static class UnloadingOrchestrationBuilderExtensions
	{
		public static IUnloadingOrchestrationBuilder UnloadBasedOnLoadingOrchestration(this IUnloadingOrchestrationBuilder builder)
		{
		
			// The loading strategy is fetched lazily through the parent builder each time
			// visibility is observed.
			var strategy = new UnloadBasedOnLoadingOrchestrationStrategy(
				() => builder.ParentBuilder.GetLoadingOrchestrationBuilder().LoadingStrategy);

			// Any strategy already set is disposed before it is replaced.
			builder.UnloadingStrategy.Maybe(previous => previous.Dispose());

			builder.Internal().UnloadingStrategy = strategy;
			// Children share this one strategy instance, but each observes it under its own view
			// name.
			builder.ParentBuilder.Children(c => c.AppendViewModelBuilder(b => b.UnloadingOrchestration(x =>
				{
					x.Internal().UnloadingStrategy = strategy;
					return x;
				})));

			// The strategy lives as long as the owner's subscriptions.
			strategy.DisposeWith(builder.ParentBuilder.Owner.Subscriptions);

			return builder;
		}
	
		public static IUnloadingOrchestrationBuilder ConfigureControlUnloadingProvider(this IUnloadingOrchestrationBuilder builder, IControlUnloadingProvider provider)
		{
			builder.Internal().ControlUnloadingProvider = provider;
			// apply to children
			builder.ParentBuilder.Children(child => child.AppendViewModelBuilder(b => b.UnloadingOrchestration(x =>
			{
				x.Internal().ControlUnloadingProvider = provider;
				return x;
			})));	
			return builder;
		}

		internal static IUnloadingOrchestrationBuilderInternal Internal(this IUnloadingOrchestrationBuilder builder)
		{
			// The cast only works for builders that also implement the internal interface, as
			// UnloadingOrchestrationBuilder does.
			return (IUnloadingOrchestrationBuilderInternal)builder;
		}
	}
}
