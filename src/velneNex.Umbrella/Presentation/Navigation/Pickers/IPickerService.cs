#if !W8
using System.Threading.Tasks;
#endif
using System;
using System.Collections.Generic;
using SysReactive = System.Reactive;
using SysReactiveSubjects = System.Reactive.Subjects;
using System.Threading;

namespace velneNex.Umbrella.Presentation.Navigation.Pickers
{
	/// <summary>
	/// A service used to pick a listitem to a dynamically registered list view.
	/// </summary>
	public interface IPickerService
	{
		/// <summary>
		/// Pick a value.
		/// </summary>
		/// <param name="ct">Token used to cancel the operation</param>
		/// <param name="selectionAction">An action called on selection</param>
		/// <param name="cancelationAction">A handler called when the pick is cancelled</param>
		/// <param name="firstNavigationEntity">Entity used for the initial navigation of
		/// the picking window</param>
		/// <param name="firstNavigationParameters">Parameters sent to the picking page</param>
		/// <typeparam name="TValue">Type of returned object</typeparam>
		Task<TValue> Pick<TValue>(CancellationToken ct,
			Func<CancellationToken, TValue, Task> selectionAction = null,
			Func<CancellationToken, Task> cancelationAction = null,
			object firstNavigationEntity = null,
			KeyValuePair<string, string>[] firstNavigationParameters = null);

		/// <summary>
		/// Pick a value.
		/// </summary>
		/// <param name="ct">Token used to cancel the operation</param>
		/// <param name="selectionAction">An action called on selection</param>
		/// <param name="cancelationAction">A handler called when the pick is cancelled</param>
		/// <param name="parameters">Transient parameters sent
		/// to the picking page.</param>
		/// <typeparam name="TValue">Type of returned object</typeparam>
		Task<TValue> Pick<TValue>(CancellationToken ct,
			Func<CancellationToken, TValue, Task> selectionAction = null,
			Func<CancellationToken, Task> cancelationAction = null,
			KeyValuePair<string, object>[] parameters = null);

		/// <summary>
		/// Current running controller. <see langword="null" /> when no
		/// picker is running.
		/// </summary>
		IPickerController CurrentController { get; }

		/// <summary>
		/// False if <see cref="CurrentController"/> is <see langword="null"/>, true otherwise.
		/// </summary>
		bool HasCurrentController { get; }
	}
}
