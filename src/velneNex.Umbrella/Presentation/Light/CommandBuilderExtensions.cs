using System;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Client.Commands;
using velneNex.Umbrella.Services.Contract;
using velneNex.Umbrella.Web;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Disposables;
using System.Reactive;

namespace velneNex.Umbrella.Presentation.Light
{
	/// <summary>
	/// Extension methods to the IAsyncCommandBuilder that uses dynamic properties
	/// </summary>
	public static class CommandBuilderExtensions
	{
		#region Async

		/// <summary>
		/// Calls the <see cref="Func{TParam, TPropery, CancellationToken, Task{TResult}}"/> source when the command is executed.
		/// </summary>
		/// <typeparam name="TParam">The type of the command parameter.</typeparam>
		/// <typeparam name="TProperty">The type of the dynamic property.</typeparam>
		/// <typeparam name="TResult">The type of the command result value.</typeparam>
		/// <param name="builder">The object building the command.</param>
		/// <param name="property">The dynamic property that host the command execution value. If the dynamic properties has no value, the command will not be available until one is set.</param>
		/// <param name="source">The method that will be called when the command is executed.</param>
		/// <returns>The command builder to chain commands.</returns>
		public static IAsyncCommandBuilder2<TParam, TResult> Execute<TParam, TProperty, TResult>(this IAsyncCommandBuilder2<TParam, TResult> builder, IDynamicProperty<TProperty> property, Func<TParam, TProperty, CancellationToken, Task<TResult>> source)
		{
			// The property is awaited before source is called, so source always gets the
			// property's current value as its second argument. The cancellation token is not
			// passed to that await. A cancellation while the code waits on the property takes
			// effect only if source checks ct.
			return builder.Execute(async (param, ct) => await source(param, (await property), ct));
		}

		/// <summary>
		/// Calls the <see cref="Func{TParam, TProperty1, TProperty2, CancellationToken, Task{TResult}}"/> source when the command is executed.
		/// </summary>
		/// <typeparam name="TParam">The type of the command parameter.</typeparam>
		/// <typeparam name="TProperty1">The type of the first dynamic property.</typeparam>
		/// <typeparam name="TProperty2">The type of the second dynamic property.</typeparam>
		/// <typeparam name="TResult">The type of the command result value.</typeparam>
		/// <param name="builder">The object building the command.</param>
		/// <param name="property1">The first dynamic property that host the command execution value. If the dynamic properties has no value, the command will not be available until one is set.</param>
		/// <param name="property2">The second dynamic property that host the command execution value. If the dynamic properties has no value, the command will not be available until one is set.</param>
		/// <param name="source">The method that will be called when the command is executed.</param>
		/// <returns>The command builder to chain commands.</returns>
		public static IAsyncCommandBuilder2<TParam, TResult> Execute<TParam, TProperty1, TProperty2, TResult>(this IAsyncCommandBuilder2<TParam, TResult> builder, IDynamicProperty<TProperty1> property1, IDynamicProperty<TProperty2> property2, Func<TParam, TProperty1, TProperty2, CancellationToken, Task<TResult>> source)
		{
			// The properties are awaited one after another, in argument order. The wait for
			// property2 starts only after property1 has a value, so the total wait is the sum of
			// the two waits. The cancellation token is not passed to either await, so cancelling
			// while they wait does not stop them. Only source receives ct.
			return builder.Execute(async (param, ct) => await source(param, (await property1), (await property2), ct));
		}

		/// <summary>
		/// Calls the <see cref="Func{TParam, TProperty1, TProperty2, TProperty3, CancellationToken, Task{TResult}}"/> source when the command is executed.
		/// </summary>
		/// <typeparam name="TParam">The type of the command parameter.</typeparam>
		/// <typeparam name="TProperty1">The type of the first dynamic property.</typeparam>
		/// <typeparam name="TProperty2">The type of the second dynamic property.</typeparam>
		/// <typeparam name="TProperty3">The type of the third dynamic property.</typeparam>
		/// <typeparam name="TResult">The type of the command result value.</typeparam>
		/// <param name="builder">The object building the command.</param>
		/// <param name="property1">The first dynamic property that host the command execution value. If the dynamic properties has no value, the command will not be available until one is set.</param>
		/// <param name="property2">The second dynamic property that host the command execution value. If the dynamic properties has no value, the command will not be available until one is set.</param>
		/// <param name="property3">The third dynamic property that host the command execution value. If the dynamic properties has no value, the command will not be available until one is set.</param>
		/// <param name="source">The method that will be called when the command is executed.</param>
		/// <returns>The command builder to chain commands.</returns>
		public static IAsyncCommandBuilder2<TParam, TResult> Execute<TParam, TProperty1, TProperty2, TProperty3, TResult>(this IAsyncCommandBuilder2<TParam, TResult> builder, IDynamicProperty<TProperty1> property1, IDynamicProperty<TProperty2> property2, IDynamicProperty<TProperty3> property3, Func<TParam, TProperty1, TProperty2, TProperty3, CancellationToken, Task<TResult>> source)
		{
			// All three properties are awaited in turn, in argument order, before source is
			// called. Source therefore never sees a partial set of values. As in the other
			// overloads, ct reaches only source, not the awaits on the properties.
			return builder.Execute(async (param, ct) => await source(param, (await property1), (await property2), (await property3), ct));
		}

		#endregion

		#region Rx

