using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Reactive;
using System.Reactive.Concurrency;
using Windows.Storage;
using Windows.System;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Services.Contract.Launchers;
using velneNex.Umbrella.Utilities;

namespace velneNex.Umbrella.Services.Launchers
{
    /// <summary>
    /// Builder which provides settings which will be applied to launch the file.
    /// </summary>
    public class FileLauncherOptionBuilder : IFileLauncherOptionBuilder
    {
        /// <summary>
        /// Keys are the LauncherOptionsKeys constants. Values are stored as object and cast back to
        /// their expected types when converted to LauncherOptions.
        /// </summary>
        private readonly IDictionary<string, object> _fileLauncherOptions;

        /// <summary>
        /// Initializes a new instance of the <see cref="FileLauncherOptionBuilder"/> class.
        /// </summary>
        public FileLauncherOptionBuilder()
        {
            // Starts empty. A builder that stays empty leads to a launch without any
            // LauncherOptions.
            _fileLauncherOptions = new Dictionary<string, object>();
        }

        #region Implementation of IFileLauncherOptionBuilder

        /// <summary>
        /// Gets the file launcher options.
        /// </summary>
        /// <value>
        /// The file launcher options.
        /// </value>
        public IDictionary<string, object> FileLauncherOptions
        {
            get
            {
                // Returns the builder's own dictionary, so the extension methods write straight
                // into it.
                return _fileLauncherOptions;
            }
        }

        #endregion
    }
}

namespace velneNex.Umbrella.Services.Launchers
{
    /// <summary>
    /// Service used to launch a file.
    /// </summary>
    public class FileLauncherService : IFileLauncherService
    {
        private readonly IScheduler _dispatcherScheduler;

        /// <summary>
        /// A factory rather than one shared instance, so each failed launch throws a new exception
        /// object.
        /// </summary>
        private readonly Func<System.IO.IOException> _ioException = () => new System.IO.IOException("Failed to open the file (the reason is unknown)");

        /// <summary>
        /// Initializes a new instance of the <see cref="FileLauncherService"/> class.
        /// </summary>
        /// <param name="dispatcherScheduler">The dispatcher scheduler.</param>
        /// <exception cref="System.ArgumentNullException">dispatcherScheduler</exception>
        public FileLauncherService(IScheduler dispatcherScheduler)
        {
            _dispatcherScheduler = dispatcherScheduler;

            // A null scheduler fails construction instead of the first launch.
            if (_dispatcherScheduler == null)
            {
                throw new ArgumentNullException("dispatcherScheduler", "DispatcherScheduler has not been defined for the FileLauncherService service");
            }
        }

        #region Implementation of IFileLauncherService

        /// <summary>
        /// Launches the file.
        /// </summary>
        /// <param name="storageFile">The storage file.</param>
        /// <param name="optionBuilder">The option builder.</param>
        /// <returns><code>Unit</code></returns>
        public IAsyncValue<Unit> LaunchFile(IStorageFile storageFile, Action<IFileLauncherOptionBuilder> optionBuilder = null)
        {
            return InternalLaunchFile(storageFile, optionBuilder);
        }

        #endregion

        #region Private methods

        private IAsyncValue<Unit> InternalLaunchFile(IStorageFile storageFile, Action<IFileLauncherOptionBuilder> optionBuilder = null)
        {
            // The launch is started through the scheduler given to the constructor. The result is
            // projected to Unit for callers.
            return AsyncValue.FromAsync(async () =>
            {
                // The launcher reports an unopened file as false rather than throwing, for example
                // when no app handles it.
                var result = await LaunchFileAsync(storageFile, optionBuilder);

                if (!result)
                {
                    // Turns a false result into an error on the returned value, so callers see
                    // failure as an exception and success as Unit.
                    throw _ioException();
                }

                return Unit.Default;
            }, _dispatcherScheduler).SelectValueUnit();
        }

        private async Task<bool> LaunchFileAsync(IStorageFile storageFile, Action<IFileLauncherOptionBuilder> optionBuilder = null)
        {
            var launcherOptions = GetLauncherOptions(optionBuilder);

            // Null means no builder was given or no option was set. The overload without options
            // then applies the system defaults.
            if (launcherOptions != null)
            {
                return await Launcher.LaunchFileAsync(storageFile, launcherOptions);
            }

            return await Launcher.LaunchFileAsync(storageFile);
        }

