/*
 * Adds bulk operations to a settings service by listing its keys, optionally filtering them by
 * their string form, and clearing each matching key through separate ClearValue calls whose
 * results are combined into one Unit.
 */
using System.Linq;
using System.Reactive;
using velneNex.Umbrella.Services.Contract.Settings;
using System;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;

namespace velneNex.Umbrella.Services.Settings
{
	public static class SettingsServiceExtensions
	{
		public static IAsyncValue<Unit> Clear<TKey>(this ISettingsService<TKey> service)
		{
			return service.GetAllKeys()
				.SelectValue(keys => AsyncValueExtensions.CombineLatest(
						from keyToClear in keys
						select service.ClearValue(keyToClear))
					.SelectUnit());
		}

		public static IAsyncValue<TKey[]> GetKeys<TKey>(this ISettingsService<TKey> service, Func<string, bool> predicate)
		{
			return service.GetAllKeys()
				.Select(allKeys => allKeys
					.Where(key => predicate(key.ToString()))
					.ToArray()
				);
		}

		public static IAsyncValue<Unit> ClearValues<TKey>(this ISettingsService<TKey> service, TKey[] keysToClear)
		{
			// An empty array returns Unit on the default scheduler right away without calling the
			// service, while a null array throws NullReferenceException here.
			if (keysToClear.Length == 0)
			{
				return AsyncValue.ReturnUnit(Schedulers.Default);
			}

			return AsyncValueExtensions.CombineLatest(
					from keyToClear in keysToClear
					select service.ClearValue(keyToClear))
				.SelectUnit();
		}

		public static IAsyncValue<Unit> ClearValues<TKey>(this ISettingsService<TKey> service, Func<string, bool> predicate)
		{
			return service
				.GetKeys(predicate)
				.SelectValue(
					keys => service.ClearValues(keys)
				);
		}
	}
}
