namespace velneNex.Umbrella.Views.Activities.Plugins
{
	using velneNex.Umbrella.Presentation.Activities.ViewActivities;
	using System;
	using System.Diagnostics.Contracts;
	using System.Threading;
	using System.Threading.Tasks;

	/// <summary>
	/// Defines a plugin of the <see cref="IViewActivitiesController"/>.
	/// </summary>
	public interface IControllerPlugin
	{
		/// <summary>
		/// Attaches the plugin to the controller (initializes the plugin). 
		/// </summary>
		/// <param name="context">The plugin context.</param>
		/// <returns>A <see cref="IDisposable"/>.</returns>
		/// <remarks>
		/// The disposal of the returned object detaches the plugin.
		/// </remarks>
		IDisposable Attach(IControllerPluginContext context);

		/// <summary>
		/// Invoked when the view is updating.
		/// </summary>
		/// <param name="ct">A cancellation token.</param>
		/// <param name="request">The view update request.</param>
		/// <param name="stack">The navigation stack.</param>
		/// <returns>The updated request, or null if the request must be aborted.</returns>
		/// <remarks>
		/// The plugin can call <see cref="IViewActivityStack.UpdateTop"/> or <see cref="IViewActivityStack.Clear"/> to simulate
		/// its own navigation. 
		/// 
		/// <para>The plugin can call directly <see cref="IViewActivitiesController.Start"/> for other navigation; this may introduce a loop (use with care).</para>
		/// </remarks>
		Task<IViewUpdate> OnUpdating(CancellationToken ct, IViewUpdate request, IViewActivityStack stack);

		/// <summary>
		/// Invoked when the view has been updated.
		/// </summary>
		/// <param name="ct">A cancellation token.</param>
        /// <param name="removedFromView"></param>
        /// <param name="stack">The navigation stacks.</param>
        /// <returns>A task.</returns>
        /// <remarks>
        /// The plugin can call <see cref="IViewActivityStack.UpdateTop"/> or <see cref="IViewActivityStack.Clear"/> to simulate
        /// its own navigation. 
        /// 
        /// <para>The plugin can call directly <see cref="IViewActivitiesController.Start"/> for other navigation; this may introduce a loop (use with care).</para>
        /// </remarks>
        Task OnUpdated(CancellationToken ct, IViewActivityInstance[] removedFromView, IViewActivityStack stack);
    }
}
