using velneNex.Umbrella.Builder;
using System;
using System.Diagnostics.CodeAnalysis;
#if !W8
using System.Reactive;
#endif
using SysReactiveSubjects = System.Reactive.Subjects;
using SysReactiveLinq = System.Reactive.Linq;
#if !W8
#endif

namespace velneNex.Umbrella.Presentation.Light.Extensions
{
	/// <summary>
	/// A typed builder for IAsyncValueViewModel
	/// </summary>
	public interface IAsyncValueViewModelBuilder<TSource, TResult>
		: IAsyncValueViewModelBuilder, IBuilder
		  where TSource : class
	{
		/// <summary>
		/// The logic factory to retrieve the value to be displayed.
		/// </summary>
		Func<object, IAsyncValue<TSource>> AsyncValueFactory { get; set; }

		/// <summary>
		/// A function that determines if the objects with the result
		/// type must be considered by the ViewModel as an empty object.
		/// </summary>
		Func<TResult, bool> EmptyPredicate { get; set; }

		/// <summary>
		/// Data loaded after a succesful initialization and before any refreshing or fetching happens.
		/// </summary>
		Func<TSource> StartingDataSelector { get; set; }

		/// <summary>
		/// Gives a result (view type) from a source (viewmodel type)
		/// </summary>
		Func<TSource, TResult> ToResult { get; set; }

		/// <summary>
		/// Callback of a removed value
		/// </summary>
		Action<TResult> OnRemoveValue { get; set; }

		/// <summary>
		/// Builds the IAsyncValueViewModel from this builder
		/// </summary>
		/// <returns>The result viewmodel</returns>
		IAsyncValueViewModel<TResult> ToSource();
	}
}
