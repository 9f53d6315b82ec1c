/*
 * Builds one IAsyncValue from two to nine dynamic properties by pairing their Value streams with
 * Rx Observable.Zip, so each result comes from the n-th value of every property. In the first
 * group of overloads, the selector turns each zipped tuple into a plain result. In the second
 * group, the selector returns an IAsyncValue, and SelectMany flattens these so the output carries
 * the values that each inner result produces. Every overload ends by wrapping the stream with
 * AsAsyncValue, and the overloads differ only in how many properties they take and in the
 * selector's return type.
 */
using System;
using System.Reactive.Linq;
namespace velneNex.Umbrella.Presentation.Light
{
	/// <summary>
	/// When a lambda returns IAsyncValue&lt;X&gt;, both groups would fit. C# then prefers the
	/// overload whose Func parameter is declared with IAsyncValue&lt;TResult&gt;, because it is the
	/// more specific one. So such a lambda reaches the flattening form, not a result of type
	/// IAsyncValue&lt;X&gt;.
	/// </summary>
	public static class ViewModelBaseExtensionsZipProperties
	{
		/// <summary>
		/// Zip waits until both property streams have produced their next value before calling the
		/// selector; it does not combine the latest values. For example, if property1 emits a, b, c
		/// and property2 emits only x, the selector runs once with (a, x). Values b and c stay
		/// queued until property2 emits twice more.
		/// </summary>
		public static IAsyncValue<TResult> ZipProperties<T1, T2, TResult>(this ViewModelBase viewModel, IDynamicProperty<T1> property1, IDynamicProperty<T2> property2, Func<T1, T2, TResult> asyncSelector)
		{
			// An error from either stream, or an exception thrown by the selector, ends the zipped
			// sequence with that error. Zip also completes once a source has completed and none of
			// its values remain queued, so a property stream that finishes early stops all later
			// results.
			return Observable.Zip(property1.Value, property2.Value, (T1 value1, T2 value2) => asyncSelector(value1, value2)).AsAsyncValue<TResult>();
		}

		/// <summary>
		/// The same pairing rule holds with three streams: the k-th result uses the k-th value of
		/// each, so the slowest stream sets the pace.
		/// </summary>
		public static IAsyncValue<TResult> ZipProperties<T1, T2, T3, TResult>(this ViewModelBase viewModel, IDynamicProperty<T1> property1, IDynamicProperty<T2> property2, IDynamicProperty<T3> property3, Func<T1, T2, T3, TResult> asyncSelector)
		{
			// Values reach the selector in property order, from property1 to property3. Swapping
			// two properties of the same type still compiles but changes the result.
			return Observable.Zip(property1.Value, property2.Value, property3.Value, (T1 value1, T2 value2, T3 value3) => asyncSelector(value1, value2, value3)).AsAsyncValue<TResult>();
		}

		/// <summary>
		/// With four streams, each value from a property that emits more often waits in Zip's queue
		/// until the other three catch up, so a much faster stream makes that queue keep growing.
		/// </summary>
		public static IAsyncValue<TResult> ZipProperties<T1, T2, T3, T4, TResult>(this ViewModelBase viewModel, IDynamicProperty<T1> property1, IDynamicProperty<T2> property2, IDynamicProperty<T3> property3, IDynamicProperty<T4> property4, Func<T1, T2, T3, T4, TResult> asyncSelector)
		{
			// The selector runs once per complete four-value tuple; a value is never reused in a
			// second tuple.
			return Observable.Zip(property1.Value, property2.Value, property3.Value, property4.Value, (T1 value1, T2 value2, T3 value3, T4 value4) => asyncSelector(value1, value2, value3, value4)).AsAsyncValue<TResult>();
		}

		/// <summary>
		/// The bodies of all sixteen overloads match apart from arity. A change to one overload's
		/// behaviour must be repeated across the others to keep them consistent.
		/// </summary>
		public static IAsyncValue<TResult> ZipProperties<T1, T2, T3, T4, T5, TResult>(this ViewModelBase viewModel, IDynamicProperty<T1> property1, IDynamicProperty<T2> property2, IDynamicProperty<T3> property3, IDynamicProperty<T4> property4, IDynamicProperty<T5> property5, Func<T1, T2, T3, T4, T5, TResult> asyncSelector)
		{
			// Five streams are zipped by position, in the same way as the smaller arities.
			return Observable.Zip(property1.Value, property2.Value, property3.Value, property4.Value, property5.Value, (T1 value1, T2 value2, T3 value3, T4 value4, T5 value5) => asyncSelector(value1, value2, value3, value4, value5)).AsAsyncValue<TResult>();
		}

