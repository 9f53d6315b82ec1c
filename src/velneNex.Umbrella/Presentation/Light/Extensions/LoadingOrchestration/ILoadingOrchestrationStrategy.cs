using System;
#if !W8
using System.Windows;
#endif
using SysReactive = System.Reactive;
using SysReactiveSubjects = System.Reactive.Subjects;
using SysReactiveLinq = System.Reactive.Linq;

namespace velneNex.Umbrella.Presentation.Light.Extensions.LoadingOrchestration
{
	/// <summary>
	/// Describes a strategy of page orchestration
	/// </summary>
	public interface ILoadingOrchestrationStrategy : IDisposable
	{
		/// <summary>
		/// Initializes an orchestrator to be used with this strategy.
		/// </summary>
		void Initialize(IView view);

		/// <summary>
		/// Observes or polls to see if a view can be subscribed to.
		/// </summary>
		/// <returns>An observable sequence</returns>
		/// <param name="viewName">The name of the view</param>
		IObservable<bool> ObserveCanLoad(string viewName);
	}
}
