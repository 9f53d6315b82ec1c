/*
 * Creates a view model of a given type and binds it to a view element supplied asynchronously. The
 * service locator, parameters and an extra action run on the IViewModelBuilder are all optional.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CommonServiceLocator;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using Windows.ApplicationModel.Resources;
using Windows.UI.Xaml;

namespace velneNex.Umbrella.Presentation.Light
{
    public interface IViewModelFactory
    {
        Task<ViewModelBase> CreateAndBind(CancellationToken ct, Type viewModel, FuncAsync<FrameworkElement> viewProvider, IServiceLocator serviceLocator = null, IDictionary<string, object> parameters = null, Action<IViewModelBuilder> extraBuildAction = null);
    }
}
