/*
 * Builds navigation requests fluently. The callback fills a builder, then NavigateToAsync passes
 * its back strategy, entity objects and string parameters to the controller and turns the returned
 * observable into a task.
 */
using System;
using System.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Presentation.Light;

namespace velneNex.Umbrella.Presentation.Navigation {

	public static class NavigationRequestBuilderExtensions {

		public static Task NavigateToAsync<TPage>(this INavigationController<TPage> controller, CancellationToken ct, TPage page, Action<INavigationRequestBuilder> builderAction) {
			NavigationRequestBuilder builder = new NavigationRequestBuilder();
			builderAction(builder);
			object entityParameters = builder.EntityParameters;
			// ToTask links the observable to ct, so cancelling the token cancels the returned
			// task.
			return controller.NavigateToAsync(page, builder.BackStrategy, entityParameters, builder.Parameters.ToArray()).ToTask(ct);
		}

		public static INavigationRequestBuilder AddEntityParam<T>(this INavigationRequestBuilder builder, string parameterName, T value, string valueId) {
			// The object goes to EntityParameters, and its id is stored as the string parameter
			// under the same name.
			builder.EntityParameters.Add(parameterName, value);
			builder.Parameters.Add(parameterName, valueId);
			return builder;
		}

		public static INavigationRequestBuilder AddParam(this INavigationRequestBuilder builder, string parameterName, string value) {
			builder.Parameters.Add(parameterName, value);
			return builder;
		}

		public static INavigationRequestBuilder WithBackStrategy(this INavigationRequestBuilder builder, BackStrategy strategy) {
			// A back strategy may be set only once per builder; a second call throws.
			if (builder.BackStrategy.HasValue) {
				throw new InvalidOperationException("Back strategy already defined");
			}
			builder.BackStrategy = strategy;
			return builder;
		}

	}
}
