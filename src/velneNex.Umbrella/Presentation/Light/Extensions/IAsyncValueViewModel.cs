using System;
using System.ComponentModel;
using System.Windows.Input;

namespace velneNex.Umbrella.Presentation.Light.Extensions
{
	/// <summary>
	/// A view model exposing an asynchronously fetched value
	/// </summary>
	public interface IAsyncValueViewModel : IDisposable
	{
		/// <summary>
		/// Observable sequence of the full state
		/// </summary>
		IObservable<AsyncValueState> FullState { get; }

		/// <summary>
		/// Observable sequence of the data state
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		IObservable<AsyncValueDataState> State { get; }

		/// <summary>
		/// Command fetching the value
		/// </summary>
		ICommand Fetch { get; }

		/// <summary>
		/// Observable sequence of the value
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		IObservable<ValueContext> Value { get; }

		/// <summary>
		/// Observable sequence of the errors
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		IObservable<Exception> Error { get; }

		/// <summary>
		/// Notifies that the view is initialized
		/// </summary>
		void ViewInitialized();

		/// <summary>
		/// Name of the view model
		/// </summary>
		string Name { get; }

		/// <summary>
		/// <see langword="true"/> if the view model is disposed
		/// </summary>
		bool IsDisposed { get; }

		/// <summary>
		/// Clears the value
		/// </summary>
		void Clear();
	}
}
