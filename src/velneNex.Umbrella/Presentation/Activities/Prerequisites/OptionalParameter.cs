using System;
using System.Threading;
using System.Threading.Tasks;
using CommonServiceLocator;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;

namespace velneNex.Umbrella.Presentation.Activities.Prerequisites
{
	/// <summary>
	/// A MUI prerequisite which ensure that a parameter provided to an activity at activing time is compatible with the TParam type.
	/// If you need more than a simple parameter verification please use a custom <see cref="IActivityPrerequisite"/> instead.
	/// </summary>
	/// <typeparam name="TParam">The expected type of the parameter.</typeparam>
	public class OptionalParameter<TParam> : IActivityParameterPrerequisite
	{
		private readonly FuncAsync<IServiceLocator,TParam> _defaultValueProvider;

		/// <summary>
		/// Creates a new instance of <see cref="OptionalParameter{TParam}"/>.
		/// </summary>
		/// <param name="name">The name of the parameter.</param>
		/// <param name="defaultValueProvider">The default value provider (if any).</param>
		public OptionalParameter(string name, FuncAsync<IServiceLocator, TParam> defaultValueProvider = null)
		{
			_defaultValueProvider = defaultValueProvider;
			Name = name;
		}

		#region IActivityParameterPrerequisite Members

		/// <summary>
		/// See <see cref="IActivityParameterPrerequisite.Name"/> for details.
		/// </summary>
		public string Name { get; }

		/// <summary>
		/// See <see cref="IActivityParameterPrerequisite.Type"/> for details.
		/// </summary>
		public Type Type => typeof(TParam);
		/// <summary>
		/// See <see cref="IActivityPrerequisite.Invoke(CancellationToken, ActivityLaunchingContext)"/> for details.
		/// </summary>
		/// <param name="ct">The cancellation token.</param>
		/// <param name="context">The launching context.</param>
		public async Task<PrerequisiteResult> Invoke(CancellationToken ct, ActivityLaunchingContext context)
		{
			// A missing parameter is never an error here; the prerequisite always completes.
			if (!context.Parameters.TryGetValue(Name, out object objValue))
			{
				if (_defaultValueProvider == null)
				{
					if (this.Log().IsInfoEnabled)
					{
						this.Log().InfoFormat("Optional parameter '{0}' was not set.", Name);
					}
				}
				else
				{
					if (this.Log().IsInfoEnabled)
					{
						this.Log().InfoFormat("Optional parameter '{0}' was not set, use default value provider", Name);
					}

					// The default is awaited and stored under the parameter name so later steps
					// find it; without a provider the parameter simply stays absent.
					TParam defaultValue = await _defaultValueProvider(ct, context.ServiceLocator);
					context.Parameters[Name] = defaultValue;
				}

				return PrerequisiteResult.Completed;
			}

			// Values already of type TParam are kept as they are. A null value fails this test and
			// goes to conversion.
			if (objValue is TParam typedValue)
			{
				return PrerequisiteResult.Completed;
			}

			// A failed conversion is only logged, leaving the original, unconverted value in
			// place; the launch still continues.
			try
			{
				// Try the conversion anyway
				context.Parameters[Name] = objValue.Conversion().To<TParam>();
			}
			catch (Exception e)
			{
				this.Log().Error("Provided parameter '{0}' is invalid. See inner exception for more details.".InvariantCultureFormat(Name), e);
			}

			return PrerequisiteResult.Completed;
		}

		#endregion
	}
}