        private LauncherOptions GetLauncherOptions(Action<IFileLauncherOptionBuilder> optionBuilder)
        {
            LauncherOptions launcherOptions = null;

            if (optionBuilder != null)
            {
                var fileLauncherOptionBuilder = new FileLauncherOptionBuilder();

                // The callback fills the builder before conversion. Only what it sets during this
                // call reaches the launch.
                optionBuilder(fileLauncherOptionBuilder);

                // A builder left empty is treated like no builder, so an empty callback gives the
                // same launch as passing null.
                if (fileLauncherOptionBuilder.FileLauncherOptions.Any())
                {
                    launcherOptions = fileLauncherOptionBuilder.ToLauncherOptions();
                }
            }
            return launcherOptions;
        }

        #endregion
    }
}

namespace velneNex.Umbrella.Services.Launchers
{
    /// <summary>
    /// File launcher options extension methods
    /// </summary>
    public static class IFileLauncherOptionBuilderExtensions
    {
        #region Private methods

        /// <summary>
        /// Reading a missing key from the dictionary would throw, so every read is guarded by this
        /// check.
        /// </summary>
        private static readonly Func<IFileLauncherOptionBuilder, string, bool> ContainsOption = (builder, key) => builder.FileLauncherOptions.ContainsKey(key);

        /// <summary>
        /// Setting the same option twice keeps the last value. Adding the key again instead of
        /// assigning would throw on the duplicate.
        /// </summary>
        private static void SetOptionValue(IFileLauncherOptionBuilder optionsBuilder, string key, object value)
        {
            if (!ContainsOption(optionsBuilder, key))
            {
                optionsBuilder.FileLauncherOptions.Add(key, value);
            }
            else
            {
                optionsBuilder.FileLauncherOptions[key] = value;
            }
        }

        /// <summary>
        /// Only keys present in the builder are copied; absent ones keep the defaults of a new
        /// LauncherOptions. Each cast assumes the key holds the type its setter stores. A value of
        /// another type placed directly in the dictionary under that key throws
        /// InvalidCastException here.
        /// </summary>
        internal static LauncherOptions ToLauncherOptions(this IFileLauncherOptionBuilder optionsBuilder)
        {
            // A null builder is rejected up front rather than failing on the first dictionary
            // read.
            optionsBuilder.Validation().NotNull("optionsBuilder");

            LauncherOptions options = new LauncherOptions();

            if (ContainsOption(optionsBuilder, LauncherOptionsKeys.ContentTypeKey)) options.ContentType = (string)optionsBuilder.FileLauncherOptions[LauncherOptionsKeys.ContentTypeKey];
            if (ContainsOption(optionsBuilder, LauncherOptionsKeys.DisplayApplicationPickerKey)) options.DisplayApplicationPicker = (bool)optionsBuilder.FileLauncherOptions[LauncherOptionsKeys.DisplayApplicationPickerKey];
            if (ContainsOption(optionsBuilder, LauncherOptionsKeys.FallbackUriKey)) options.FallbackUri = (Uri)optionsBuilder.FileLauncherOptions[LauncherOptionsKeys.FallbackUriKey];
            if (ContainsOption(optionsBuilder, LauncherOptionsKeys.PreferredApplicationDisplayNameKey)) options.PreferredApplicationDisplayName = (string)optionsBuilder.FileLauncherOptions[LauncherOptionsKeys.PreferredApplicationDisplayNameKey];
            if (ContainsOption(optionsBuilder, LauncherOptionsKeys.PreferredApplicationPackageFamilyNameKey)) options.PreferredApplicationPackageFamilyName = (string)optionsBuilder.FileLauncherOptions[LauncherOptionsKeys.PreferredApplicationPackageFamilyNameKey];
            if (ContainsOption(optionsBuilder, LauncherOptionsKeys.TreatAsUntrustedKey)) options.TreatAsUntrusted = (bool)optionsBuilder.FileLauncherOptions[LauncherOptionsKeys.TreatAsUntrustedKey];
            if (ContainsOption(optionsBuilder, LauncherOptionsKeys.LauncherUIOptionsKey))
            {
                var uiOptions = (LauncherUIOptions)optionsBuilder.FileLauncherOptions[LauncherOptionsKeys.LauncherUIOptionsKey];
                options.UI.InvocationPoint = uiOptions.InvocationPoint;
                options.UI.PreferredPlacement = uiOptions.PreferredPlacement;
                options.UI.SelectionRect = uiOptions.SelectionRect;
            }

            return options;
        }
        #endregion

