/*
 * Defines a condition as three factories: a one-shot satisfaction check, an observable
 * satisfaction stream, and an async step producing a PrerequisiteResult.
 */
using System;
using System.Reactive.Linq;
using CommonServiceLocator;

namespace velneNex.Umbrella.Presentation.Activities.Prerequisites
{
	public interface IConditionDefinition
	{
		FuncAsync<IActivity, IServiceLocator, bool> IsSatisfied();

		Func<IServiceLocator, IObservable<bool>> GetAndObserveIsSatisfied();

		FuncAsync<IServiceLocator, PrerequisiteResult> Acquire();
	}
}
