/*
 * Holds a set of condition results and reduces them to one overall state.
 */
using System.Collections.Generic;
using System.Linq;
using velneNex.Umbrella.Extensions;

namespace velneNex.Umbrella.Presentation.Activities
{
	public class ConditionsValidationSummary
	{
		public static ConditionsValidationSummary Empty = new ConditionsValidationSummary();

		public ConditionsValidationSummary(params ConditionValidationResult[] details)
		{
			Details = details;
		}

		public ConditionValidationState GlobalState
		{
			get
			{
				// Picks the highest state by underlying integer, e.g. states valued 1 and 3 give
				// the one valued 3; with no details MaxOrDefault decides.
				return (ConditionValidationState)Details
					.Select(result => (int)result.State)
					.MaxOrDefault();
			}
		}
		public IEnumerable<ConditionValidationResult> Details { get; }
	}
}
