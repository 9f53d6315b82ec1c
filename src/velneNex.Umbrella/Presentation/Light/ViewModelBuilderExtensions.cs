/*
 * Extension methods for configuring a view-model builder fluently, each returning the same builder
 * so calls can be chained. The plain setters copy a value onto the builder. Loaded, Unloaded and
 * RegisterDisposable instead register a build dependency that schedules async work. That work
 * waits for the owner's view or produces a disposable, and every resulting subscription or
 * disposable is added to the owner's Subscriptions collection.
 */
using System;
using System.Reactive.Concurrency;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Collections;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using System.Reactive;
using System.Reactive.Linq;
// ReSharper disable UseNameofExpression

namespace velneNex.Umbrella.Presentation.Light
{
	public static class ViewModelBuilderExtensions
	{
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static IViewModelBuilder Name(this IViewModelBuilder builder, string name)
		{
			builder.Name = name;
			return builder;
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static IViewModelBuilder RaiseViewEvents(this IViewModelBuilder builder, bool enabled)
		{
			builder.RaiseViewEvents = enabled;
			return builder;
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static IViewModelBuilder Loaded(this IViewModelBuilder builder, Func<CancellationToken, Task> loadedAction)
		{
			// Adapts a handler that ignores the first-load flag to the two-argument overload.
			return builder.Loaded((ct, fl) => loadedAction(ct));
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static IViewModelBuilder Loaded(this IViewModelBuilder builder, LoadedAsyncActionHandler loadedAction)
		{
			builder.RegisterBuildDependency(() => Schedulers.Default.Schedule(async ct =>
			{
				var view = await builder.Owner.View;

				// Captured by the event handler below, so it persists across every Loaded event of
				// this view.
				var firstLoad = true;

				view.Loaded
					.SelectManyDisposePrevious(async (_, token) =>
					{
						// Read then clear: the first Loaded event passes true and every later one
						// passes false.
						var isFirstLoad = firstLoad;
						firstLoad = false;

						await loadedAction(token, isFirstLoad);

						return Unit.Default;
					})
					.Subscribe(
						_ => {},
						ex =>
						{
							// Errors raised by the handler are logged on the owner; the success
							// callback ignores the unit results.
							builder.Owner.Log().Error(ex);
						}).DisposeWith(builder.Owner.Subscriptions);
			}).DisposeWith(builder.Owner.Subscriptions), false);

			return builder;
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static IViewModelBuilder RegisterDisposable(this IViewModelBuilder builder, Func<CancellationToken, Task<IDisposable>> disposableSelector, IScheduler scheduler = null)
		{
			// A null scheduler falls back to Schedulers.Default.
			builder.RegisterBuildDependency(() => (scheduler ?? Schedulers.Default).Schedule(async ct =>
			{
				// The disposable is awaited inside the scheduled work, so it joins the owner's
				// Subscriptions only once the selector completes.
				builder.Owner.Subscriptions.Add(await disposableSelector(ct));
			}).DisposeWith(builder.Owner.Subscriptions), false);

			return builder;
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static IViewModelBuilder Unloaded(this IViewModelBuilder builder, Func<CancellationToken, Task> unloadedAction)
		{
			builder.RegisterBuildDependency(() => Schedulers.Default.Schedule(async ct =>
			{
				var view = await builder.Owner.View;

				view.Unloaded
					.SelectManyDisposePrevious(async (_, token) =>
					{
						// Unlike Loaded, no first-load flag is tracked here.
						await unloadedAction(token);

						return Unit.Default;
					})
					.Subscribe(
						_ => {},
						ex =>
						{
							builder.Owner.Log().Error(ex);
						}).DisposeWith(builder.Owner.Subscriptions);
			}).DisposeWith(builder.Owner.Subscriptions), false);

			return builder;
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static IViewModelBuilder PropertyStore(this IViewModelBuilder builder, SynchronizedDictionary<string, object> store)
		{
			builder.PropertyStore = store;
			return builder;
		}
	}
}
