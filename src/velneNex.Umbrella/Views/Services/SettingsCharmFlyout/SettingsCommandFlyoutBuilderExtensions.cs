using System;
using System.Reactive.Linq;

namespace velneNex.Umbrella.Views.Services.SettingsCharmFlyout
{
    /// <summary>
    /// Ui thread specific extensions to SettingsCommandFlyoutBuilders
    /// </summary>
    public static class SettingsCommandFlyoutBuilderExtensions
    {
        /// <summary>
        /// Sets the setting id getter
        /// </summary>
        /// <param name="builder">Build object</param>
        /// <param name="settingIdGetter">Setting id getter</param>
        /// <returns>Same builder object</returns>
        public static global::velneNex.Umbrella.WinRT.Utilities.Core.Services.SettingsCharmFlyout.ISettingsCommandFlyoutBuilder SettingId(this global::velneNex.Umbrella.WinRT.Utilities.Core.Services.SettingsCharmFlyout.ISettingsCommandFlyoutBuilder builder, Func<string> settingIdGetter)
        {
            // The getter is stored rather than called, so the id is read whenever the builder's
            // consumer invokes it. Calling this again replaces the earlier getter.
            builder.SettingIdGetter = settingIdGetter;
            return builder;
        }

        /// <summary>
        /// Sets the ui name getter
        /// </summary>
        /// <param name="builder">Build object</param>
        /// <param name="nameGetter">Ui name getter</param>
        /// <returns>Same builder object</returns>
        public static global::velneNex.Umbrella.WinRT.Utilities.Core.Services.SettingsCharmFlyout.ISettingsCommandFlyoutBuilder Name(this global::velneNex.Umbrella.WinRT.Utilities.Core.Services.SettingsCharmFlyout.ISettingsCommandFlyoutBuilder builder, Func<string> nameGetter)
        {
            // The getter is kept uncalled, so the name is read when it is invoked rather than when
            // the builder is set up.
            builder.NameGetter = nameGetter;
            return builder;
        }

        /// <summary>
        /// Sets the ui viewmodel reference
        /// </summary>
        /// <typeparam name="T">ViewModel type</typeparam>
        /// <param name="builder">Build object</param>
        /// <returns>Same builder object</returns>
        public static global::velneNex.Umbrella.WinRT.Utilities.Core.Services.SettingsCharmFlyout.ISettingsCommandFlyoutBuilder ViewModel<T>(this global::velneNex.Umbrella.WinRT.Utilities.Core.Services.SettingsCharmFlyout.ISettingsCommandFlyoutBuilder builder)
            where T : Umbrella.Presentation.Light.ViewModelBase
        {
            // Only the type is recorded. No view model instance is created here, and the
            // constraint limits T to ViewModelBase subclasses.
            builder.ViewModelType = typeof(T);
            return builder;
        }

        /// <summary>
        /// Sets the ui visibility observable getter
        /// </summary>
        /// <param name="builder">Build object</param>
        /// <param name="visibilityObservable">Ui visibility observable getter</param>
        /// <returns>Same builder object</returns>
        public static global::velneNex.Umbrella.WinRT.Utilities.Core.Services.SettingsCharmFlyout.ISettingsCommandFlyoutBuilder Visibility(this global::velneNex.Umbrella.WinRT.Utilities.Core.Services.SettingsCharmFlyout.ISettingsCommandFlyoutBuilder builder, Func<IObservable<bool>> visibilityObservable)
        {
            // The observable factory is stored uncalled. A repeated call overwrites the previous
            // factory.
            builder.VisibilityObservable = visibilityObservable;
            return builder;
        }

        /// <summary>
        /// Sets the commands
        /// </summary>
        /// <param name="builder">Build object</param>
        /// <param name="commandGetter">Command getter</param>
        /// <returns>Same builder object</returns>
        public static global::velneNex.Umbrella.WinRT.Utilities.Core.Services.SettingsCharmFlyout.ISettingsCommandFlyoutBuilder Command(this global::velneNex.Umbrella.WinRT.Utilities.Core.Services.SettingsCharmFlyout.ISettingsCommandFlyoutBuilder builder, Func<System.Windows.Input.ICommand> commandGetter)
        {
            // The command is fetched through the getter when it is invoked, not at configuration
            // time. Each extension returns the same builder so calls can be chained.
            builder.CommandGetter = commandGetter;
            return builder;
        }
    }
}
