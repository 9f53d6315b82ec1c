/*
 * Produces the user's interaction mode as a stream. It re-evaluates after every size change of a
 * root element and once at subscription, scheduled on the root's dispatcher. DistinctUntilChanged
 * passes a mode only when it differs from the last one.
 */
using ApplicationFramework.Contracts;
using ApplicationFramework.Entities;
using velneNex.Umbrella.Extensions;
using System;
using System.Reactive.Linq;
using System.Reactive;
using Windows.UI.Core;
using Windows.UI.ViewManagement;
using velneNex.Umbrella.Views.Extensions;
using Windows.UI.Xaml;

namespace ApplicationFramework.Services
{
    public class UserInteractionService : IUserInteractionService
    {
        private readonly FrameworkElement _root;

        /// <summary>
        /// root supplies both the size-change trigger and the dispatcher for the initial
        /// evaluation.
        /// </summary>
        public UserInteractionService(FrameworkElement root)
        {
            _root = root;
        }

        public IObservable<InteractionMode> ObserveInteractionMode()
        {
            // Size changes are reduced to Unit, so only the fact of a change matters and the new
            // size is ignored.
            return _root
                .ObserveSizeChanged(FrameworkElementExtensions.UiEventSubscriptionsOptions.ImmediateSubscribe)
                .SelectUnit()
                .StartWithUnit(_root.GetDispatcherScheduler())
                .Select(_ => DetectUserInteractionMode())
                .DistinctUntilChanged();
        }

        private InteractionMode DetectUserInteractionMode()
        {
            return InteractionMode.Touch;
        }
    }
}