        /// <summary>
        /// Sets content type - MIME type of the file, search for the registered file extension handler of the corresponding
        /// file extension and use the handler to open the file.
        /// </summary>
        /// <param name="optionsBuilder">The options builder.</param>
        /// <param name="contentType">Type of the content.</param>
        /// <returns><code>IFileLauncherOptionBuilder</code></returns>
        public static IFileLauncherOptionBuilder ContentType(this IFileLauncherOptionBuilder optionsBuilder, string contentType)
        {
            optionsBuilder.Validation().NotNull("optionsBuilder");
            // Null and empty content types are rejected before storing, so a stored content type
            // is never empty.
            contentType.Validation().NotNullOrEmpty("contentType");

            SetOptionValue(optionsBuilder, LauncherOptionsKeys.ContentTypeKey, contentType);

            return optionsBuilder;
        }

        /// <summary>
        /// Sets If true, it forces the file to be opened only in the registered dedicated file extension handler.
        /// Otherwise, the default file handler will be picked, that is the registered application handler that is the first one
        /// in the handler selection list.
        /// </summary>
        /// <param name="optionsBuilder">The options builder.</param>
        /// <param name="displayApplicationPicker">if set to <c>true</c> [display application picker].</param>
        /// <returns><code>IFileLauncherOptionBuilder</code></returns>
        public static IFileLauncherOptionBuilder DisplayApplicationPicker(this IFileLauncherOptionBuilder optionsBuilder, bool displayApplicationPicker)
        {
            optionsBuilder.Validation().NotNull("optionsBuilder");

            // A false value is still stored. It counts as a set option, so the launch goes through
            // LauncherOptions even when the only option is false.
            SetOptionValue(optionsBuilder, LauncherOptionsKeys.DisplayApplicationPickerKey, displayApplicationPicker);

            return optionsBuilder;
        }

        /// <summary>
        /// Sets fallback URI if launch doesn't support content type
        /// </summary>
        /// <param name="optionsBuilder">The options builder.</param>
        /// <param name="fallbackUri">The fallback URI.</param>
        /// <returns><code>IFileLauncherOptionBuilder</code></returns>
        public static IFileLauncherOptionBuilder FallbackUri(this IFileLauncherOptionBuilder optionsBuilder, Uri fallbackUri)
        {
            optionsBuilder.Validation().NotNull("optionsBuilder");
            // Null is rejected here, so a stored fallback is never null when copied to the
            // options.
            fallbackUri.Validation().NotNull("fallbackUri");

            SetOptionValue(optionsBuilder, LauncherOptionsKeys.FallbackUriKey, fallbackUri);

            return optionsBuilder;
        }

        /// <summary>
        /// Sets name to display for preferred application, if available
        /// </summary>
        /// <param name="optionsBuilder">The options builder.</param>
        /// <param name="preferredApplicationDisplayName">The preferred application display name.</param>
        /// <returns><code>IFileLauncherOptionBuilder</code></returns>
        public static IFileLauncherOptionBuilder PreferredApplicationDisplayName(this IFileLauncherOptionBuilder optionsBuilder, string preferredApplicationDisplayName)
        {
            optionsBuilder.Validation().NotNull("optionsBuilder");
            // Null and empty names are rejected, so only a real display name is ever stored.
            preferredApplicationDisplayName.Validation().NotNullOrEmpty("preferredApplicationDisplayName");

            SetOptionValue(optionsBuilder, LauncherOptionsKeys.PreferredApplicationDisplayNameKey, preferredApplicationDisplayName);

            return optionsBuilder;
        }

