/*
 * Describes one running view activity instance: its identity, why it was activated, the group
 * instance it runs in, and its view as a stream.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Windows.UI.Xaml;
using velneNex.Umbrella.Presentation.Light;

namespace velneNex.Umbrella.Presentation.Activities.ViewActivities
{
	public interface IViewActivityInstance
	{
		Guid Id { get; }

		InstanceActivationMode Mode { get; }

		IViewActivity Activity { get; }

		/// <summary>
		/// The attribute hides this from editor completion lists, but it can still be called.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		IViewActivityView View { get; }

		/// <summary>
		/// Sends the laid-out view whenever it changes.
		/// </summary>
		IObservable<ILayoutedView> GetAndObserveView();

		IViewActivitiesGroupInstance Context { get; }

		Task Stop(CancellationToken ct);

		Task<ViewModelBase> GetViewModel(CancellationToken ct);
	}
}
