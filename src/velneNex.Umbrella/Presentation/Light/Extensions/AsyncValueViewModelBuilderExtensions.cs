using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Web;
using System.Threading;
using velneNex.Umbrella.Web.Query.Cache;
using System.ComponentModel;

// ReSharper disable RedundantTypeArgumentsOfMethod
// ReSharper disable RedundantArgumentDefaultValue

namespace velneNex.Umbrella.Presentation.Light.Extensions
{
	/// <summary>
	/// Extensions methods to ease the contruction of an <see cref="AsyncValueViewModel{TValue,TResult}"/>.
	/// </summary>
	public static class AsyncValueViewModelBuilderExtensions
	{
		/// <summary>
		/// Defines an empty predicate.
		/// </summary>
		/// <param name="builder">A builder.</param>
		/// <param name="predicate">An empty predicate that is used to determine of the result delivered by the source is considered "empty".</param>
		/// <returns>The current instance of the builder.</returns>
		/// <typeparam name="TSource">The type of the value.</typeparam>
		/// <typeparam name="TResult">The type of the result.</typeparam>
		public static IAsyncValueViewModelBuilder<TSource, TResult> IsEmptySelector<TSource, TResult>(
			this IAsyncValueViewModelBuilder<TSource, TResult> builder,
			Func<TResult, bool> predicate
		)
			where TSource : class
		{
			builder.EmptyPredicate = predicate;

			return builder;
		}

		/// <summary>
		/// Defines that the generated view model will be empty when the value is null or doesn't contains any element.
		/// </summary>
		/// <param name="builder">A builder.</param>
		/// <returns>The current instance of the builder.</returns>
		/// <typeparam name="TSource">The type of the value.</typeparam>
		/// <typeparam name="TResult">The type of the result.</typeparam>
		public static IAsyncValueViewModelBuilder<TSource, TResult> IsEmptyFromEnumerable<TSource, TResult>(
			this IAsyncValueViewModelBuilder<TSource, TResult> builder
		)
			where TSource : class
			where TResult : IEnumerable
		{
			// A null result is empty; otherwise Any stops at the first element, so only one item
			// is enumerated.
			builder.EmptyPredicate = x => x == null || !x.Cast<object>().Any();

			return builder;
		}

		/// <summary>
		/// Defines that the generated view model will be empty when the value is null, or is an empty enumerable
		/// </summary>
		/// <param name="builder">A builder.</param>
		/// <returns>The current instance of the builder.</returns>
		public static IAsyncValueViewModelBuilder IsEmptyFromNullResultOrEmptyEnumerable(
			this IAsyncValueViewModelBuilder builder
		)
		{
			// Results that are not null and not IEnumerable are never considered empty by this
			// predicate.
			builder.EmptyPredicate = x => x == null
			                              || (x is IEnumerable && !((IEnumerable) x).Cast<object>().Any());

			return builder;
		}

		/// <summary>
		/// Defines the source for the value.
		/// </summary>
		/// <param name="builder">A builder.</param>
		/// <param name="sourceFactory">The factory to use to obtain the value.</param>
		/// <returns>The current instance of the builder.</returns>
		/// <typeparam name="TSource">The type of the value.</typeparam>
		/// <typeparam name="TResult">The type of the result.</typeparam>
		public static IAsyncValueViewModelBuilder<TSource, TResult> Source<TSource, TResult>(
			this IAsyncValueViewModelBuilder<TSource, TResult> builder,
			Func<IAsyncValue<TSource>> sourceFactory
		)
			where TSource : class
		{
			// The factory argument is ignored because this source does not depend on another view
			// model.
			builder.AsyncValueFactory = _ => sourceFactory();

			return builder;
		}

		/// <summary>
		/// Defines the source for the value that depends on a <see cref="IAsyncValueViewModel"/> for its creation.
		/// </summary>
		/// <param name="builder">A builder.</param>
		/// <param name="dependency">IAsyncValueViewModel that the current instance must synchronize with.</param>
		/// <param name="sourceFactory">The factory to use to obtain the value.</param>
		/// <returns>The current instance of the builder.</returns>
		/// <typeparam name="TSource">The type of the value.</typeparam>
		/// <typeparam name="TResult">The type of the result.</typeparam>
		/// <typeparam name="TParam">The type of the value held by <see cref="dependency"/>.</typeparam>
		public static IAsyncValueViewModelBuilder<TSource, TResult> DependentSource<TSource, TResult, TParam>(
			this IAsyncValueViewModelBuilder<TSource, TResult> builder,
			IAsyncValueViewModel<TParam> dependency,
			Func<TParam, IAsyncValue<TSource>> sourceFactory
		)
			where TSource : class
		{
			builder.Dependency = dependency;
			// The dependency's value arrives as object and is cast to TParam; a dependency of
			// another value type throws InvalidCastException here.
			builder.AsyncValueFactory = o => sourceFactory((TParam) o);

			return builder;
		}

