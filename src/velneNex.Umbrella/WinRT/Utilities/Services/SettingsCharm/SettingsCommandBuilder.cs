/*
 * Holds the parts that describe a settings command (its id, name, view model, visibility stream
 * and command) in a plain property bag. Fluent extension methods fill these in. Each extension
 * assigns one property and returns the same builder, so calls chain in any order and unset
 * properties stay null. Apart from the view model, the values are stored as factories, so setting
 * them evaluates nothing.
 */
using System;
using System.Windows.Input;
using Windows.UI.ApplicationSettings;
using velneNex.Umbrella.Presentation.Light;

namespace velneNex.Umbrella.WinRT.Utilities.Services.SettingsCharm
{
    [Legacy("NV0043")]
    internal class SettingsCommandBuilder : ISettingsCommandBuilder
    {
        #region ISettingsCommandBuilder Members
        public Func<string> SettingIdGetter
        {
            get;
            set;
        }

        public Func<string> NameGetter
        {
            get;
            set;
        }

        public ViewModelBase ViewModelInstance
        {
            get;
            set;
        }

        /// <summary>
        /// A factory is stored rather than an observable, so no stream is created or subscribed
        /// when this is set.
        /// </summary>
        public Func<IObservable<bool>> VisibilityObservable
        {
            get;
            set;
        }

        public Func<ICommand> CommandGetter
        {
            get;
            set;
        }
        #endregion
    }

    [Legacy("NV0043")]
    public static class SettingsCommandBuilderExtensions
    {
        /// <summary>
        /// Calling the same setter twice keeps only the last value.
        /// </summary>
        public static ISettingsCommandBuilder SettingId(this ISettingsCommandBuilder builder, Func<string> settingIdGetter)
        {
            builder.SettingIdGetter = settingIdGetter;
            return builder;
        }

        public static ISettingsCommandBuilder Name(this ISettingsCommandBuilder builder, Func<string> nameGetter)
        {
            builder.NameGetter = nameGetter;
            return builder;
        }

        /// <summary>
        /// Unlike the other setters, this one stores an instance directly rather than a factory.
        /// </summary>
        public static ISettingsCommandBuilder ViewModel(this ISettingsCommandBuilder builder, ViewModelBase viewModel)
        {
            builder.ViewModelInstance = viewModel;
            return builder;
        }

        public static ISettingsCommandBuilder Visibility(this ISettingsCommandBuilder builder, Func<IObservable<bool>> visibilityObservable)
        {
            builder.VisibilityObservable = visibilityObservable;
            return builder;
        }

        public static ISettingsCommandBuilder Command(this ISettingsCommandBuilder builder, Func<ICommand> commandGetter)
        {
            builder.CommandGetter = commandGetter;
            return builder;
        }
    }
}
