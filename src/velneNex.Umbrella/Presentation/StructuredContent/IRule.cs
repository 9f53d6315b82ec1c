using velneNex.Umbrella.Patterns;
using System;
using SysReactive = System.Reactive;
using SysReactiveSubjects = System.Reactive.Subjects;
using System.Threading;
#if !W8
using System.Threading.Tasks;
#endif
using System.Windows;

namespace velneNex.Umbrella.Presentation.StructuredContent
{
	/// <summary>
	/// Validation rule for a specific type of item
	/// </summary>
	public interface IRule
	{
		/// <summary>
		/// Observe the validation result of the rule.
		/// </summary>
		IObservable<IRuleValidationResult> ObserveResult();

		/// <summary>
		/// Fetch a new rule result. If forced if falsed and a nonvalid result is currently present, no new fetch will occur
		/// and the current result will be returned
		/// </summary>
		/// <param name="ct">Token used to cancel the operation.</param>
		/// <param name="forced">true to force a fetch for a new valid result</param>
		Task<IRuleValidationResult> Validate(CancellationToken ct, bool forced = false);

		/// <summary>
		/// Invalidate the current result
		/// </summary>
		void InvalidateResult();
	}
}
