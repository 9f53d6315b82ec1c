/*
 * Contracts for named view states: a state is registered with a builder whose condition list is
 * filled, each condition is tested against a Size, and the current state is observed by name.
 */
using System;
using System.Collections.Generic;
using Windows.Foundation;

namespace velneNex.Umbrella.Utilities.Services.ApplicationViewState
{
	public interface IApplicationViewStateService
	{
		IObservable<IViewState> ObserveCurrentViewState();
		void RegisterState(string name, Action<IViewStateBuilder> builder);
	}

	public interface IViewStateBuilder
	{
		IList<IViewStateCondition> Conditions { get; }
	}
	public interface IViewStateCondition
	{
		bool Evaluate(Size size);
	}

	public interface IViewState
	{
		string Name { get; }
	}
}
