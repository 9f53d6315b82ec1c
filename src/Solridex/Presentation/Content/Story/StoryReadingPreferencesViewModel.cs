/*
 * Presents a story's reading preferences as bindable properties and two font-size commands, all
 * backed by a string-keyed settings service. Each stored property has a fallback value for when
 * the setting is missing. The increase and decrease commands are enabled from the observed font
 * size. Each command reads the current size, steps it by two and clamps the result to the 4–52
 * range before writing it back.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using Solridex.Business;
using Solridex.Business.Extensions;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using velneNex.Umbrella.Services.Contract.Settings;
using Solridex.Business.Entities;

namespace Solridex.Presentation.Content.Story
{
    public class StoryReadingPreferencesViewModel : ViewModelBase
    {
        private const int MaxFontSize = 52;
        private const int MinFontSize = 4;
        private const int FontDelta = 2;

        /// <summary>
        /// The service is resolved through this.Services() only when Settings is first read, not
        /// when the field is assigned.
        /// </summary>
        private readonly Lazy<ISettingsService<string>> _settings;

        public StoryReadingPreferencesViewModel()
        {
            _settings = new Lazy<ISettingsService<string>>(() => this.Services().Settings);

            Build(b => b.Properties(pb => pb
                .Attach("FontFamilies", () => BusinessConstants.ReadingPreferences.ReadingFonts)
                .AttachSetting("FontSize", Settings, "FontSize", () => 20)
                .AttachSetting("ColorPalette", Settings, "ColorPalette", () => ReadingColorPalette.Light)
                .Attach("FontFamily",
                    () => Settings.GetValue("FontName", () => "Times New Roman").Trim().StartWith("Times New Roman"),
                    value => Settings.SetValue("FontName", value ?? "Times New Roman"))
                .AttachSetting("IsOrientationLock", Settings, "OrientationLock", () => false)
                .AttachSetting("IsInlineComment", Settings, "InlineComment", () => false)
                .AttachSetting("ReadingMode", Settings, "ReadingMode", () => ReadingMode.Scrolling)
                .AttachUserCommand("IncreaseFontSize", GetAndObserveCanIncreaseFontSize, IncreaseFontSize)
                .AttachUserCommand("DecreaseFontSize", GetAndObserveCanDecreaseFontSize, DecreaseFontSize)));
        }

        private ISettingsService<string> Settings { get { return _settings.Value; } }

        /// <summary>
        /// Emits true while the stored size is below 52, so the increase command is disabled once
        /// the maximum is reached.
        /// </summary>
        private IObservable<bool> GetAndObserveCanIncreaseFontSize()
        {
            return Settings.GetAndObserveFontSize().Select(fontSize => fontSize < MaxFontSize);
        }
        
        private IObservable<bool> GetAndObserveCanDecreaseFontSize()
        {
            return Settings.GetAndObserveFontSize().Select(fontSize => fontSize > MinFontSize);
        }

        private async Task IncreaseFontSize(CancellationToken ct)
        {
            var fontSize = await Settings.GetFontSize(ct);
            // The clamp keeps the result within range even from odd sizes: 51 + 2 = 53 is stored
            // as 52.
            await Settings.SetFontSize(ct, Math.Min(fontSize + FontDelta, MaxFontSize));
        }

        private async Task DecreaseFontSize(CancellationToken ct)
        {
            var fontSize = await Settings.GetFontSize(ct);
            // The same clamp applies at the bottom: 5 − 2 = 3 is stored as 4, the minimum.
            await Settings.SetFontSize(ct, Math.Max(fontSize - FontDelta, MinFontSize));
        }
    }
}
