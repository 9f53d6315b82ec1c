/*
 * Exposes the "Uri" parameter as a bindable property, with loading and error flags that both start
 * false.
 */
using System;
using velneNex.Umbrella.Presentation.Light;

namespace Solridex.Presentation.Content.Browser
{
    internal class BrowserViewModel : ViewModelBase
    {
        public BrowserViewModel()
        {
            Build(b => b.Properties(p => p
                .Attach("Uri", () => this.GetParameter<Uri>("Uri"))
                .Attach("IsLoading", () => false)
                .Attach("IsInError", () => false)));
        }
    }
}
