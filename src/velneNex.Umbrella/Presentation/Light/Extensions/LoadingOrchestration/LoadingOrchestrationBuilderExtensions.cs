/*
 * Fluent methods configure a loading-orchestration builder and return the same builder for
 * chaining. Every strategy choice goes through AssignLoadingStrategy. That method disposes the
 * strategy being replaced and sets the new one on this builder. It also appends a child-builder
 * step that hands the same instance to each child view model's orchestration builder. The
 * strategy's lifetime is tied to the owner's Subscriptions.
 */
using velneNex.Umbrella.Extensions;
using System;
using System.Reactive.Subjects;

namespace velneNex.Umbrella.Presentation.Light.Extensions.LoadingOrchestration
{
	public static class LoadingOrchestrationBuilderExtensions
	{
		public static ILoadingOrchestrationBuilder AddCanLoadObserver(this ILoadingOrchestrationBuilder builder, ISubject<bool> observer)
		{
			// Subjects are only stored here; they receive values once the builder's Build
			// subscribes them.
			builder.Internal().CanLoadObservers.Add(observer);
			return builder;
		}

		public static ILoadingOrchestrationBuilder SequentialLoading(this ILoadingOrchestrationBuilder builder)
		{
			var orchestration = new SequentialLoadingOrchestrationStrategy();
			builder.Internal().AssignLoadingStrategy(orchestration);
			return builder;
		}

		public static ILoadingOrchestrationBuilder ActiveOnlyLoading(this ILoadingOrchestrationBuilder builder)
		{
			var orchestration = new ActiveOnlyLoadingOrchestrationStrategy();
			builder.Internal().AssignLoadingStrategy(orchestration);
			return builder;
		}

		/// <summary>
		/// The order of names is the order in which views are released; delay is the spacing
		/// between releases.
		/// </summary>
		public static ILoadingOrchestrationBuilder OrderedLoading(this ILoadingOrchestrationBuilder builder, TimeSpan delay, params string[] names)
		{
			var orchestration = new OrderedLoadingOrchestrationStrategy(delay, names);
			builder.Internal().AssignLoadingStrategy(orchestration);
			return builder;
		}

		public static ILoadingOrchestrationBuilder CustomLoading(this ILoadingOrchestrationBuilder builder, ILoadingOrchestrationStrategy strategy)
		{
			builder.Internal().AssignLoadingStrategy(strategy);
			return builder;
		}

		internal static void AssignLoadingStrategy(this ILoadingOrchestrationBuilder builder, ILoadingOrchestrationStrategy strategy)
		{
			// The strategy being replaced, if there is one, is disposed first.
			builder.LoadingStrategy.Maybe(previous => previous.Dispose());

			builder.Internal().LoadingStrategy = strategy;
			// Children get the parent's instance, not their own, so parent and children follow one
			// ordering.
			builder.ParentBuilder.Children(c => c.AppendViewModelBuilder(b => b.LoadingOrchestration(x =>
			{
				// The property is set directly, so children neither dispose a previous strategy
				// nor register this one again.
				x.Internal().LoadingStrategy = strategy;
				return x;
			})));

			// Only the parent's owner takes ownership of disposing the shared strategy.
			strategy.DisposeWith(builder.ParentBuilder.Owner.Subscriptions);
		}

		internal static ILoadingOrchestrationBuilderInternal Internal(this ILoadingOrchestrationBuilder builder)
		{
			// Every builder is assumed to implement the internal interface; otherwise the cast
			// throws InvalidCastException.
			return (ILoadingOrchestrationBuilderInternal)builder;
		}

	}
}
