using System.Threading;
using System.Threading.Tasks;
using CommonServiceLocator;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Patterns;
using PresentationActivities = velneNex.Umbrella.Presentation.Activities;

namespace velneNex.Umbrella.Presentation.Activities.Prerequisites
{
	/// <summary>
	/// Represents a prerequisite acquiring a new activity parameter.
	/// </summary>
	public class StaticParameter<TParam> : PresentationActivities.Prerequisites.IActivityParameterPrerequisite
	{
		private readonly FuncAsync<IServiceLocator, TParam> _valueProvider;

		/// <summary>
		/// Creates a new instance of <see cref="StaticParameter{TParam}"/>.
		/// </summary>
		/// <param name="name">Name of the parameter.</param>
		/// <param name="valueProvider">Parameter value provider.</param>
		public StaticParameter(string name, FuncAsync<IServiceLocator, TParam> valueProvider)
		{
			// Both arguments are validated at construction, so Invoke can assume a provider and a
			// non-empty name.
			_valueProvider = valueProvider.Validation().NotNull(nameof(valueProvider));
			Name = name.Validation().NotNullOrEmpty(nameof(name));
		}

		/// <summary>
		/// Gets the name of the activity parameter.
		/// </summary>
		public string Name { get; }

		/// <summary>
		/// Gets the type of the parameter.
		/// </summary>
		public System.Type Type => typeof(TParam);

		/// <summary>
		/// Ensures that {Name} parameter is defined.
		/// </summary>
		/// <param name="ct">Cancellation token.</param>
		/// <param name="context">Launching context.</param>
		public async Task<PrerequisiteResult> Invoke(CancellationToken ct, ActivityLaunchingContext context)
		{
			var parameters = context.Parameters;
			var name = Name;
			// The value is boxed to object so it fits the untyped parameter dictionary; a null
			// value is stored as null.
			var value = await _valueProvider(ct, context.ServiceLocator) as object;

			// The indexer overwrites any value already stored under this name rather than failing
			// on a duplicate.
			parameters[name] = value;

			return PrerequisiteResult.Completed;
		}
	}
}
