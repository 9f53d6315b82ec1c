using System;
using System.Reactive.Linq;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using velneNex.Umbrella.Presentation.Light;
using Windows.UI.Core;

namespace ApplicationFramework.Extensions
{
	/// <summary>
	/// Extension helpers for observing view state from a view model.
	/// </summary>
	public static class ViewModelBaseExtensions
	{
		/// <summary>
		/// Observes whether the view of the <see cref="ViewModelBase.Activity"/> is loaded and rendered
		/// </summary>
		/// <returns>True if it's ready to be displayed</returns>
		public static IObservable<bool> GetAndObserveIsActivityActive(this ViewModelBase vm)
		{
			// When the view changes, the subscription to the previous view's state is disposed.
			// Having no view emits false.
			return vm
				.GetActivity()
				.GetAndObserveView()
				.SelectManyDisposePrevious(
					view => view?.GetAndObserveState()
						.Select(state => state.HasFlag(LayoutedState.Loaded) && state.HasFlag(LayoutedState.Rendered) && !state.HasFlag(LayoutedState.Unloaded))
					?? Observable.Return(false, Schedulers.Default));
		}
	}
}
