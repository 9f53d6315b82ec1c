/*
 * Exposes an optional default window and the stack, visible and active instance sequences, each
 * with a Global counterpart.
 */
using System.Collections.Generic;

namespace velneNex.Umbrella.Presentation.Activities.ViewActivities
{
	public interface IViewActivityStack
	{
		int? DefaultWindow { get; }

		IEnumerable<IViewActivityInstance> Stack { get; }

		IEnumerable<IViewActivityInstance> Visibles { get; }

		IEnumerable<IViewActivityInstance> Actives { get; }

		IEnumerable<IViewActivityInstance> GlobalStack { get; }

		IEnumerable<IViewActivityInstance> GlobalVisibles { get; }

		IEnumerable<IViewActivityInstance> GlobalActives { get; }
	}
}
