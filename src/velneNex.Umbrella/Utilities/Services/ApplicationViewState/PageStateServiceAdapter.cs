using System;
using System.Reactive.Linq;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation;
using velneNex.Umbrella.Presentation.PageState;

namespace velneNex.Umbrella.Utilities.Services.ApplicationViewState
{
	/// <summary>
	/// Exposes the application view state as a stream of T for page state consumers.
	/// </summary>
	public class PageStateServiceAdapter<T> : IStateService<T>
	{
		private readonly IApplicationViewStateService _applicationViewStateService;

		public PageStateServiceAdapter(IApplicationViewStateService applicationViewStateService)
		{
			_applicationViewStateService = applicationViewStateService;
		}

		/// <summary>
		/// The name of each emitted view state is converted to T through the Conversion extension,
		/// so T must be a type that conversion supports.
		/// </summary>
		public IObservable<T> ObserveState()
		{
			return
				_applicationViewStateService.ObserveCurrentViewState()
					.Select(state => state.Name.Conversion().To<T>());
		}
	}
}
