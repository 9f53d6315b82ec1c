namespace velneNex.Umbrella.Views.Activities.Plugins
{
	using velneNex.Umbrella.Presentation.Activities.ViewActivities;
	using System.Diagnostics.Contracts;
	using System.Threading;
	using System.Threading.Tasks;

	/// <summary>
	/// Context of a <see cref="IControllerPlugin"/>.
	/// </summary>
	public interface IControllerPluginContext
	{
		/// <summary>
		/// The activities controller this plugin is attached to.
		/// </summary>
		IViewActivitiesController Controller { get; }

		/// <summary>
		/// Starts a new activity.
		/// </summary>
		/// <param name="ct">A cancellation token.</param>
		/// <param name="activity">The activity to start.</param>
		/// <returns></returns>
		/// <remarks>
		/// When the activity starts a view update, the stack will not be updated. Indeed, the plugin 
		/// has to decide how to act about returned values.
		/// (The view will be modified by the returned value; so we have to handle this correctly...)
		/// 
		/// <para>Calling back <see cref="IViewActivitiesController.Start"/> WITHOUT CALLING <see cref="Start(CancellationToken, IViewActivity)"/>
		/// WILL INTRODUCE A LOOP (use with care).</para>
		/// </remarks>
		Task<IViewUpdate> Start(CancellationToken ct, IViewActivity activity);

		/// <summary>
		/// Stops a running instance.
		/// </summary>
		/// <param name="ct">A cancellation token.</param>
		/// <param name="activity">The <see cref="IViewActivityInstance"/> to stop.</param>
		/// <param name="force">True to force the stopping, false to simply cancel the request.</param>
		/// <returns>A task.</returns>
		Task Stop(CancellationToken ct, IViewActivityInstance activity, bool force = true);

		/// <summary>
		/// Stops a running group.
		/// </summary>
		/// <param name="ct">A cancellation token.</param>
		/// <param name="group">The <see cref="IViewActivitiesGroupInstance"/> to stop.</param>
		/// <param name="force">True to force the stopping, false to simply cancel the request.</param>
		/// <returns>A task.</returns>
		Task Stop(CancellationToken ct, IViewActivitiesGroupInstance group, bool force = true);
	}
}
