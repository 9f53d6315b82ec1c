using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using Windows.UI.Core;
using System.Reactive.Concurrency;
using System.Reactive;
using System.Reactive.Disposables;
using CommonServiceLocator;

namespace velneNex.Umbrella.Presentation.Light
{
	/// <summary>
	/// This class allows to attach properties to a view model.
	/// </summary>
	public static class DynamicPropertiesViewModelBuilderExtensions
	{
		const string TombstoneBuilder = "ViewModel.DynamicProperties.Builder";

		/// <summary>
		/// Builds a dynamic properties for the current view model.
		/// </summary>
		/// <param name="builder">A view model builder.</param>
		/// <param name="selector">Defines properties to add to the <see cref="IDynamicProperties"/> for this view model.</param>
		/// <returns></returns>
		public static IViewModelBuilder Properties(this IViewModelBuilder builder, Func<IDynamicPropertiesViewModelBuilder, IDynamicPropertiesViewModelBuilder> selector = null)
		{
			// Calling Properties several times on one view model reuses the same builder, so all
			// property definitions accumulate into a single Build.
			var propertiesBuilder = GetBuilder(builder);

			if (selector != null)
			{
				selector(propertiesBuilder);
			}

			return builder;
		}

		private static DynamicPropertiesViewModelBuilder GetBuilder(IViewModelBuilder parentBuilder)
		{
			// The builder is cached in the owner's volatile store under TombstoneBuilder, so at
			// most one is created per view model and only the first call registers a build
			// dependency.
			return (DynamicPropertiesViewModelBuilder)((IViewModelExtensionSource)parentBuilder.Owner).VolatileStore.FindOrCreate(TombstoneBuilder, () =>
			{
				var newBuilder = new DynamicPropertiesViewModelBuilder(parentBuilder);

				// The build is registered as a required dependency, so it runs when the view model
				// itself is built rather than when properties are declared.
				parentBuilder
					.RegisterBuildDependency(() => newBuilder.Build(), false);

				return newBuilder;
			});
		}

		/// <summary>
		/// Defines the default behavior of all this entry unless otherwise specified.
		/// </summary>
		/// <param name="builder"></param>
		/// <param name="behavior"></param>
		/// <returns></returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static IDynamicPropertiesViewModelBuilder WithDefaultBehavior(this IDynamicPropertiesViewModelBuilder builder, DynamicPropertyBehavior behavior)
		{
			return new DefaultBehaviorDynamicPropertiesViewModelBuilder(builder, behavior);
		}

		/// <summary>
		/// Defines the dynamic properties of a view model.
		/// </summary>
		/// <remarks>
		/// This class is intended to only hold construction informations, then it will be <see cref="Build"/>
		/// just after the ctor depencies were registered.
		/// </remarks>
		class DynamicPropertiesViewModelBuilder : IDynamicPropertiesViewModelBuilder
		{
			private readonly IViewModelBuilder _parentBuilder;
			private readonly List<Action<IDynamicPropertyBuilder>> _propertyBuilders = new List<Action<IDynamicPropertyBuilder>>();
			private readonly List<Func<IOnDemandDynamicPropertyProvider>> _onDemandeResolvers = new List<Func<IOnDemandDynamicPropertyProvider>>();

			public DynamicPropertiesViewModelBuilder(IViewModelBuilder parentBuilder)
			{
				_parentBuilder = parentBuilder;
			}

			internal void Build()
			{
				// A scheduler set on the builder overrides the default one; it may be assigned at
				// any point before Build runs.
				var scheduler = PropertyBuilderScheduler ?? Schedulers.Default;

				// Each property is built in its own scheduled unit of work, so one slow task or
				// observable does not delay the others.
				var sub = _propertyBuilders
					.Select(propertyBuilder =>
						scheduler.Schedule(async ct =>
						{
							var builder = new DynamicPropertyBuilder(this);

							propertyBuilder(builder);

							await builder.Build(ct);
						})
					)
					.ToArray();

				// Disposing the owner's subscriptions cancels every scheduled property build still
				// in flight, through the cancellation token passed to Build.
				ParentBuilder.Owner.Subscriptions
					.Add(new CompositeDisposable(sub));

				var properties = ((IViewModelExtensionSource)ParentBuilder.Owner).DynamicProperties;
				// Resolvers are invoked only here, at build time, never when they are added.
				_onDemandeResolvers.ForEach(resolver => properties.Register(resolver()));
			}

			public IViewModelBuilder ParentBuilder
			{
				get { return _parentBuilder; }
			}

			public void AddProperty(Action<IDynamicPropertyBuilder> propertyBuilder)
			{
				_propertyBuilders.Add(propertyBuilder);
			}

			public void AddResolver(Func<IOnDemandDynamicPropertyProvider> resolver)
			{
				_onDemandeResolvers.Add(resolver);
			}

			public IScheduler PropertyBuilderScheduler { get; set; }
			public Func<string, IObservable<Unit>> ViewLoadedProvider { get; set; }
		}


		/// <summary>
		/// A decorator that applies a default behavior to all the entries.
		/// </summary>
		class DefaultBehaviorDynamicPropertiesViewModelBuilder : IDynamicPropertiesViewModelBuilder
		{
			private readonly IDynamicPropertiesViewModelBuilder _inner;
			private readonly DynamicPropertyBehavior _behavior;

			public DefaultBehaviorDynamicPropertiesViewModelBuilder(IDynamicPropertiesViewModelBuilder inner, DynamicPropertyBehavior behavior)
			{
				_inner = inner;
				_behavior = behavior;
			}

			public void AddProperty(Action<IDynamicPropertyBuilder> builder)
			{
				_inner.AddProperty(dp =>
				{
					// The default behavior is applied before the user's configuration runs, so any
					// behavior method called inside the builder overrides it.
					dp.PropertyBehavior = _behavior;
					builder(dp);
				});
			}

			public void AddResolver(Func<IOnDemandDynamicPropertyProvider> resolver)
			{
				_inner.AddResolver(resolver);
			}

			public IViewModelBuilder ParentBuilder
			{
				get { return _inner.ParentBuilder; }
			}

			public IScheduler PropertyBuilderScheduler
			{
				get { return _inner.PropertyBuilderScheduler; }
				set { _inner.PropertyBuilderScheduler = value; }
			}

			public Func<string, IObservable<Unit>> ViewLoadedProvider
			{
				get { return _inner.ViewLoadedProvider; }
				set { _inner.ViewLoadedProvider = value; }
			}
		}
	}
}