		/// <summary>
		/// The six-property form follows the same rules; one stream that never emits means the
		/// selector is never called.
		/// </summary>
		public static IAsyncValue<TResult> ZipProperties<T1, T2, T3, T4, T5, T6, TResult>(this ViewModelBase viewModel, IDynamicProperty<T1> property1, IDynamicProperty<T2> property2, IDynamicProperty<T3> property3, IDynamicProperty<T4> property4, IDynamicProperty<T5> property5, IDynamicProperty<T6> property6, Func<T1, T2, T3, T4, T5, T6, TResult> asyncSelector)
		{
			// Values map to the selector's parameters by position, from value1 for property1 to
			// value6 for property6.
			return Observable.Zip(property1.Value, property2.Value, property3.Value, property4.Value, property5.Value, property6.Value, (T1 value1, T2 value2, T3 value3, T4 value4, T5 value5, T6 value6) => asyncSelector(value1, value2, value3, value4, value5, value6)).AsAsyncValue<TResult>();
		}

		/// <summary>
		/// The seven-property form keeps the same queueing and completion behaviour as the smaller
		/// arities.
		/// </summary>
		public static IAsyncValue<TResult> ZipProperties<T1, T2, T3, T4, T5, T6, T7, TResult>(this ViewModelBase viewModel, IDynamicProperty<T1> property1, IDynamicProperty<T2> property2, IDynamicProperty<T3> property3, IDynamicProperty<T4> property4, IDynamicProperty<T5> property5, IDynamicProperty<T6> property6, IDynamicProperty<T7> property7, Func<T1, T2, T3, T4, T5, T6, T7, TResult> asyncSelector)
		{
			return Observable.Zip(property1.Value, property2.Value, property3.Value, property4.Value, property5.Value, property6.Value, property7.Value, (T1 value1, T2 value2, T3 value3, T4 value4, T5 value5, T6 value6, T7 value7) => asyncSelector(value1, value2, value3, value4, value5, value6, value7)).AsAsyncValue<TResult>();
		}

		/// <summary>
		/// The eight-property form also yields one result per complete tuple, paced by the slowest
		/// stream.
		/// </summary>
		public static IAsyncValue<TResult> ZipProperties<T1, T2, T3, T4, T5, T6, T7, T8, TResult>(this ViewModelBase viewModel, IDynamicProperty<T1> property1, IDynamicProperty<T2> property2, IDynamicProperty<T3> property3, IDynamicProperty<T4> property4, IDynamicProperty<T5> property5, IDynamicProperty<T6> property6, IDynamicProperty<T7> property7, IDynamicProperty<T8> property8, Func<T1, T2, T3, T4, T5, T6, T7, T8, TResult> asyncSelector)
		{
			return Observable.Zip(property1.Value, property2.Value, property3.Value, property4.Value, property5.Value, property6.Value, property7.Value, property8.Value, (T1 value1, T2 value2, T3 value3, T4 value4, T5 value5, T6 value6, T7 value7, T8 value8) => asyncSelector(value1, value2, value3, value4, value5, value6, value7, value8)).AsAsyncValue<TResult>();
		}

		/// <summary>
		/// Nine properties is the highest arity defined in this class.
		/// </summary>
		public static IAsyncValue<TResult> ZipProperties<T1, T2, T3, T4, T5, T6, T7, T8, T9, TResult>(this ViewModelBase viewModel, IDynamicProperty<T1> property1, IDynamicProperty<T2> property2, IDynamicProperty<T3> property3, IDynamicProperty<T4> property4, IDynamicProperty<T5> property5, IDynamicProperty<T6> property6, IDynamicProperty<T7> property7, IDynamicProperty<T8> property8, IDynamicProperty<T9> property9, Func<T1, T2, T3, T4, T5, T6, T7, T8, T9, TResult> asyncSelector)
		{
			return Observable.Zip(property1.Value, property2.Value, property3.Value, property4.Value, property5.Value, property6.Value, property7.Value, property8.Value, property9.Value, (T1 value1, T2 value2, T3 value3, T4 value4, T5 value5, T6 value6, T7 value7, T8 value8, T9 value9) => asyncSelector(value1, value2, value3, value4, value5, value6, value7, value8, value9)).AsAsyncValue<TResult>();
		}