        /// <summary>
        /// Sets if true, displays a warning dialog to the user, as appropriate, prior to launching the file. 
        /// A warning dialog is shown for the following reasons: There is no deciding application configured for the specified content type. The file was potentially created on another computer, or downloaded, and might not be trustable (MOTW markup).
        /// </summary>
        /// <param name="optionsBuilder">The options builder.</param>
        /// <param name="treatAsUntrusted">if set to <c>true</c> [treat as untrusted].</param>
        /// <returns><code>IFileLauncherOptionBuilder</code></returns>
        public static IFileLauncherOptionBuilder TreatAsUntrusted(this IFileLauncherOptionBuilder optionsBuilder, bool treatAsUntrusted)
        {
            optionsBuilder.Validation().NotNull("optionsBuilder");

            // As with the picker flag, storing false still makes the builder non-empty and the
            // launch uses LauncherOptions.
            SetOptionValue(optionsBuilder, LauncherOptionsKeys.TreatAsUntrustedKey, treatAsUntrusted);

            return optionsBuilder;
        }

        /// <summary>
        /// Sets preferred application package family name
        /// </summary>
        /// <param name="optionsBuilder">The options builder.</param>
        /// <param name="preferredApplicationPackageFamilyName">The preferred application package family name.</param>
        /// <returns><code>IFileLauncherOptionBuilder</code></returns>
        public static IFileLauncherOptionBuilder PreferredApplicationPackageFamilyName(this IFileLauncherOptionBuilder optionsBuilder, string preferredApplicationPackageFamilyName)
        {
            optionsBuilder.Validation().NotNull("optionsBuilder");
            // Null and empty family names are rejected before storing.
            preferredApplicationPackageFamilyName.Validation().NotNullOrEmpty("preferredApplicationPackageFamilyName");

            SetOptionValue(optionsBuilder, LauncherOptionsKeys.PreferredApplicationPackageFamilyNameKey, preferredApplicationPackageFamilyName);

            return optionsBuilder;
        }

        /// <summary>
        /// Sets the launcher UI options
        /// </summary>
        /// <param name="optionsBuilder">The options builder.</param>
        /// <param name="launcherUiOptions">The launcher UI options.</param>
        /// <returns><code>IFileLauncherOptionBuilder</code></returns>
        public static IFileLauncherOptionBuilder LauncherUIOptions(this IFileLauncherOptionBuilder optionsBuilder, LauncherUIOptions launcherUiOptions)
        {
            optionsBuilder.Validation().NotNull("optionsBuilder");
            // Null is rejected, so any value stored under this key is a LauncherUIOptions
            // instance.
            launcherUiOptions.Validation().NotNull("launcherUiOptions");

            SetOptionValue(optionsBuilder, LauncherOptionsKeys.LauncherUIOptionsKey, launcherUiOptions);

            return optionsBuilder;
        }
    }
}

namespace velneNex.Umbrella.Services.Launchers
{
    /// <summary>
    /// Launcher keys service
    /// </summary>
    public class LauncherOptionsKeys
    {
        /// <summary>
        /// The launcher ui options key
        /// </summary>
        public const string LauncherUIOptionsKey = "LauncherUIOptions";

        /// <summary>
        /// The content type key
        /// </summary>
        public const string ContentTypeKey = "ContentType";

        /// <summary>
        /// The display application picker key
        /// </summary>
        public const string DisplayApplicationPickerKey = "DisplayApplicationPicker";

        /// <summary>
        /// The fallback URI key
        /// </summary>
        public const string FallbackUriKey = "FallbackUri";

        /// <summary>
        /// The preferred application display name key
        /// </summary>
        public const string PreferredApplicationDisplayNameKey = "PreferredApplicationDisplayName";

        /// <summary>
        /// The preferred application package family name key
        /// </summary>
        public const string PreferredApplicationPackageFamilyNameKey = "PreferredApplicationPackageFamilyName";

        /// <summary>
        /// The treat as untrusted key
        /// </summary>
        public const string TreatAsUntrustedKey = "TreatAsUntrusted";
    }
}
