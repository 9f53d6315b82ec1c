using System;
#if !W8
using System.Windows;
#endif
using SysReactive = System.Reactive;
using SysReactiveSubjects = System.Reactive.Subjects;
using SysReactiveLinq = System.Reactive.Linq;

namespace velneNex.Umbrella.Presentation.Light.Extensions.UnloadingOrchestration
{
	/// <summary>
	/// Describes a strategy of page orchestration
	/// </summary>
	public interface IUnloadingOrchestrationStrategy : IDisposable
	{
		/// <summary>
		/// Initializes an orchestrator to be used with this strategy.
		/// </summary>
		void Initialize(IView view);

		/// <summary>
		/// Observes or polls to see if a view should be hidden or really unload.
		/// </summary>
		/// <returns>An observable sequence</returns>
		/// <param name="viewName">The name of the view</param>
		IObservable<bool> ObserveShouldBeVisible(string viewName);
	}

}
