/*
 * Contract for the steps run on pages during navigation: Activate a page, Reactivate the current
 * page with the previous page also given, and Deactivate a page, each returning an IAsyncValue of
 * Unit.
 */
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using velneNex.Umbrella.Services.Contract;
using velneNex.Umbrella.Utilities.Core;
using velneNex.Umbrella.Views.Extensions;
using velneNex.Umbrella.Views.Services.ViewPresenters;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace velneNex.Umbrella.Views.Navigation
{
    public interface INavigationPresenterAdapter
    {
        IAsyncValue<Unit> Activate(FrameworkElement page);

        IAsyncValue<Unit> Reactivate(FrameworkElement currentPage, FrameworkElement previousPage);

        IAsyncValue<Unit> Deactivate(FrameworkElement page);
    }
}
