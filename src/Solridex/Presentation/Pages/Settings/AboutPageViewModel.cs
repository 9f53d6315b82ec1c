/*
 * Builds the view model for an "about" settings page, exposing a localized version string and four
 * browser-link properties. The version text is produced asynchronously by loading a format
 * resource and filling it with the version of the assembly that contains this type.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using System.Reactive.Subjects;
using velneNex.Umbrella;
using System.Reactive;
using System.Reactive.Linq;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions;
using HtmlAgilityPack;
using Solridex.Business.Extensions;
using velneNex.Umbrella;
using velneNex.Umbrella.Presentation.Light.Extensions;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using Solridex.Presentation.Activities;
using System.Reactive.Concurrency;
using Solridex.Business.Contracts;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using Solridex.Presentation.Extensions;
using System.Globalization;
using Solridex.Business.Extensions;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using Solridex.Presentation.Activities;
using Solridex.Business.Contracts;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions;


namespace Solridex.Presentation.Pages.Settings
{
    public class AboutPageViewModel : ViewModelBase
    {
        public AboutPageViewModel()
        {
            // The properties are registered once, in the constructor; "VersionNumber" gets its
            // value from the async factory, which passes its cancellation token through to
            // FormatVersionNumber.
            Build(b => b.Properties(pb => pb
                .Attach("VersionNumber", async ct => await FormatVersionNumber(ct))
                .AttachBrowserUrl("PrivacyPolicy")
                .AttachBrowserUrl("TermsOfService")
                .AttachBrowserUrl("CodeOfConduct")
                .AttachBrowserUrl("ContentGuidelines")
            ));
        }

        private async Task<string> FormatVersionNumber(CancellationToken ct)
        {
            // The culture is read when the value is computed, not when the view model is built.
            var formatProvider = CultureInfo.CurrentCulture;
            var formatString = await this.Resources().GetStringAsync("AboutPage_Version");

            return string.Format(formatProvider, formatString, typeof(AboutPageViewModel).GetAssembly().GetVersionNumber().ToString());
        }
    }
}
