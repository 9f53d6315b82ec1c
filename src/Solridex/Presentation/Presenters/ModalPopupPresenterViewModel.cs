/*
 * Exposes an IsOpen flag that follows the activity stack and a Close command that stops one popup
 * activity. Both read the stack through GetAndObserveStack and filter it with IsInModalPopup, so
 * they agree on which activities count as shown in the popup.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;

namespace Solridex.Presentation.Presenters
{
    /// <summary>
    /// View model of the modal popup presenter: it tells whether a screen is shown in the popup,
    /// and closes the top one (a tap outside the popup).
    /// </summary>
    public class ModalPopupPresenterViewModel : ViewModelBase
    {
        private const string PresenterName = "ModalPopupPresenter";

        public ModalPopupPresenterViewModel()
        {
            Build(vmb => vmb
                .Properties(b => b
                    .Attach("IsOpen", ObserveIsOpen)
                    .AttachUserCommand("Close", Close)));
        }

        private IObservable<bool> ObserveIsOpen()
        {
            // DistinctUntilChanged makes the binding update only when the flag flips, not on every
            // stack change.
            return this.Services()
                .ActivitiesController
                .GetAndObserveStack()
                .Select(stack => stack.Actives.Safe().Any(IsInModalPopup))
                .DistinctUntilChanged();
        }

        private async Task Close(CancellationToken ct)
        {
            // FirstAsync takes only the current stack snapshot instead of staying subscribed.
            var stack = await this.Services().ActivitiesController.GetAndObserveStack().FirstAsync(ct);
            // Picks the last matching entry in Actives; with no match it is null and Close does
            // nothing.
            var top = stack.Actives.Safe().LastOrDefault(IsInModalPopup);

            if (top != null)
            {
                await top.Stop(ct);
            }
        }

        private static bool IsInModalPopup(IViewActivityInstance instance)
        {
            // A null instance or View gives null here, which never equals the name, so the result
            // is false.
            return instance?.View?.LayoutingInfos.Presenter == PresenterName;
        }
    }
}
