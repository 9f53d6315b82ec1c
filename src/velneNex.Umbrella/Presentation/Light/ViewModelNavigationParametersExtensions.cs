/*
 * Gives view models access to navigation parameters and entities. A static WeakAttachedDictionary
 * keys values by view-model instance and name. AttachNavigationParameters, AttachParameters and
 * AttachNavigationParametersFrom fill it, and the getters read it. Every getter first looks in the
 * activity parameter dictionary stored under a reserved key and converts any hit. Otherwise it
 * falls back to the attached navigation values. Entities are stored as tasks under the parameter
 * name plus the entity suffix.
 */
namespace velneNex.Umbrella.Presentation.Light
{
	using System;
	using System.Collections.Generic;
	using System.Reactive;
	using System.Reactive.Linq;
	using System.Reactive.Subjects;
	using System.Threading.Tasks;

	using velneNex.Umbrella.Extensions;
	using Client;
	using velneNex.Umbrella.Collections;
	using velneNex.Umbrella.Services;
	using System.ComponentModel;
	using velneNex.Umbrella.Presentation.Navigation;
	using System.Threading;

	/// <remarks /> 
	public static class ViewModelNavigationParametersExtensions
	{
		/// <summary>
		/// A single table is shared by all view models; the view-model instance and the name
		/// together form the key.
		/// </summary>
		private static readonly WeakAttachedDictionary<ViewModelBase, string> __viewModelParameters = new WeakAttachedDictionary<ViewModelBase, string>();

		/// <remarks/> 
		public static string GetParameter(this ViewModelBase viewModel, string parameterName)
		{
			object objectValue;
			if (GetActivityParameters(viewModel).TryGetValue(parameterName, out objectValue))
			{
				return ConvertTo<string>(objectValue);
			}
			// A name that was not attached logs a warning and yields null instead of throwing.
			return __viewModelParameters.GetValue<string>(viewModel, parameterName, () =>
			{
				viewModel.Log().Warn("Parameter {0} was not provided to view-model {1}".InvariantCultureFormat(parameterName, viewModel.ToString()));
				return null;
			});
		}

		/// <remarks/> 
		public static string GetRequiredParameter(this ViewModelBase viewModel, string parameterName)
		{
			object objectValue;
			if (GetActivityParameters(viewModel).TryGetValue(parameterName, out objectValue))
			{
				return ConvertTo<string>(objectValue);
			}
			// The required variant throws ArgumentNullException instead, naming the missing
			// parameter.
			return __viewModelParameters.GetValue<string>(viewModel, parameterName, () => { throw new ArgumentNullException(parameterName); });
		}

		/// <remarks/> 
		public static TOutput GetParameter<TOutput>(this ViewModelBase viewModel, string parameterName)
		{
			object objectValue;
			if (GetActivityParameters(viewModel).TryGetValue(parameterName, out objectValue))
			{
				return ConvertTo<TOutput>(objectValue);
			}
			// Outside the activity parameters, the value is read as a string and then converted to
			// TOutput.
			return viewModel.GetParameter(parameterName).SelectOrDefault(v => v.Conversion().To<TOutput>());
		}

		/// <remarks/> 
		public static TOutput GetRequiredParameter<TOutput>(this ViewModelBase viewModel, string parameterName)
		{
			object objectValue;
			if (GetActivityParameters(viewModel).TryGetValue(parameterName, out objectValue))
			{
				return ConvertTo<TOutput>(objectValue);
			}
			return viewModel.GetRequiredParameter(parameterName).SelectOrDefault(v => v.Conversion().To<TOutput>());
		}

		/// <summary>
		/// The suffix keeps an entity apart from a plain parameter of the same name; for example,
		/// "order" and "order_entity" are separate entries.
		/// </summary>
		private const string ENTITY_PARAMETER_SUFFIX = "_entity";

		/// <remarks/> 
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("Use GetOrCreateParamEntity", true)]
		public static Task<T> GetOrCreateEntity<T>(this ViewModelBase viewModel, CancellationToken ct, string parameterName, EntityFactory<T> factory)
		{
			return viewModel.GetOrCreateParamEntity(ct, parameterName, factory);
		}

