using System;
using velneNex.Umbrella.Extensions;
using CommonServiceLocator;
using System.Reactive;
using velneNex.Umbrella.Services.Contract.Settings;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;

namespace velneNex.Umbrella.Presentation.Light
{
	/// <summary>
	/// This class serves as a sample of how a Settings service could work with DynamicProperties.
	/// </summary>
	public static class SettingsServicePropertiesExtensions
	{
		/// <summary>
		/// Defines a dynamic property that will be subscribed to the value of a given setting, and Set the setting each time the property is changed.
		/// </summary>
		/// <typeparam name="TKey">The type of the Optinos Enum</typeparam>
		/// <typeparam name="TValue">The type of the option</typeparam>
		/// <param name="builder">The <see cref="IDynamicPropertiesViewModelBuilder"/></param>
		/// <param name="propertyName">The name of the Dynamic Property</param>
		/// <param name="settingsService">The <see cref="ISettingsService{TKey}"/></param>
		/// <param name="setting">The option key</param>
		/// <param name="defaultSelector">The default value of the option</param>
		/// <returns>The <see cref="IDynamicPropertiesViewModelBuilder"/></returns>
		public static IDynamicPropertiesViewModelBuilder AttachSetting<TKey, TValue>(this IDynamicPropertiesViewModelBuilder builder, string propertyName, ISettingsService<TKey> settingsService, TKey setting, Func<TValue> defaultSelector = null)
		{
			// Reading and writing go through the same setting key, so changes made through the
			// property are stored in the settings service. A null defaultSelector is passed
			// straight to GetValue.
			return builder.Attach(
				propertyName,
				() => settingsService.GetValue(setting, defaultSelector),
				value => settingsService.SetValue(setting, value)
			);
		}

		/// <summary>
		/// Defines a dynamic property that will be subscribed to the value of a given setting, and Set the setting each time the property is changed.
		/// </summary>
		/// <typeparam name="TKey">The type of the Optinos Enum</typeparam>
		/// <typeparam name="TValue">The type of the option</typeparam>
		/// <param name="builder">The <see cref="IDynamicPropertiesViewModelBuilder"/></param>
		/// <param name="propertyName">The name of the Dynamic Property</param>
		/// <param name="settingsService">The <see cref="ISettingsService{TKey}"/></param>
		/// <param name="setting">The option key</param>
		/// <param name="defaultSelector">The default value of the option</param>
		/// <returns>The <see cref="IDynamicPropertiesViewModelBuilder"/></returns>
		public static IDynamicPropertiesViewModelBuilder AttachSetting<TKey, TValue>(this IDynamicPropertiesViewModelBuilder builder, string propertyName, ISettingsService<TKey> settingsService, TKey setting, Func<IAsyncValue<TValue>> defaultSelector)
		{
			// Same as the synchronous overload, except the default comes from an async value.
			// Because defaultSelector has no default here, calls that leave it out resolve to the
			// other overload.
			return builder.Attach(
				propertyName,
				() => settingsService.GetValue(setting, defaultSelector),
				value => settingsService.SetValue(setting, value)
			);
		}
	}
}
