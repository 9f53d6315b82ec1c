/*
 * Turns an observable of booleans into a stream of condition validation results.
 */
using System;

namespace velneNex.Umbrella.Presentation.Activities.Prerequisites
{
	public interface IConditionValidator
	{
		IObservable<ConditionValidationResult> Validate(IObservable<bool> getAndObserveCanRestore);
	}
}
