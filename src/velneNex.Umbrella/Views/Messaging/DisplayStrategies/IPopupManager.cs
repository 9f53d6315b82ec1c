/*
 * Contract that opens and closes a PopupDisplayStrategy, each call returning an IAsyncValue
 * carrying Unit, that is, no data.
 */
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using velneNex.Umbrella.Views.Extensions;
using Windows.ApplicationModel.Core;
using Windows.UI.Core;

namespace velneNex.Umbrella.Views.Messaging.DisplayStrategies
{
    public interface IPopupManager
    {
        IAsyncValue<Unit> Open(PopupDisplayStrategy popup);

        IAsyncValue<Unit> Close(PopupDisplayStrategy popup);
    }
}
