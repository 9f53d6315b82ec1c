namespace velneNex.Umbrella.Views.Activities.Plugins
{
	using System;
	using System.Reactive.Disposables;
	using System.Threading;
	using System.Threading.Tasks;
	using velneNex.Umbrella.Presentation.Activities.ViewActivities;
	using velneNex.Umbrella.Views.Activities.Layouting;

	/// <summary>
	/// Base class of the plugins of the <see cref="ViewActivitiesController"/>: it keeps the context
	/// the plugin is attached to, and lets the plugin override only the steps it cares about.
	/// </summary>
	public abstract class ControllerPluginBase : IControllerPlugin
	{
		/// <summary>
		/// The context the plugin is attached to (null while detached).
		/// </summary>
		protected IControllerPluginContext Context { get; private set; }

		/// <summary>
		/// The controller the plugin is attached to (null while detached).
		/// </summary>
		protected ViewActivitiesController Controller => Context?.Controller as ViewActivitiesController;

		/// <inheritdoc />
		public IDisposable Attach(IControllerPluginContext context)
		{
			if (context == null) throw new ArgumentNullException(nameof(context));
			if (Context != null) throw new InvalidOperationException("The plugin is already attached to a controller.");

			Context = context;

			var attachment = OnAttached() ?? Disposable.Empty;

			return Disposable.Create(() =>
			{
				attachment.Dispose();
				Context = null;
			});
		}

		/// <summary>
		/// Called once the plugin is attached; the returned value is disposed when it is detached.
		/// </summary>
		protected virtual IDisposable OnAttached() => Disposable.Empty;

		/// <inheritdoc />
		Task<IViewUpdate> IControllerPlugin.OnUpdating(CancellationToken ct, IViewUpdate request, IViewActivityStack stack) => OnUpdating(ct, request, stack);

		/// <inheritdoc />
		Task IControllerPlugin.OnUpdated(CancellationToken ct, IViewActivityInstance[] removedFromView, IViewActivityStack stack) => OnUpdated(ct, removedFromView, stack);

		/// <summary>
		/// See <see cref="IControllerPlugin.OnUpdating"/>; by default the request passes unchanged.
		/// </summary>
		protected virtual Task<IViewUpdate> OnUpdating(CancellationToken ct, IViewUpdate request, IViewActivityStack stack) => Task.FromResult(request);

		/// <summary>
		/// See <see cref="IControllerPlugin.OnUpdated"/>; by default nothing is done.
		/// </summary>
		protected virtual Task OnUpdated(CancellationToken ct, IViewActivityInstance[] removedFromView, IViewActivityStack stack) => Task.CompletedTask;
	}
}