		/// <summary>
		/// Defines the source for the value from a remote service.
		/// </summary>
		/// <param name="builder">A builder.</param>
		/// <param name="source">The factory to use to obtain the value.</param>
		/// <returns>The current instance of the builder.</returns>
		/// <typeparam name="TSource">The type of the value.</typeparam>
		/// <typeparam name="TResult">The type of the result.</typeparam>
		public static IAsyncValueViewModelBuilder<TSource, TResult> Execute<TSource, TResult>(
			this IAsyncValueViewModelBuilder<TSource, TResult> builder,
			Func<IAsyncValue<TSource>> source
		)
			where TSource : class
		{
			builder.AsyncValueFactory = _ => source();

			return builder;
		}

		/// <summary>
		/// Defines the source for the value from a remote service.
		/// </summary>
		/// <param name="builder">A builder.</param>
		/// <param name="source">A factory to obtain a task that provides the value.</param>
		/// <returns>The current instance of the builder.</returns>
		/// <typeparam name="TSource">The type of the value.</typeparam>
		/// <typeparam name="TResult">The type of the result.</typeparam>
		public static IAsyncValueViewModelBuilder<TSource, TResult> Execute<TSource, TResult>(
			this IAsyncValueViewModelBuilder<TSource, TResult> builder,
			Func<CancellationToken, Task<TSource>> source
		)
			where TSource : class
		{
			// A null scheduler is passed, leaving the notification scheduler choice to
			// AsyncValue.FromTask.
			builder.AsyncValueFactory = _ => AsyncValue.FromTask(source, null);

			return builder;
		}

		/// <summary>
		/// Defines the source for the value from a remote service.
		/// </summary>
		/// <param name="builder">A builder.</param>
		/// <param name="source">A factory to obtain a task that provides the value.</param>
		/// <param name="scheduler">The scheduler on which observers are notified.</param>
		/// <returns>The current instance of the builder.</returns>
		/// <typeparam name="TSource">The type of the value.</typeparam>
		/// <typeparam name="TResult">The type of the result.</typeparam>
		public static IAsyncValueViewModelBuilder<TSource, TResult> Execute<TSource, TResult>(
			this IAsyncValueViewModelBuilder<TSource, TResult> builder,
			Func<CancellationToken, Task<TSource>> source,
			IScheduler scheduler
		)
			where TSource : class
		{
			builder.AsyncValueFactory = _ => AsyncValue.FromTask(source, scheduler);

			return builder;
		}

		/// <summary>
		/// Defines the source for the value from a remote service.
		/// </summary>
		/// <param name="builder">A builder.</param>
		/// <param name="source">A factory to obtain a task that provides the value.</param>
		/// <returns>The current instance of the builder.</returns>
		/// <typeparam name="TSource">The type of the value.</typeparam>
		/// <typeparam name="TResult">The type of the result.</typeparam>
		[Legacy("NV0047"), EditorBrowsable(EditorBrowsableState.Never)]
		public static IAsyncValueViewModelBuilder<TSource, TResult> Execute<TSource, TResult>(
			this IAsyncValueViewModelBuilder<TSource, TResult> builder,
			Func<Task<TSource>> source
		)
			where TSource : class
		{
			builder.AsyncValueFactory = _ => AsyncValue.FromAsync(source, null);

			return builder;
		}

		/// <summary>
		/// Defines the source for the value from a remote service.
		/// </summary>
		/// <param name="builder">A builder.</param>
		/// <param name="source">A factory to obtain a task that provides the value.</param>
		/// <param name="scheduler">The scheduler on which observers are notified.</param>
		/// <returns>The current instance of the builder.</returns>
		/// <typeparam name="TSource">The type of the value.</typeparam>
		/// <typeparam name="TResult">The type of the result.</typeparam>
		[Legacy("NV0047"), EditorBrowsable(EditorBrowsableState.Never)]
		public static IAsyncValueViewModelBuilder<TSource, TResult> Execute<TSource, TResult>(
			this IAsyncValueViewModelBuilder<TSource, TResult> builder,
			Func<Task<TSource>> source,
			IScheduler scheduler
		)
			where TSource : class
		{
			// The extra lambda wraps source so it is called anew on each fetch rather than
			// captured once.
			builder.AsyncValueFactory = _ => AsyncValue.FromAsync(() => source(), scheduler);

			return builder;
		}