		/// <summary>
		/// Here the selector returns an IAsyncValue&lt;TResult&gt; for each zipped tuple, and it is
		/// called once per tuple, as in the plain group.
		/// </summary>
		public static IAsyncValue<TResult> ZipProperties<T1, T2, TResult>(this ViewModelBase viewModel, IDynamicProperty<T1> property1, IDynamicProperty<T2> property2, Func<T1, T2, IAsyncValue<TResult>> asyncSelector)
		{
			// SelectMany subscribes to each inner IAsyncValue as it arrives and merges what they
			// produce. It does not drop an earlier inner value when a newer tuple arrives, so
			// results from slower and faster inner values can interleave and come out of tuple
			// order. The merged sequence completes only after Zip and every inner value have
			// completed, and an error in any inner value ends it.
			return Observable.Zip(property1.Value, property2.Value, (T1 value1, T2 value2) => asyncSelector(value1, value2)).SelectMany((IAsyncValue<TResult> a) => a).AsAsyncValue<TResult>();
		}

		/// <summary>
		/// With three properties, each tuple yields an inner IAsyncValue, and the output can carry
		/// several results for one tuple.
		/// </summary>
		public static IAsyncValue<TResult> ZipProperties<T1, T2, T3, TResult>(this ViewModelBase viewModel, IDynamicProperty<T1> property1, IDynamicProperty<T2> property2, IDynamicProperty<T3> property3, Func<T1, T2, T3, IAsyncValue<TResult>> asyncSelector)
		{
			return Observable.Zip(property1.Value, property2.Value, property3.Value, (T1 value1, T2 value2, T3 value3) => asyncSelector(value1, value2, value3)).SelectMany((IAsyncValue<TResult> a) => a).AsAsyncValue<TResult>();
		}

		/// <summary>
		/// For the four-property flattening form, a slow inner value can still be producing results
		/// while later tuples' inner values emit.
		/// </summary>
		public static IAsyncValue<TResult> ZipProperties<T1, T2, T3, T4, TResult>(this ViewModelBase viewModel, IDynamicProperty<T1> property1, IDynamicProperty<T2> property2, IDynamicProperty<T3> property3, IDynamicProperty<T4> property4, Func<T1, T2, T3, T4, IAsyncValue<TResult>> asyncSelector)
		{
			return Observable.Zip(property1.Value, property2.Value, property3.Value, property4.Value, (T1 value1, T2 value2, T3 value3, T4 value4) => asyncSelector(value1, value2, value3, value4)).SelectMany((IAsyncValue<TResult> a) => a).AsAsyncValue<TResult>();
		}

		/// <summary>
		/// The five-property flattening form follows the same Zip-then-SelectMany pattern as the
		/// two-property version.
		/// </summary>
		public static IAsyncValue<TResult> ZipProperties<T1, T2, T3, T4, T5, TResult>(this ViewModelBase viewModel, IDynamicProperty<T1> property1, IDynamicProperty<T2> property2, IDynamicProperty<T3> property3, IDynamicProperty<T4> property4, IDynamicProperty<T5> property5, Func<T1, T2, T3, T4, T5, IAsyncValue<TResult>> asyncSelector)
		{
			return Observable.Zip(property1.Value, property2.Value, property3.Value, property4.Value, property5.Value, (T1 value1, T2 value2, T3 value3, T4 value4, T5 value5) => asyncSelector(value1, value2, value3, value4, value5)).SelectMany((IAsyncValue<TResult> a) => a).AsAsyncValue<TResult>();
		}

