/*
 * A running view activities group instance with a Guid id, a completion and its group. It can be
 * aborted or completed with an optional return value, and gives a linked activity's view model.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Presentation.Light;

namespace velneNex.Umbrella.Presentation.Activities.ViewActivities
{
	public interface IViewActivitiesGroupInstance
	{
		Guid Id { get; }

		ICompletion Completion { get; }

		IViewActivitiesGroup Group { get; }

		Task Abort(CancellationToken ct);

		Task Complete(CancellationToken ct, object returnValue = null);

		Task<ViewModelBase> GetOrCreateViewModel(CancellationToken ct, IViewActivity linkedActivity, IEnumerable<KeyValuePair<string, object>> parameters = null);
	}
}
