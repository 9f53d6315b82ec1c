using System;

namespace velneNex.Umbrella.Utilities.Services.ApplicationViewState
{
	public static class ApplicationViewStateServiceExtensions
	{
		/// <summary>
		/// Registers a state and returns the service, so that registrations can be chained.
		/// </summary>
		public static IApplicationViewStateService RegisterViewState(this IApplicationViewStateService service, string name, Action<IViewStateBuilder> builder)
		{
			service.RegisterState(name, builder);
			return service;
		}
	}
}
