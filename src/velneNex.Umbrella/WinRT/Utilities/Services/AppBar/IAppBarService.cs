using System;
using System.Reactive;

namespace velneNex.Umbrella.WinRT.Utilities.Services.AppBar
{
	/// <summary>
	/// A service to handle requests about opening and closing the AppBar.
	/// </summary>
	public interface IAppBarService
	{
		/// <summary>
		/// Opens the AppBar.
		/// </summary>
		void Open();

		/// <summary>
		/// Closes the AppBar.
		/// </summary>
		void Close();

		/// <summary>
		/// Returns an observable of the state of the AppBar being open.
		/// </summary>
		/// <returns>
		/// An observable of the state of the appbar being open.
		/// </returns>
		IObservable<bool> ObserveIsOpen();

		/// <summary>
		/// Returns an observable of the requests of the appbar being opened.
		/// </summary>
		/// <returns>
		/// An observable of the requests of the appbar being opened.
		/// </returns>
		IObservable<Unit> ObserveOpenRequested();

		/// <summary>
		/// Returns an observable of the requests of the appbar being closed.
		/// </summary>
		/// <returns>
		/// An observable of the requests of the appbar being closed.
		/// </returns>
		IObservable<Unit> ObserveCloseRequested();
	}
}
