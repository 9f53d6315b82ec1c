/*
 * Settings addressed by TKey. Reads return observables and take a default selector, either plain
 * or asynchronous, and GetAllKeys can take a converter from string to TKey.
 */
using System;
using System.Reactive;

namespace velneNex.Umbrella.Services.Contract.Settings
{
	public interface ISettingsService<TKey>
	{
        IObservable<TValue> GetValue<TValue>(TKey key, Func<TValue> defaultSelector = null);

        IObservable<TValue> GetValue<TValue>(TKey key, Func<IAsyncValue<TValue>> defaultSelector);

		IAsyncValue<Unit> SetValue<TValue>(TKey key, TValue value);

		IAsyncValue<TKey[]> GetAllKeys(Func<string, TKey> stringToTKeyConverter = null);

		IAsyncValue<Unit> ClearValue(TKey key);
	}
}