		/// <remarks/> 
		public static async Task<T> GetOrCreateParamEntity<T>(this ViewModelBase viewModel, CancellationToken ct, string parameterName, EntityFactory<T> factory)
		{
			object objectValue;
			if (GetActivityParameters(viewModel).TryGetValue(parameterName, out objectValue))
			{
				return ConvertTo<T>(objectValue);
			}

			// If navigation supplied an entity, AttachNavigationParameters has already stored it
			// under this key as a completed task. Otherwise the factory builds the entity from the
			// parameter's string value.
			var item = await __viewModelParameters.GetValue<Task<object>>(viewModel, parameterName + ENTITY_PARAMETER_SUFFIX, async () =>
			{
				return await factory(viewModel.CancellationToken, viewModel.GetParameter(parameterName));
			});
			// The result is cast directly to T, so an entity of another type throws
			// InvalidCastException.
			return (T)item;
		}


		/// <remarks/> 
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("Use GetOrCreateRequiredParamEntity", true)]
		public static Task<T> GetOrCreateRequiredEntity<T>(this ViewModelBase viewModel, CancellationToken ct, string parameterName, EntityFactory<T> factory)
		{
			return viewModel.GetOrCreateRequiredParamEntity(ct, parameterName, factory);
		}

		/// <remarks/> 
		public static async Task<T> GetOrCreateRequiredParamEntity<T>(this ViewModelBase viewModel, CancellationToken ct, string parameterName, EntityFactory<T> factory)
		{
			object objectValue;
			if (GetActivityParameters(viewModel).TryGetValue(parameterName, out objectValue))
			{
				return ConvertTo<T>(objectValue);
			}


			var item = await __viewModelParameters.GetValue<Task<object>>(viewModel, parameterName + ENTITY_PARAMETER_SUFFIX, async () =>
			{
				// GetRequiredParameter is used here, so a missing parameter throws inside the
				// factory call.
				return await factory(viewModel.CancellationToken, viewModel.GetRequiredParameter(parameterName));
			});
			return (T)item;
		}

		internal static void AttachNavigationParameters(this ViewModelBase viewModel, NavigationRequest navigationRequest)
		{
			if (navigationRequest != null)
			{
				var parameters = navigationRequest.Parameters;
				if (parameters != null)
				{
					foreach (var key in parameters.Keys)
					{
						// Every navigation parameter is copied into the table under its own key.
						__viewModelParameters.SetValue(viewModel, key, parameters[key]);
					}
				}

				// The entity is used only when it is a Dictionary<string, object>; entities of any
				// other type are skipped here.
				var entity = navigationRequest.GetEntity() as Dictionary<string, object>;
				if (entity != null)
				{
					foreach (var key in entity.Keys)
					{
						// Each entry is wrapped in a completed task, so the entity getters can
						// await it the same way as a factory result.
						__viewModelParameters.SetValue(viewModel, key + ENTITY_PARAMETER_SUFFIX, Task.FromResult(entity[key]));
					}
				}
			}
		}

		internal static void AttachParameters(this ViewModelBase viewModel, IDictionary<string, object> parameters)
		{
			// A null argument is replaced by an empty dictionary, so lookups never run against
			// null.
			__viewModelParameters.SetValue(viewModel, "__Activity__Parameters__", parameters ?? new Dictionary<string, object>());
		}

		private static IDictionary<string, object> GetActivityParameters(this ViewModelBase vm)
		{
			// When nothing has been attached, an empty dictionary makes TryGetValue simply miss.
			return __viewModelParameters.GetValue<IDictionary<string, object>>(vm, "__Activity__Parameters__", () => new Dictionary<string, object>());
		}

		/// <summary>
		/// A null value gives default(TValue), for example 0 for int. A value already of type
		/// TValue is returned as is; anything else goes through Conversion.
		/// </summary>
		private static TValue ConvertTo<TValue>(object value)
		{
			if (value == null)
			{
				return default(TValue);
			}

			if (value is TValue)
			{
				return (TValue)value;
			}

			return value.Conversion().To<TValue>();
		}

		internal static void AttachNavigationParametersFrom(this ViewModelBase childViewModel, ViewModelBase parentViewModel)
		{
			// Every entry attached to the parent is copied to the child, including the activity
			// parameters under the reserved key.
			__viewModelParameters.CopyValues(parentViewModel, childViewModel);
		}
	}
}
