using velneNex.Umbrella.Builder;
using System.Collections.Generic;
using SysReactive = System.Reactive;
using SysReactiveSubjects = System.Reactive.Subjects;
using SysReactiveConcurrency = System.Reactive.Concurrency;
using SysReactiveLinq = System.Reactive.Linq;
#if !W8
#endif
using System.Windows;

namespace velneNex.Umbrella.Presentation.Light.Extensions.LoadingOrchestration
{
	/// <summary>
	/// A builder for the loading orchestration
	/// </summary>
	public interface ILoadingOrchestrationBuilder
	{
		/// <summary>
		/// The owning builder
		/// </summary>
		IViewModelBuilder ParentBuilder { get; }

		/// <summary>
		/// Specifies the loading orchestration strategy.
		/// </summary>
		ILoadingOrchestrationStrategy LoadingStrategy { get; }
	}

	internal interface ILoadingOrchestrationBuilderInternal : ILoadingOrchestrationBuilder
	{
		List<SysReactiveSubjects.ISubject<bool>> CanLoadObservers { get; }

		new ILoadingOrchestrationStrategy LoadingStrategy { set; }
	}
}
