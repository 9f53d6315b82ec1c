using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;

namespace velneNex.Umbrella.WinRT.Utilities.Services.Settings
{
	/// <summary>
	/// Provides methods to interact with settings.
	/// </summary>
	public interface ISettingsService
	{
		/// <summary>
		/// Gets a value from its name.
		/// </summary>
		/// <typeparam name="T">
		/// The type of the value to get.
		/// </typeparam>
		/// <param name="name">
		/// The name of the value to get.
		/// </param>
		/// <param name="defaultSelector">
		/// a map from a null setting value to a non-null value.
		/// </param>
		/// <returns>
		/// An observable of a setting value of type T.
		/// </returns>
		IObservable<T> GetValue<T>(string name, Func<T> defaultSelector = null);

		/// <summary>
		/// Sets a value from its name.
		/// </summary>
		/// <typeparam name="T">
		/// The type of the value to set.
		/// </typeparam>
		/// <param name="name">
		/// The name of the value to set.
		/// </param>
		/// <param name="value">
		/// The value to set.
		/// </param>
		/// <returns>
		/// An async operation to track the write operation.
		/// </returns>
		IAsyncValue<Unit> SetValue<T>(string name, T value);
	}
}