		/// <summary>
		/// Defines the source for the value from a remote service that depends on a property.
		/// </summary>
		/// <param name="builder">A builder.</param>
		/// <param name="property">The IDynamicProperty that the current instance must synchronize with.</param>
		/// <param name="sourceFactory"></param>
		/// <returns>The current instance of the builder.</returns>
		/// <typeparam name="TSource">The type of the value.</typeparam>
		/// <typeparam name="TResult">The type of the result.</typeparam>
		/// <typeparam name="TProp">The type of the value held by <see cref="IDynamicProperty{T}"/></typeparam>
		public static IAsyncValueViewModelBuilder<TSource, TResult> Execute<TSource, TResult, TProp>(
			this IAsyncValueViewModelBuilder<TSource, TResult> builder,
			IDynamicProperty<TProp> property,
			Func<TProp, IAsyncValue<TSource>> sourceFactory
		)
			where TSource : class
		{
			// The property value is read each time the factory runs, so every fetch uses the
			// property's current value.
			return builder.Execute(() => property.GetValue().SelectValue(sourceFactory));
		}

		/// <summary>
		/// Defines the source for the value from a remote service that depends on a property.
		/// </summary>
		/// <param name="builder">A builder.</param>
		/// <param name="property1">The IDynamicProperty that the current instance must synchronize with.</param>
		/// <param name="property2">The IDynamicProperty that the current instance must synchronize with.</param>
		/// <param name="sourceFactory"></param>
		/// <returns>The current instance of the builder.</returns>
		/// <typeparam name="TSource">The type of the value.</typeparam>
		/// <typeparam name="TResult">The type of the result.</typeparam>
		/// <typeparam name="TProp1">The type of the value held by <see cref="property1"/></typeparam>
		/// <typeparam name="TProp2">The type of the value held by <see cref="property2"/></typeparam>
		public static IAsyncValueViewModelBuilder<TSource, TResult> Execute<TSource, TResult, TProp1, TProp2>(
			this IAsyncValueViewModelBuilder<TSource, TResult> builder,
			IDynamicProperty<TProp1> property1,
			IDynamicProperty<TProp2> property2,
			Func<TProp1, TProp2, IAsyncValue<TSource>> sourceFactory)
			where TSource : class
		{
			// Zip pairs the n-th values of both properties, so a value is produced only once each
			// property has delivered one; SelectMany then flattens the inner async value.
			return builder.Execute(() =>
				property1.GetValue().Zip(property2.GetValue(), (prop1, prop2) => sourceFactory(prop1, prop2))
					.SelectMany(s => s)
					.AsAsyncValue());
		}

		/// <summary>
		/// Defines the source for the value from a remote service that depends on a property.
		/// </summary>
		/// <param name="builder">A builder.</param>
		/// <param name="property1">The IDynamicProperty that the current instance must synchronize with.</param>
		/// <param name="property2">The IDynamicProperty that the current instance must synchronize with.</param>
		/// <param name="property3">The IDynamicProperty that the current instance must synchronize with.</param>
		/// <param name="sourceFactory"></param>
		/// <returns>The current instance of the builder.</returns>
		/// <typeparam name="TSource">The type of the value.</typeparam>
		/// <typeparam name="TResult">The type of the result.</typeparam>
		/// <typeparam name="TProp1">The type of the value held by <see cref="property1"/></typeparam>
		/// <typeparam name="TProp2">The type of the value held by <see cref="property2"/></typeparam>
		/// <typeparam name="TProp3">The type of the value held by <see cref="property3"/></typeparam>
		public static IAsyncValueViewModelBuilder<TSource, TResult> Execute<TSource, TResult, TProp1, TProp2, TProp3>(
			this IAsyncValueViewModelBuilder<TSource, TResult> builder,
			IDynamicProperty<TProp1> property1,
			IDynamicProperty<TProp2> property2,
			IDynamicProperty<TProp3> property3,
			Func<TProp1, TProp2, TProp3, IAsyncValue<TSource>> sourceFactory)
			where TSource : class
		{
			// Same pairing as the two-property overload: all three properties must each supply a
			// value before the factory is called.
			return builder.Execute(() =>
				property1.GetValue()
					.Zip(property2.GetValue(), property3.GetValue(),
						(prop1, prop2, prop3) => sourceFactory(prop1, prop2, prop3))
					.SelectMany(s => s)
					.AsAsyncValue());
		}

