/*
 * Low-level store of named values, typed on read and write, with key listing and removal, all
 * returning IAsyncValue results.
 */
using System.Reactive;

namespace velneNex.Umbrella.Services.Contract.Settings
{
	public interface ISettingProvider
	{
		IAsyncValue<T> GetValue<T>(string name);

		IAsyncValue<Unit> SetValue<T>(string name, T value);

		IAsyncValue<string[]> GetAllKeys();

		IAsyncValue<Unit> ClearValue(string name);
	}
}
