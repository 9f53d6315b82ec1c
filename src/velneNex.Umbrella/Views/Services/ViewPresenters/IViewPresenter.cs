/*
 * Named presenter that, given a cancellation token, a view id and an async provider of the view,
 * asynchronously returns an IViewReference for that view.
 */
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Services.Contract;
using Windows.Foundation;
using Windows.UI;
using Windows.UI.Xaml;

namespace velneNex.Umbrella.Views.Services.ViewPresenters
{
    public interface IViewPresenter
    {
        string Name { get; }
        
        Task<IViewReference<TView>> Create<TView>(CancellationToken ct, IViewId identifier, FuncAsync<TView> viewProvider)
           where TView : FrameworkElement;
    }
}