		/// <summary>
		/// Defines the <see cref="velneNex.Umbrella.Web.Query.Cache.CachePolicy"/> that indicates how the fetch commands hould be cached.
		/// </summary>
		/// <param name="builder">The builder to configure.</param>
		/// <param name="policy">The policy to use.</param>
		/// <param name="ttl">The time to live of <see cref="policy"/> when the fetch command is raised.</param>
		public static TBuilder FetchCommandCachePolicy<TBuilder>(
			this TBuilder builder,
			CachePolicy policy, TimeSpan? ttl = null)
			where TBuilder : IAsyncValueViewModelBuilder
		{
			// A null ttl is stored as is; the fetch command then uses the policy without a time to
			// live.
			builder.FetchCommandCachePolicy = policy;
			builder.FetchCommandCacheTtl = ttl;

			return builder;
		}

		/// <summary>
		/// Defines the <see cref="CachePolicy"/> used when <see cref="IAsyncValueCommands.RefreshCommand">RefreshCommand</see> is raised.
		/// </summary>
		/// <param name="builder">The builder to configure.</param>
		/// <param name="policy">The policy to use.</param>
		/// <param name="ttl">The time to live of <see cref="policy"/> when the refresh command is raised.</param>
		public static TBuilder RefreshCachePolicy<TBuilder>(
			this TBuilder builder,
			CachePolicy policy, TimeSpan? ttl = null)
			where TBuilder : IAsyncValueViewModelBuilder
		{
			builder.RefreshCachePolicy = policy;
			builder.RefreshCacheTtl = ttl;

			return builder;
		}

		/// <summary>
		/// Defines if an error occured when a value is already present, the error must be displayed. Otherwise, the error is
		/// not displayed.
		/// </summary>
		/// <param name="builder">The builder to configure.</param>
		public static TBuilder ShowErrorWhenValuePresent<TBuilder>(this TBuilder builder)
			where TBuilder : IAsyncValueViewModelBuilder
		{
			builder.ShowErrorWhenValuePresent = true;

			return builder;
		}

		/// <summary>
		/// Defines an intermediate value that is display until the <see cref="velneNex.Umbrella.Presentation.Light.IAsyncValueViewModel{TValue,TViewModel}"/> is 
		/// not loaded from the source or the cache.
		/// </summary>
		/// <param name="builder">A builder.</param>
		/// <param name="startingDataSelector">A selector that return the starting value.</param>
		/// /// <param name="isFinal">Indicates if the starting data is the final value that will be displayed. In this case, <paramref name="startingDataSelector"/> is called only once when the view model is first entererd in a 'loading' state</param>
		/// <returns>The current instance of the builder.</returns>
		/// <typeparam name="TSource">The type of the value.</typeparam>
		/// <typeparam name="TResult">The type of the model generated by the <see cref="ToResult"/>.</typeparam>
		public static IAsyncValueViewModelBuilder<TSource, TResult> StartingData<TSource, TResult>(
			this IAsyncValueViewModelBuilder<TSource, TResult> builder,
			Func<TSource> startingDataSelector,
			bool isFinal = false
		) where TSource : class
		{
			builder.StartingDataSelector = startingDataSelector;
			builder.StartingDataIsFinal = isFinal;

			return builder;
		}

		/// <summary>
		/// Defines the belavior to execute to populate the async value view model when it is first subscribed to.
		/// </summary>
		/// <param name="builder">The builder to configure.</param>
		/// <param name="delay">
		/// Defines the delay of the automatic fetch.  <see cref="velneNex.Umbrella.Presentation.Light.IAsyncValueViewModel{TValue,TViewModel}"/> will start the
		/// fecth operation after this delay expires.
		/// </param>
		public static TBuilder AutoFetch<TBuilder>(this TBuilder builder, TimeSpan delay)
			where TBuilder : IAsyncValueViewModelBuilder
		{
			builder.AutoFetchDelay = delay;

			return builder;
		}

