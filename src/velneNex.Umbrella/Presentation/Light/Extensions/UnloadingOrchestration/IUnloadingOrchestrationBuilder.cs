using velneNex.Umbrella.Builder;
using SysReactive = System.Reactive;
#if !W8
#endif
using System.Windows;
using SysReactiveSubjects = System.Reactive.Subjects;
using SysReactiveConcurrency = System.Reactive.Concurrency;
using SysReactiveLinq = System.Reactive.Linq;

namespace velneNex.Umbrella.Presentation.Light.Extensions.UnloadingOrchestration
{
	public interface IControlUnloadingProvider
	{
		/// <summary>
		/// Pilot visibility for a <paramref name="viewContext"/>.
		/// This will keep the actual view initialized, for later switching to visible.
		/// </summary>
		/// <remarks>
		/// <paramref name="visible"/> represents the state of visibility
		/// </remarks>
		IAsyncValue<SysReactive.Unit> SetControlVisibility(ViewContext viewContext, bool visible);
	}

	/// <summary>
	/// A builder for the unloading orchestration
	/// </summary>
	public interface IUnloadingOrchestrationBuilder
	{
		/// <summary>
		/// The owning builder
		/// </summary>
		IViewModelBuilder ParentBuilder { get; }

		/// <summary>
		/// Specifies the unloading orchestration strategy.
		/// </summary>
		IUnloadingOrchestrationStrategy UnloadingStrategy { get; }

		/// <summary>
		/// Specifies the unloading control strategy.
		/// </summary>
		IControlUnloadingProvider ControlUnloadingProvider { get; }
	}

	internal interface IUnloadingOrchestrationBuilderInternal : IUnloadingOrchestrationBuilder
	{
		new IUnloadingOrchestrationStrategy UnloadingStrategy { set; }

		new IControlUnloadingProvider ControlUnloadingProvider { set; }
	}
}
