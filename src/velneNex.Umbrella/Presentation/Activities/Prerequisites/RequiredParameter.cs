using System;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;

namespace velneNex.Umbrella.Presentation.Activities.Prerequisites
{
	/// <summary>
	/// A MUI prerequisite which ensure that a parameter provided to an activity at activing time is compatible with the TParam type.
	/// If you need more than a simple parameter verification please use a custom <see cref="IActivityPrerequisite"/> instead.
	/// </summary>
	/// <typeparam name="TParam">The expected type of the parameter.</typeparam>
	public sealed class RequiredParameter<TParam> : IActivityParameterPrerequisite
	{
		/// <summary>
		/// Creates a new instance of <see cref="RequiredParameter{TParam}"/>.
		/// </summary>
		/// <param name="name">The name of the parameter.</param>
		public RequiredParameter(string name)
		{
			// Empty or null names are rejected at construction rather than at launch.
			Name = name.Validation().NotNullOrEmpty(nameof(name));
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
			if (!context.Parameters.TryGetValue(Name, out object objValue))
			{
				// A missing parameter aborts the launch, reported as ArgumentNullException with
				// the expected type in the message.
				throw new ArgumentNullException("You must provide parameter '{0}' of type '{1}'.".InvariantCultureFormat(Name, typeof(TParam).Name));
			}

			if (objValue is TParam typedValue)
			{
				return PrerequisiteResult.Completed;
			}

			// On success the converted value replaces the original, so later consumers see a
			// TParam.
			try
			{
				// Try the conversion anyway
				context.Parameters[Name] = objValue.Conversion().To<TParam>();
			}
			catch(Exception e)
			{
				// Unlike the optional case, a conversion failure aborts the launch, with the
				// converter's error kept as inner exception.
				throw new InvalidCastException("Provided parameter '{0}' is invalid. See inner exception for more details.".InvariantCultureFormat(Name), e);
			}

			return PrerequisiteResult.Completed;
		}

		#endregion
	}
}