		/// <summary>
		/// Defines that the belavior to execute to populate the async value view model when it is first subscribed to is
		/// manual. The auto refresh will be disabled.
		/// </summary>
		/// <param name="builder">The builder to configure.</param>
		public static TBuilder ManualRefresh<TBuilder>(this TBuilder builder)
			where TBuilder : IAsyncValueViewModelBuilder
		{
			// Null is the value that marks the automatic fetch as disabled.
			builder.AutoFetchDelay = null;

			return builder;
		}

		/// <summary>
		/// Defines the result of a view model.
		/// </summary>
		/// <param name="builder">A builder.</param>
		/// <param name="toResult">The factory to use to create the result of the view model.</param>
		/// <returns>The current instance of the builder.</returns>
		/// <typeparam name="TSource">The type of the value.</typeparam>
		/// <typeparam name="TResult">The type of the result</typeparam>
		public static IAsyncValueViewModelBuilder<TSource, TResult> Select<TSource, TResult>(
			this IAsyncValueViewModelBuilder<TSource, TResult> builder,
			Func<TSource, TResult> toResult
		)
			where TSource : class
		{
			builder.ToResult = toResult;

			return builder;
		}

		/// <summary>
		/// Defines the <see cref="velneNex.Umbrella.Extensions.IInitializationGate"/> that controls when the async value view model should start its operations.
		/// </summary>
		/// <param name="builder">The builder to configure.</param>
		/// <param name="gate">The gate to use.</param>
		/// <remarks>Setting null value is not recommended. Use <see cref="WaitForViewLoaded{TBuilder}(TBuilder,bool)"/> instead.</remarks>
		public static TBuilder Gate<TBuilder>(this TBuilder builder, IInitializationGate gate)
			where TBuilder : IAsyncValueViewModelBuilder
		{
			// Null is redirected to WaitForViewLoaded(false) rather than being added, so the gate
			// list never contains null.
			if (gate == null)
			{
				// The warning is emitted only when debug logging is enabled, even though it is
				// logged at warning level.
				if (builder.Log().IsDebugEnabled)
				{
					builder.Log().Warn("The Gate(null) directive is deprecated. Use WaitForViewLoaded(false) instead.");
				}
				builder.WaitForViewLoaded(false);
			}
			else
			{
				// Gates accumulate; each call adds one more gate instead of replacing earlier
				// ones.
				builder.InitGates.Add(gate);
			}

			return builder;
		}

		/// <summary>
		/// Defines the <see cref="velneNex.Umbrella.Extensions.IInitializationGate"/> that controls when the async value view model should start its operations.
		/// </summary>
		/// <param name="builder">The builder to configure.</param>
		/// <param name="initalState">The initial state of the gate.</param>
		/// <param name="source">Controls when the gate should open/close.</param>
		public static TBuilder Gate<TBuilder>(this TBuilder builder, GateStatus initalState, IObservable<bool> source)     
			where TBuilder : IAsyncValueViewModelBuilder
		{
			builder.InitGates.Add(source.ToGate(initalState));

			return builder;
		}

		/// <summary>
		/// Defines is cached data should be used when the value is loaded the first time. If set to true and cached data is present, it will be
		/// used as the first value you get from the <see cref="velneNex.Umbrella.Presentation.Light.IAsyncValueViewModel{TValue,TViewModel}"/>. Then, a verification
		/// will be done to ensure if the same patch should be loaded from the cache.
		/// </summary>
		/// <param name="builder">The builder to configure.</param>
		/// <param name="startFromCache"> If  <c>true</c>, use the cache to populate the <see cref="velneNex.Umbrella.Presentation.Light.IAsyncValueViewModel{TValue,TViewModel}"/> the first time it is
		/// exposed. Else, we query remote service for the data.</param>
		public static TBuilder StartFromCache<TBuilder>(this TBuilder builder, bool startFromCache = true)
			where TBuilder : IAsyncValueViewModelBuilder
		{
			builder.StartFromCache = startFromCache;

			return builder;
		}

		/// <summary>
		/// Defines that the remote service is used to fill the <see cref="IAsyncValueViewModel{TValue,TViewModel}"/> the first time it is started. No
		/// cache data is used.
		/// </summary>
		/// <param name="builder">The builder to configure.</param>
		public static TBuilder NoCache<TBuilder>(this TBuilder builder)
			where TBuilder : IAsyncValueViewModelBuilder
		{
			builder.StartFromCache = false;

			return builder;
		}