		/// <summary>
		/// Call the Func&lt;TParam, TPropery, IObservable&lt;TResult&gt;&gt; source when the command is executed.
		/// When the command build is faulted by an exception, the result from evaluating defaultValue is returned.
		/// </summary>
		/// <typeparam name="TParam">The type of the command parameter.</typeparam>
		/// <typeparam name="TProperty">The type of the dynamic property.</typeparam>
		/// <typeparam name="TResult">The type of the command result value.</typeparam>
		/// <param name="builder">The object building the command.</param>
		/// <param name="property">The dynamic property that host the command execution value. If the dynamic properties has no value, the command will not be available until one is set.</param>
		/// <param name="source">The method that will be called when the command is executed.</param>
		/// <returns>The command builder to chain commands.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static IAsyncCommandBuilder2<TParam, TResult> Execute<TParam, TProperty, TResult>(this IAsyncCommandBuilder2<TParam, TResult> builder, IDynamicProperty<TProperty> property, Func<TParam, TProperty, IAsyncValue<TResult>> source)
		{
			// Take(1) ends the subscription after the property's first value, so source runs once
			// per execution. If Take(1) were removed, every later change to the property would run
			// source again and add more results to the same execution. If the property never
			// produces a value, source is never called.
			return builder.Execute(param => property
				.Value
				.Take(1)
				.SelectMany(value => source(param, value))
				.AsAsyncValue(),
				default(TResult)
			);
		}

		/// <summary>
		/// Call the Func&lt;TParam, TPropery, IObservable&lt;TResult&gt;&gt; source when the command is executed.
		/// When the command build is faulted by an exception, the result from evaluating defaultValue is returned.
		/// </summary>
		/// <typeparam name="TParam">The type of the command parameter.</typeparam>
		/// <typeparam name="TProperty1">The type of the first dynamic property.</typeparam>
		/// <typeparam name="TProperty2">The type of the second dynamic property.</typeparam>
		/// <typeparam name="TResult">The type of the command result value.</typeparam>
		/// <param name="builder">The object building the command.</param>
		/// <param name="property1">The first dynamic property that host the command execution value. If the dynamic properties has no value, the command will not be available until one is set.</param>
		/// <param name="property2">The second dynamic property that host the command execution value. If the dynamic properties has no value, the command will not be available until one is set.</param>
		/// <param name="source">The method that will be called when the command is executed.</param>
		/// <returns>The command builder to chain commands.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static IAsyncCommandBuilder2<TParam, TResult> Execute<TParam, TProperty1, TProperty2, TResult>(this IAsyncCommandBuilder2<TParam, TResult> builder, IDynamicProperty<TProperty1> property1, IDynamicProperty<TProperty2> property2, Func<TParam, TProperty1, TProperty2, IAsyncValue<TResult>> source)
		{
			// Zip pairs the nth value of one property with the nth value of the other, so the pair
			// is formed only once both have produced a first value. Take(1) keeps that first pair
			// and ends the subscription, so source runs once per execution and later changes to
			// either property do not run it again. If either property never produces a value,
			// source is never called.
			return builder.Execute(param => property1.Value.Zip(property2.Value, (v1, v2) => new { v1, v2 })
				.Take(1)
				.SelectMany(x => source(param, x.v1, x.v2))
				.AsAsyncValue(),
				default(TResult)
			);
		}

		/// <summary>
		/// Call the Func&lt;TParam, TPropery, IObservable&lt;TResult&gt;&gt; source when the command is executed.
		/// When the command build is faulted by an exception, the result from evaluating defaultValue is returned.
		/// </summary>
		/// <typeparam name="TParam">The type of the command parameter.</typeparam>
		/// <typeparam name="TProperty1">The type of the first dynamic property.</typeparam>
		/// <typeparam name="TProperty2">The type of the second dynamic property.</typeparam>
		/// <typeparam name="TProperty3">The type of the third dynamic property.</typeparam>
		/// <typeparam name="TResult">The type of the command result value.</typeparam>
		/// <param name="builder">The object building the command.</param>
		/// <param name="property1">The first dynamic property that host the command execution value. If the dynamic properties has no value, the command will not be available until one is set.</param>
		/// <param name="property2">The second dynamic property that host the command execution value. If the dynamic properties has no value, the command will not be available until one is set.</param>
		/// <param name="property3">The third dynamic property that host the command execution value. If the dynamic properties has no value, the command will not be available until one is set.</param>
		/// <param name="source">The method that will be called when the command is executed.</param>
		/// <returns>The command builder to chain commands.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static IAsyncCommandBuilder2<TParam, TResult> Execute<TParam, TProperty1, TProperty2, TProperty3, TResult>(this IAsyncCommandBuilder2<TParam, TResult> builder, IDynamicProperty<TProperty1> property1, IDynamicProperty<TProperty2> property2, IDynamicProperty<TProperty3> property3, Func<TParam, TProperty1, TProperty2, TProperty3, IAsyncValue<TResult>> source)
		{
			// Same shape as the two-property overload: Zip waits until all three properties have
			// produced a value, and Take(1) keeps only the first triple. If one of them never
			// produces a value, the sequence never yields and source is not called. Changing this
			// to CombineLatest would give the same first triple, but without Take(1) it would run
			// source again whenever any property changes.
			return builder.Execute(param => property1.Value.Zip(property2.Value, property3.Value, (v1, v2, v3) => new { v1, v2, v3 })
				.Take(1)
				.SelectMany(x => source(param, x.v1, x.v2, x.v3))
				.AsAsyncValue(),
				default(TResult)
			);
		}

		#endregion
	}
}
