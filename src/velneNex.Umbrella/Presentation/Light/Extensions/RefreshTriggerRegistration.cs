using velneNex.Umbrella.Client;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Web.Query.Cache;
using System;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;

namespace velneNex.Umbrella.Presentation.Light.Extensions
{
	/// <summary>
	/// Represents a ref trigger group.
	/// </summary>
	/// <see cref="AsyncValueViewModelBuilderExtensions.RefreshTrigger{TSource,TResult}(IAsyncValueViewModelBuilder{TSource,TResult},System.Func{IAsyncValueViewModel{TResult},IObservable{Unit}},Nullable{CachePolicy},Nullable{TimeSpan})"/>
	/// <see cref="AsyncValueViewModelBuilderExtensions.RefreshTrigger{TBuilder}(TBuilder,IDynamicProperty,Nullable{CachePolicy},Nullable{TimeSpan})"/>
	/// <see cref="AsyncValueViewModelBuilderExtensions.RefreshTrigger{TBuilder}(TBuilder,Func{IObservable{Unit}},Nullable{CachePolicy},Nullable{TimeSpan})"/>
	public class RefreshTriggerRegistration
	{
		/// <summary>
		/// Gets the observable source factory.
		/// </summary>
		public Func<IAsyncValueViewModel, IObservable<Unit>> Factory { get; private set; }

		/// <summary>
		/// Gets the cache policy to use when the trigger is raised.
		/// </summary>
		public CachePolicy? Policy { get; private set; }

		/// <summary>
		/// Gets the <see cref="System.TimeSpan"/> to use with <see cref="Policy"/> when the trigger is raised.
		/// </summary>
		public TimeSpan? Ttl { get; private set; }

		/// <summary>
		/// Internal so registrations are only created through the RefreshTrigger builder
		/// extensions.
		/// </summary>
		internal RefreshTriggerRegistration(Func<IAsyncValueViewModel, IObservable<Unit>> source, CachePolicy? policy, TimeSpan? ttl)
		{
			// The factory receives the view model itself, so a trigger can be built from the
			// instance it refreshes.
			Factory = source;
			// A null policy or ttl is carried through unchanged to the refresh the trigger raises.
			Policy = policy;
			Ttl = ttl;
		}
	}
}