		/// <summary>
		/// Defines the cache only strategy.
		/// </summary>
		/// <param name="builder">The builder to configure.</param>
		/// <param name="maxAge">If not null, defines the maximum authorized age for the cache data.</param>
		public static TBuilder CacheOnlyMaxAge<TBuilder>(this TBuilder builder, TimeSpan? maxAge)
			where TBuilder : IAsyncValueViewModelBuilder
		{
			builder.CacheOnlyMaxAge = maxAge;

			return builder;
		}

		/// <summary>
		/// Defines the delay of the automatic refresh. The <see cref="velneNex.Umbrella.Presentation.Light.IAsyncValueViewModel{TValue,TViewModel}"/> will start the
		/// refresh policy to get new data after this delay.
		/// </summary>
		/// <param name="builder">The builder to configure.</param>
		/// <param name="delay">
		/// A value greater than zero indicates the automatic refresh must be done. Negative or zero value
		/// disable this behavior.
		/// </param>
		public static TBuilder AutoRefresh<TBuilder>(this TBuilder builder, TimeSpan? delay)
			where TBuilder : IAsyncValueViewModelBuilder
		{
			builder.AutoRefreshDelay = delay;

			return builder;
		}

		/// <summary>
		/// Defines a source that raises refresh calls at specific times.
		/// </summary>
		/// <param name="builder">The builder to configure.</param>
		/// <param name="source">A factory to create observables that raise the refresh calls of the current instance.</param>
		/// <param name="policy">If not null, defines the <see cref="CachePolicy"/> that indicates how the Refresh calls should be cached.</param>
		/// <param name="ttl">The time to live of <paramref name="policy"/> when the trigger raises.</param>
		public static TBuilder RefreshTrigger<TBuilder>(
			this TBuilder builder,
			Func<IObservable<Unit>> source,
			CachePolicy? policy = null,
			TimeSpan? ttl = null)
			where TBuilder : IAsyncValueViewModelBuilder
		{
			// The view model argument is discarded since this source does not use the instance.
			builder.RefreshTriggerFactories.Add(new RefreshTriggerRegistration(_ => source(), policy, ttl));

			return builder;
		}

		/// <summary>
		/// Defines a source that raises refresh calls at specific times.
		/// </summary>
		/// <param name="builder">The builder to configure.</param>
		/// <param name="source">A factory to create observables that raise the refresh calls of the current instance.</param>
		/// <param name="policy">If not null, defines the <see cref="CachePolicy"/> that indicates how the Refresh calls should be cached.</param>
		/// <param name="ttl">The time to live of <paramref name="policy"/> when the trigger raises.</param>
		/// <typeparam name="TSource">The type of the value.</typeparam>
		/// <typeparam name="TResult">The type of the result</typeparam>
		public static IAsyncValueViewModelBuilder<TSource, TResult> RefreshTrigger<TSource, TResult>(
			this IAsyncValueViewModelBuilder<TSource, TResult> builder,
			Func<IAsyncValueViewModel<TResult>, IObservable<Unit>> source,
			CachePolicy? policy = null,
			TimeSpan? ttl = null)
			where TSource : class
		{
			// The cast assumes the registration is only invoked with an IAsyncValueViewModel of
			// TResult; another instance throws InvalidCastException.
			builder.RefreshTriggerFactories.Add(
				new RefreshTriggerRegistration(avvm => source((IAsyncValueViewModel<TResult>) avvm), policy, ttl));

			return builder;
		}

		/// <summary>
		/// Defines a source that raises refresh calls at specific times.
		/// </summary>
		/// <param name="builder">The builder to configure.</param>
		/// <param name="source">A factory to create observables that raise the refresh calls of the current instance.</param>
		/// <param name="policy">If not null, defines the <see cref="CachePolicy"/> that indicates how the Refresh calls should be cached.</param>
		/// <param name="ttl">The time to live of <paramref name="policy"/> when the trigger raises.</param>
		public static TBuilder RefreshTrigger<TBuilder>(
			this TBuilder builder,
			Func<IAsyncValueViewModel, IObservable<Unit>> source,
			CachePolicy? policy = null,
			TimeSpan? ttl = null)
			where TBuilder : IAsyncValueViewModelBuilder
		{
			builder.RefreshTriggerFactories.Add(new RefreshTriggerRegistration(source, policy, ttl));

			return builder;
		}

