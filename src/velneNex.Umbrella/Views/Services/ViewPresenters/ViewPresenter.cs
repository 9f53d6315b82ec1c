/*
 * Generates unique anonymous presenter names from a shared counter. It also builds a
 * ViewPresenter<Panel> over a panel, backed by a NullPresenter in the Visible state and a
 * priority-0 ViewId carrying the presenter's name.
 */
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Views.Extensions;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace velneNex.Umbrella.Views.Services.ViewPresenters
{
    public static class ViewPresenter
    {
        private static int _instanceCount;

        public static string GetAnonymousName()
        {
            // Interlocked makes concurrent callers get distinct numbers, so the first name ends in
            // 001. The format pads to at least three digits.
            return "AnonymousPresenter_{0:000}".InvariantCultureFormat(Interlocked.Increment(ref _instanceCount));
        }

        public static ViewPresenter<Panel> Create(Panel panel, string name = null)
        {
            // Only a null panel.Name falls through to a generated name; an empty name is kept as
            // it is.
            name = name ?? panel.Name ?? GetAnonymousName();
            var dispatcherScheduler = panel.GetDispatcherScheduler();

            var presenter = new NullPresenter(name, dispatcherScheduler, Schedulers.Default, ViewState.Visible);
            var viewId = new ViewId(name, 0);

            return new ViewPresenter<Panel>(presenter, viewId, (ct, __) => Task.FromResult(panel), p => p, Schedulers.Default);
        }
    }
}
