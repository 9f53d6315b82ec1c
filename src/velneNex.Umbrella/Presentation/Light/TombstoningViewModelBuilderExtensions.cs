/*
 * Makes a view model save and restore its state through an IPersistentStoreProvider.
 * TombstoneAware gets or creates one TombstoneAwareViewModelBuilder per owner, cached in the
 * owner's VolatileStore, and registers that builder's Build as a build dependency. Build registers
 * a ViewModelPersistor with the store provider and ties the registration's disposal to the owner's
 * subscriptions. SaveState snapshots the property store, minus ignored keys, together with the
 * last value of each included dynamic property. LoadState puts those values back and then calls
 * the restored callback.
 */
namespace velneNex.Umbrella.Presentation.Light
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Reactive.Linq;

	using velneNex.Umbrella.Extensions;
	using velneNex.Umbrella.Presentation;
	using velneNex.Umbrella.Services.Contract.Persistence;
	using velneNex.Umbrella.Patterns;
	using velneNex.Umbrella.Collections;

	/// <remarks /> 
	public static class TombstoningViewModelBuilderExtensions
	{
		/// <summary>
		/// The child builder is cached under this key, so repeated TombstoneAware calls on one view
		/// model configure the same builder.
		/// </summary>
		private const string TombstoneBuilder = "ViewModel.Tombstone.Builder";

		/// <remarks /> 
		public static IViewModelBuilder TombstoneAware(this IViewModelBuilder builder, Func<ITombstoneAwareViewModelBuilder, ITombstoneAwareViewModelBuilder> selector = null)
		{
			var childBuilder = GetChildrenBuilder(builder);

			if (selector != null)
			{
				// The selector's return value is discarded; its settings take effect because they
				// mutate the cached builder in place.
				selector(childBuilder);
			}

			return builder;
		}

		/// <remarks /> 
		private static TombstoneAwareViewModelBuilder GetChildrenBuilder(IViewModelBuilder parentBuilder)
		{
			return (TombstoneAwareViewModelBuilder)((IViewModelExtensionSource)parentBuilder.Owner)
				 .VolatileStore
				 .FindOrCreate(TombstoneBuilder, () =>
				 {
					 var newBuilder = new TombstoneAwareViewModelBuilder(parentBuilder);

					 // This runs only inside the create factory, so Build is registered once per
					 // owner even if TombstoneAware is called several times.
					 parentBuilder.RegisterBuildDependency(() => newBuilder.Build(), false);
					 return newBuilder;
				 });
		}

		private class TombstoneAwareViewModelBuilder : ITombstoneAwareViewModelBuilder
		{
			private readonly IViewModelBuilder _parentBuilder;
			private List<string> _ignoredProperties = new List<string>();
			private List<string> _includedDynamicProperties = new List<string>();

			public TombstoneAwareViewModelBuilder(IViewModelBuilder parentBuilder)
			{
				_parentBuilder = parentBuilder;
				// The parent's property store is replaced by a fresh synchronized dictionary;
				// SaveState later reads it under its Lock.
				_parentBuilder.PropertyStore = new SynchronizedDictionary<string, object>();
			}

			/// <remarks /> 
			public IEnumerable<string> IgnoredProperties
			{
				get { return _ignoredProperties; }
			}

			/// <remarks /> 
			public IEnumerable<string> IncludedDynamicProperties
			{
				get { return _includedDynamicProperties; }
			}

			/// <remarks /> 
			public void AddIgnoredProperties(string name)
			{
				_ignoredProperties.Add(name);
			}
			/// <remarks /> 
			internal void Build()
			{
				// The ignored list is copied with ToArray at build time, so names ignored after
				// Build are not excluded. Included dynamic properties, by contrast, are read live
				// from the builder on every save.
				_parentBuilder.Owner
					.ServiceLocator
					.GetInstance<IPersistentStoreProvider>()
					.Register(new ViewModelPersistor(this, _ignoredProperties.ToArray()))
					.DisposeWith(_parentBuilder.Owner.Subscriptions);
			}

			public IViewModelBuilder ParentBuilder
			{
				get { return _parentBuilder; }
			}

			/// <remarks /> 
			public Action RestoredAction { get; set; }

			/// <remarks /> 
			public Action PersistingAction { get; set; }

			/// <remarks /> 
			public void AddDynamicProperty(string property)
			{
				_includedDynamicProperties.Add(property);
			}
		}

		private class ViewModelPersistor : IPersistableState
		{
			private readonly ViewModelBase _viewModelBase;
			private readonly IViewModelExtensionSource _extensionSource;
			private readonly string[] _ignoredFields;
			private readonly ITombstoneAwareViewModelBuilder _builder;

			public ViewModelPersistor(ITombstoneAwareViewModelBuilder builder, string[] ignoredFields)
			{
				_builder = builder;
				_viewModelBase = builder.ParentBuilder.Owner;
				_extensionSource = _viewModelBase;
				_ignoredFields = ignoredFields;
			}

			public string Id
			{
				// The id is the view model's full type name, so two instances of the same type
				// report the same Id.
				get { return _viewModelBase.GetType().FullName; }
			}

			public object SaveState()
			{
				// The persisting callback runs before the snapshot so it can still update stored
				// values.
				if (_builder.PersistingAction != null)
				{
					_builder.PersistingAction();
				}
				// Entries are copied into a new dictionary while the read lock is held.
				var propertyFields = _extensionSource
					.PropertyStore.Lock.Read(s => s
						.Where(item => !_ignoredFields.Contains(item.Key))
						.ToDictionary(kpv => kpv.Key, kpv => kpv.Value));

				var dynamicFields = _extensionSource
					.DynamicProperties.Properties
					.Where(p => _builder.IncludedDynamicProperties.Contains(p.Name))
					.ToDictionary(p => p.Name, p => ((_IDynamicProperty)p).GetLastValue());


				// The state is a two-element array of regular fields, then dynamic fields;
				// LoadState reads it in this order.
				return new object[] { propertyFields, dynamicFields };
			}

			public void LoadState(object state)
			{
				if (state == null)
				{
					return;
				}

				// This expects the array shape produced by SaveState; any other shape fails the
				// cast.
				var tuple = (object[])state;
				var regularFields = (IDictionary<string, object>)tuple[0];
				var dynFields = (IDictionary<string, object>)tuple[1];

				if (regularFields != null)
				{
					// The whole store is replaced with a copy of the saved entries instead of
					// merging them.
					_extensionSource.PropertyStore = new SynchronizedDictionary<string, object>(regularFields);
				}

				if (dynFields != null)
				{
					foreach (var prop in dynFields)
					{
						// Each saved value is registered by name. When the property's stream first
						// emits, the saved value is pushed back as a PropertyChangedMessage. The
						// subscription is disposed together with the view model.
						var newProp = _extensionSource.DynamicProperties.Register(prop.Key);
						newProp.Value
							.Take(1)
							.Subscribe(_ => newProp.Value.OnNext(new PropertyChangedMessage(this, prop.Value)),
							ex => this.Log().Error(ex))
							.DisposeWith(_viewModelBase.Subscriptions);
					}
					if (_builder.RestoredAction != null)
					{
						// Called after dynamic properties are set
						_builder.RestoredAction();
					}
				}
				else if (_builder.RestoredAction != null)
				{
					// Also call if no dynamic properties are set
					_builder.RestoredAction();
				}
			}
		}


	}
}