		/// <summary>
		/// Defines a 'refresh trigger' based on the value held by the specified dynamic property.
		/// </summary>
		/// <param name="builder">The builder to configure.</param>
		/// <param name="property">The dynamic property that will observed to know when we need to refresh the data.</param>
		/// <param name="cachePolicy">If not null, defines the <see cref="CachePolicy"/> that indicates how the Refresh calls should be cached.</param>
		/// <param name="ttl">The time to live of <paramref name="cachePolicy"/> when the trigger raises.</param>
		public static TBuilder RefreshTrigger<TBuilder>(
			this TBuilder builder,
			IDynamicProperty property,
			CachePolicy? cachePolicy = null,
			TimeSpan? ttl = null)
			where TBuilder : IAsyncValueViewModelBuilder
		{
			// Skip(1) drops the property's first value, so only later changes cause a refresh.
			return builder.RefreshTrigger(() => property.Value.Skip(1).SelectUnit(), cachePolicy, ttl);
		}

		/// <summary>
		/// Defines that no 'refresh trigger' should be used.
		/// </summary>
		/// <param name="builder">The builder to configure.</param>
		public static TBuilder ClearRefreshTriggers<TBuilder>(this TBuilder builder)
			where TBuilder : IAsyncValueViewModelBuilder
		{
			builder.RefreshTriggerFactories.Clear();

			return builder;
		}

		/// <summary>
		/// Defines a callback to call when the value must be removed from memory. This method is typically used to:
		/// <list type="bullets">
		///	<item><description>dispose of the value if it is <see cref="IDisposable"/></description></item>
		///	<item><description>update a <see cref="System.Windows.Data.CollectionView"/> that contains the value</description></item>
		/// </list>
		/// </summary>
		/// <param name="builder">A builder.</param>
		/// <param name="onRemoveValue">The callback to call.</param>
		/// <returns>The current instance of the builder.</returns>
		/// <typeparam name="TSource">The type of the value.</typeparam>
		/// <typeparam name="TResult">The type of the result</typeparam>
		public static IAsyncValueViewModelBuilder<TSource, TResult> OnRemove<TSource, TResult>(
			this IAsyncValueViewModelBuilder<TSource, TResult> builder,
			Action<TResult> onRemoveValue
		)
			where TSource : class
		{
			// Callbacks chain: the earlier callback runs first, then the new one, for every
			// removed value.
			var previousOnRemoveValue = builder.OnRemoveValue;
			builder.OnRemoveValue = previousOnRemoveValue == null
				? (Action<TResult>)onRemoveValue
				: r =>
				{
					// If the earlier callback throws, the new callback is not called for that
					// value.
					previousOnRemoveValue.Invoke(r);
					onRemoveValue(r);
				};

			return builder;
		}

		/// <summary>
		/// Defines a callback to call when the value must be removed from memory. This method is typically used to:
		/// <list type="bullets">
		///	<item><description>dispose of the value if it is <see cref="IDisposable"/></description></item>
		///	<item><description>update a <see cref="System.Windows.Data.CollectionView"/> that contains the value</description></item>
		/// </list>
		/// </summary>
		/// <param name="builder">A builder.</param>
		/// <param name="onRemoveValue">The callback to call.</param>
		/// <returns>The current instance of the builder.</returns>
		/// <typeparam name="TBuilder">The type of the builder.</typeparam>
		public static TBuilder OnRemoveAsObject<TBuilder>(
			this TBuilder builder,
			Action<object> onRemoveValue
		)
			where TBuilder : IAsyncValueViewModelBuilder
		{
			// Same chaining as OnRemove, over the untyped callback.
			var previousOnRemoveValue = builder.OnRemoveValue;
			builder.OnRemoveValue = previousOnRemoveValue == null
				? onRemoveValue
				: r =>
				{
					previousOnRemoveValue.Invoke(r);
					onRemoveValue(r);
				};

			return builder;
		}

		/// <summary>
		/// Clears any global callbacks to call when the value must be removed from memory.
		/// </summary>
		public static TBuilder ClearOnRemove<TBuilder>(this TBuilder builder)
			where TBuilder : IAsyncValueViewModelBuilder
		{
			// Drops every chained callback, including ones added before this call.
			builder.OnRemoveValue = null;

			return builder;
		}