		/// <summary>
		/// The six-property flattening form pairs by position first, then merges the inner values.
		/// </summary>
		public static IAsyncValue<TResult> ZipProperties<T1, T2, T3, T4, T5, T6, TResult>(this ViewModelBase viewModel, IDynamicProperty<T1> property1, IDynamicProperty<T2> property2, IDynamicProperty<T3> property3, IDynamicProperty<T4> property4, IDynamicProperty<T5> property5, IDynamicProperty<T6> property6, Func<T1, T2, T3, T4, T5, T6, IAsyncValue<TResult>> asyncSelector)
		{
			return Observable.Zip(property1.Value, property2.Value, property3.Value, property4.Value, property5.Value, property6.Value, (T1 value1, T2 value2, T3 value3, T4 value4, T5 value5, T6 value6) => asyncSelector(value1, value2, value3, value4, value5, value6)).SelectMany((IAsyncValue<TResult> a) => a).AsAsyncValue<TResult>();
		}

		/// <summary>
		/// In the seven-property flattening form, an inner value that never completes keeps the
		/// merged sequence open.
		/// </summary>
		public static IAsyncValue<TResult> ZipProperties<T1, T2, T3, T4, T5, T6, T7, TResult>(this ViewModelBase viewModel, IDynamicProperty<T1> property1, IDynamicProperty<T2> property2, IDynamicProperty<T3> property3, IDynamicProperty<T4> property4, IDynamicProperty<T5> property5, IDynamicProperty<T6> property6, IDynamicProperty<T7> property7, Func<T1, T2, T3, T4, T5, T6, T7, IAsyncValue<TResult>> asyncSelector)
		{
			return Observable.Zip(property1.Value, property2.Value, property3.Value, property4.Value, property5.Value, property6.Value, property7.Value, (T1 value1, T2 value2, T3 value3, T4 value4, T5 value5, T6 value6, T7 value7) => asyncSelector(value1, value2, value3, value4, value5, value6, value7)).SelectMany((IAsyncValue<TResult> a) => a).AsAsyncValue<TResult>();
		}

		/// <summary>
		/// The eight-property flattening form follows the same pattern as the two-property
		/// flattening overload.
		/// </summary>
		public static IAsyncValue<TResult> ZipProperties<T1, T2, T3, T4, T5, T6, T7, T8, TResult>(this ViewModelBase viewModel, IDynamicProperty<T1> property1, IDynamicProperty<T2> property2, IDynamicProperty<T3> property3, IDynamicProperty<T4> property4, IDynamicProperty<T5> property5, IDynamicProperty<T6> property6, IDynamicProperty<T7> property7, IDynamicProperty<T8> property8, Func<T1, T2, T3, T4, T5, T6, T7, T8, IAsyncValue<TResult>> asyncSelector)
		{
			return Observable.Zip(property1.Value, property2.Value, property3.Value, property4.Value, property5.Value, property6.Value, property7.Value, property8.Value, (T1 value1, T2 value2, T3 value3, T4 value4, T5 value5, T6 value6, T7 value7, T8 value8) => asyncSelector(value1, value2, value3, value4, value5, value6, value7, value8)).SelectMany((IAsyncValue<TResult> a) => a).AsAsyncValue<TResult>();
		}

		/// <summary>
		/// This is the largest flattening form, and it mirrors the nine-property plain overload.
		/// </summary>
		public static IAsyncValue<TResult> ZipProperties<T1, T2, T3, T4, T5, T6, T7, T8, T9, TResult>(this ViewModelBase viewModel, IDynamicProperty<T1> property1, IDynamicProperty<T2> property2, IDynamicProperty<T3> property3, IDynamicProperty<T4> property4, IDynamicProperty<T5> property5, IDynamicProperty<T6> property6, IDynamicProperty<T7> property7, IDynamicProperty<T8> property8, IDynamicProperty<T9> property9, Func<T1, T2, T3, T4, T5, T6, T7, T8, T9, IAsyncValue<TResult>> asyncSelector)
		{
			return Observable.Zip(property1.Value, property2.Value, property3.Value, property4.Value, property5.Value, property6.Value, property7.Value, property8.Value, property9.Value, (T1 value1, T2 value2, T3 value3, T4 value4, T5 value5, T6 value6, T7 value7, T8 value8, T9 value9) => asyncSelector(value1, value2, value3, value4, value5, value6, value7, value8, value9)).SelectMany((IAsyncValue<TResult> a) => a).AsAsyncValue<TResult>();
		}
	}
}
