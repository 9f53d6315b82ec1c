using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace velneNex.Umbrella.Presentation.StructuredContent.Fields
{
	/// <summary>
	/// Content definition describes a field or a content group
	/// </summary>
	public interface IContentDefinition
	{
		/// <summary>
		/// Name of the template
		/// </summary>
		string TemplateName { get; }

		/// <summary>
		/// Containers of this template
		/// </summary>
		string[] Containers { get; }
	}

	/// <summary>
	/// A base field / group
	/// </summary>
	public interface IContentFieldBase
	{
	    string Name { get; }

		string Label { get; }

		IContentDefinition Definition { get; }

		/// <summary>
		/// Disabling should only block editing; the content is expected to stay visible, as stated
		/// for SetEnability.
		/// </summary>
		IObservable<bool> Enability { get; }

		IDictionary<string, object> CustomData { get; }

        /// <summary>
        /// Each emission is a whole array of rule results for this field or group.
        /// </summary>
        IObservable<IRuleValidationResult[]> ValidationResult { get; }

	    /// <summary>
	    /// Cancellation goes through ct; forced is optional and defaults to false when omitted.
	    /// </summary>
	    Task<IRuleValidationResult[]> ValidateRulesAndGetResults(CancellationToken ct, bool forced = false);
	}
}
