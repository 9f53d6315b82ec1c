/*
 * Delivers the result of a Windows continuation activation, from the file open picker or the web
 * authentication broker, to a view model on the activity stack. Continue waits until an activity
 * is active, reads one snapshot of the stack, and resolves the view model of every global active
 * in parallel. It then picks one with CanContinue and dispatches on args.Kind to the matching
 * continuation method. View models opt in by implementing one of the nested interfaces, and other
 * activation kinds are ignored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using velneNex.Umbrella.Presentation.Light;
using Windows.ApplicationModel.Activation;
using Windows.Foundation.Collections;
using Windows.Security.Authentication.Web;
using Windows.Storage;

namespace ApplicationFramework.Services
{
    public class ContinuationService
    {
        /// <summary>
        /// The only state; it supplies the activity stack that each Continue call reads.
        /// </summary>
        private readonly IViewActivitiesController _viewActivitiesController;

        public ContinuationService(IViewActivitiesController viewActivitiesController)
        {
            _viewActivitiesController = viewActivitiesController.Validation().NotNull("viewActivitiesController");
        }

        public async Task Continue(CancellationToken ct, IContinuationActivatedEventArgs args)
        {
            // args.Kind drives both the choice of view model and the dispatch below.
            args.Validation().NotNull("args");

            var viewModels = await GetActiveViewModels(ct);
            // Only the top model (the last in GlobalActives order, which lists the bottom first)
            // that implements a matching interface gets the result; if none does, viewModel is null
            // and the result is dropped without error.
            var viewModel = viewModels.LastOrDefault(v => CanContinue(v, args));

            await Continue(ct, viewModel, args);
        }

        private async Task Continue(CancellationToken ct, ViewModelBase viewModel, IContinuationActivatedEventArgs args)
        {
            // For kinds not listed, nothing happens; CanContinue also returns false for them, so
            // viewModel is already null.
            switch (args.Kind)
            {
                case ActivationKind.PickFileContinuation:

                    await ContinueFilePicking(ct, viewModel, args);

                    break;

                case ActivationKind.WebAuthBrokerContinuation:

                    await ContinueWebAuthentication(ct, viewModel, args);

                    break;
            }
        }

        private async Task ContinueWebAuthentication(CancellationToken ct, ViewModelBase viewModel, IContinuationActivatedEventArgs args)
        {
            // Both casts use as, so a null viewModel (no match) or args of another runtime type
            // simply skip the call.
            var continuationEventArgs = args as WebAuthenticationBrokerContinuationEventArgs;
            var continuableViewModel = viewModel as IWebAuthenticationContinuable;

            if (continuableViewModel != null && continuationEventArgs != null)
            {
                await continuableViewModel.ContinueWebAuthentication(ct, continuationEventArgs.WebAuthenticationResult);
            }
        }

        private async Task ContinueFilePicking(CancellationToken ct, ViewModelBase viewModel, IContinuationActivatedEventArgs args)
        {
            var continuationEventArgs = args as FileOpenPickerContinuationEventArgs;
            var continuableViewModel = viewModel as IFileOpenPickerContinuable;

            if (continuableViewModel != null && continuationEventArgs != null)
            {
                await continuableViewModel.ContinueFileOpenPicker(ct, continuationEventArgs.Files);
            }

            // A view model implementing both file interfaces receives both calls, the list-only
            // one first, each awaited in turn.
            var continuableDataViewModel = viewModel as IFileOpenPickerContinuableData;

            if (continuableDataViewModel != null && continuationEventArgs != null)
            {
                await continuableDataViewModel.ContinueFileOpenPicker(ct, continuationEventArgs.Files, continuationEventArgs.ContinuationData);
            }
        }

        /// <summary>
        /// Must agree with the switch in Continue; a model chosen here but not handled there would
        /// receive nothing.
        /// </summary>
        private bool CanContinue(ViewModelBase viewModel, IContinuationActivatedEventArgs args)
        {
            switch (args.Kind)
            {
                case ActivationKind.PickFileContinuation:
                    return viewModel is IFileOpenPickerContinuable || viewModel is IFileOpenPickerContinuableData;

                case ActivationKind.WebAuthBrokerContinuation:
                    return viewModel is IWebAuthenticationContinuable;

                default:
                    return false;
            }
        }

        private async Task<ViewModelBase[]> GetActiveViewModels(CancellationToken ct)
        {
            // Blocks until the active flag first reports true, so view models are not read before
            // an activity is active; ct cancels this wait.
            await _viewActivitiesController.GetAndObserveIsActivityActive(null).WhereTrue().FirstAsync(ct);
            // Only the first stack value is used, and later changes are not observed.
            var viewActivityStack = await _viewActivitiesController.GetAndObserveStack(200).FirstAsync(ct);

            // Task.WhenAll returns results in the order of GlobalActives, which the LastOrDefault
            // selection relies on.
            ViewModelBase[] viewModels =
                await Task.WhenAll(viewActivityStack.GlobalActives.Select(s => s.GetViewModel(ct)));

            return viewModels;
        }

        /// <summary>
        /// Receives the picked files exactly as the activation args carry them.
        /// </summary>
        public interface IFileOpenPickerContinuable
        {
            Task ContinueFileOpenPicker(CancellationToken ct, IReadOnlyList<StorageFile> files);
        }

        /// <summary>
        /// Like IFileOpenPickerContinuable, but also receives the ContinuationData value set that
        /// came back with the activation.
        /// </summary>
        public interface IFileOpenPickerContinuableData
        {
            Task ContinueFileOpenPicker(CancellationToken ct, IReadOnlyList<StorageFile> files, ValueSet continuationData);
        }

        public interface IWebAuthenticationContinuable
        {
            Task ContinueWebAuthentication(CancellationToken ct, WebAuthenticationResult result);
        }
    }
}
