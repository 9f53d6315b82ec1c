using System;
using SysReactiveSubjects = System.Reactive.Subjects;

namespace velneNex.Umbrella.Presentation.PageState
{
	/// <summary>
	/// Base service for active state management
	/// </summary>
	public interface IStateService<T>
	{
		/// <summary>
		/// Observe the state changes
		/// </summary>
		IObservable<T> ObserveState();
	}
}