		/// <summary>
		/// Indicates if the the async value view model is waiting for its owner to be loaded and displayed.
		/// </summary>
		/// <param name="builder">The builer associated to this instance.</param>
		/// <param name="value">Indicates if the async value view model is waiting for its owner to be loaded and displayed.</param>
		public static TBuilder WaitForViewLoaded<TBuilder>(this TBuilder builder, bool value)
			where TBuilder : IAsyncValueViewModelBuilder
		{
			// The flag is stored even when false, but a gate is only added when value is true.
			builder.WaitForViewLoaded = value;

			if (value)
			{
				// The gate opens on the owner's Loaded event and closes on Unloaded, so work
				// pauses while the view is off screen.
				var gate = new BasicInitializationGate();

				// When the owner has a name, load events are taken for that named element only;
				// otherwise the whole view's events are used.
				var hasName = !builder.Owner.Name.IsNullOrEmpty();
				// The subscriptions are tied to the owner's Subscriptions, so they end when the
				// owner disposes them.
				var view = builder.Owner.View.ToObservableWithCurrentSynchronizationContext();

				(hasName
					? view.SelectMany(v => v.GetLoadedForElementName(builder.Owner.Name))
					: view.SelectMany(v => v.Loaded))
					.Subscribe(
						_ => gate.Open(),
						ex => builder.Log().Error("Loaded", ex))
					.DisposeWith(builder.Owner.Subscriptions);

				(hasName
					? view.SelectMany(v => v.GetUnLoadedForElementName(builder.Owner.Name))
					: view.SelectMany(v => v.Unloaded))
					.Subscribe(
						_ => gate.Close(),
						ex => builder.Log().Error("Unloaded", ex))
					.DisposeWith(builder.Owner.Subscriptions);

				// Added through Gate, so it combines with any other gates already configured.
				builder.Gate(gate);
			}

			return builder;
		}

		#region Deprecated extensions

		/// <summary>
		/// Defines a callback to call when the value must be removed from memory. This method is typically used to dispose of
		/// the value if is is <see cref="IDisposable"/>
		/// </summary>
		/// <param name="builder">A builder.</param>
		/// <returns>The current instance of the builder.</returns>
		/// <typeparam name="TSource">The type of the value.</typeparam>
		/// <typeparam name="TResult">The type of the result</typeparam>
		public static IAsyncValueViewModelBuilder<TSource, TResult> DisposeValueOnRemove<TSource, TResult>(
			this IAsyncValueViewModelBuilder<TSource, TResult> builder
		)
			where TSource : class
			where TResult : IDisposable
		{
			// ReSharper disable once ImplicitlyCapturedClosure
			return builder.OnRemove(r => r.Dispose());
		}

		/// <summary>
		/// Defines a callback to call when the value must be removed from memory. This method is typically used to dispose of
		/// the value if is is <see cref="IDisposable"/>
		/// </summary>
		/// <param name="builder">A builder.</param>
		/// <returns>The current instance of the builder.</returns>
		/// <typeparam name="TSource">The type of the value.</typeparam>
		/// <typeparam name="TResult">The type of the result</typeparam>
		public static IAsyncValueViewModelBuilder<TSource, TResult> DisposeValueOnRemove
			<TSource, TResult, TResultItem>(this IAsyncValueViewModelBuilder<TSource, TResult> builder)
			where TSource : class
			where TResult : IEnumerable<TResultItem>
			where TResultItem : IDisposable
		{
			// Each element of the result is disposed; the collection itself is not.
			return builder.OnRemove(r => r.ForEach(i => i.Dispose()));
		}

		/// <summary>
		/// Defines a callback to call when the value must be removed from memory. This method is typically used to dispose of
		/// the value if is is <see cref="IDisposable"/>
		/// </summary>
		/// <param name="builder">A builder.</param>
		public static IAsyncValueViewModelBuilder DisposeValueOnRemoveAsObject(
			this IAsyncValueViewModelBuilder builder)
		{
			return builder.OnRemoveAsObject(r =>
			{
				// A value that is IDisposable is disposed as a whole and its items are not
				// enumerated; only other enumerables have their disposable items disposed.
				if (r is IDisposable)
				{
					((IDisposable) r).Dispose();
				}
				else if (r is IEnumerable)
				{
					((IEnumerable) r).OfType<IDisposable>().ForEach(d => d.Dispose());
				}
			});
		}

		/// <summary>
		/// Indicates if the target async value view model notify when the global status changes.
		/// </summary>
		/// <param name="builder">The builder to use.</param>
		/// <param name="enabled">Indicates if the target async value view model notify when the global status changes.</param>
		public static TBuilder GlobalExecutionNotification<TBuilder>(this TBuilder builder, bool enabled)
			where TBuilder : IAsyncValueViewModelBuilder
		{
			builder.GlobalExecutionNotification = enabled;
			return builder;
		}

		#endregion
	}
}
