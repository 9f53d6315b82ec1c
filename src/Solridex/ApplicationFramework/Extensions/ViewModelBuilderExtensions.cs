/*
 * Wraps a view model builder's loaded and unloaded handlers so the unloaded handler runs at most
 * once per load, whether the trigger is an unload or disposal of the view model's subscriptions. A
 * static set shared by every view model records which ones are currently loaded.
 */
using System.Diagnostics.CodeAnalysis;
using System.Reactive.Disposables;
using System.Threading;
using velneNex.Umbrella;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Services;
using System.Collections.Generic;

namespace ApplicationFramework.Extensions
{
    public static class ViewModelBuilderExtensions
    {
        /// <summary>
        /// Static, so it spans all builders; entries leave only through the unload or disposal
        /// paths below.
        /// </summary>
        private static HashSet<ViewModelBase> _loadedViewModels = new HashSet<ViewModelBase>();

        /// <summary>
        /// Handles when view model loads and unloads
        /// </summary>
		[SuppressMessage("velnenex.Usage", "NV0023", Justification = "Can't await unloadedAction")]
        public static IViewModelBuilder LoadedUnloaded(this IViewModelBuilder builder, LoadedAsyncActionHandler loadedAction, ActionAsync unloadedAction)
        {
            var viewModel = builder.Owner;
            viewModel.Subscriptions.Add(
                Disposable.Create(() =>
                {
                    if (_loadedViewModels.Contains(viewModel))
                    {
                        _loadedViewModels.Remove(viewModel);
                        // Disposal runs synchronously, so the returned task is started but never
                        // observed.
                        unloadedAction(CancellationToken.None);
                    }
                }));

            return builder
                .Loaded((ct, isFirstLoad) =>
                {
                    _loadedViewModels.Add(viewModel);
                    return loadedAction(ct, isFirstLoad);
                })
                .Unloaded(async ct =>
                {
                    if (_loadedViewModels.Contains(viewModel))
                    {
                        _loadedViewModels.Remove(viewModel);
                        await unloadedAction(ct);
                    }
                });
        }
    }
}
