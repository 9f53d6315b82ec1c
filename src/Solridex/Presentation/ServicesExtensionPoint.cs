/*
 * Gives a view model typed access to its app services. It is built around one ViewModelBase, which
 * it keeps as the extended value. Each property getter asks that view model's ServiceLocator for
 * one service interface. Apart from the stored view model there is no shared state, and no call
 * order is needed beyond construction. The explicitly implemented IExtensionPoint members report
 * the extended type and value to code that works with the interface rather than this class.
 */
using System;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Resources;
using velneNex.Umbrella.Presentation.Navigation.Pickers;
using velneNex.Umbrella.Presentation.PageState;
using velneNex.Umbrella.Services.Contract.BackgroundTransfer;
using velneNex.Umbrella.Services.Contract.Diagnostics;
using velneNex.Umbrella.Services.Contract.Persistence;
using velneNex.Umbrella.Services.Contract.Settings;
using velneNex.Umbrella.Services.Input;
using velneNex.Umbrella.Services.Messaging;
using velneNex.Umbrella.Utilities.Tiles;
using velneNex.Umbrella.Web.Cache;
using velneNex.Umbrella.WinRT.Utilities.Services.ApplicationState;
using velneNex.Umbrella.WinRT.Utilities.Services.Share;
using velneNex.Umbrella.WinRT.Utilities.Status;
using Solridex.Presentation.Layout;

namespace Solridex.Presentation
{
    /// <summary>
    /// Exposes app services to a view model by resolving them from its service locator. No instance
    /// is cached, so each read returns whatever the locator supplies at that moment.
    /// </summary>
    public sealed class ServicesExtensionPoint : IExtensionPoint<ViewModelBase>
    {
        public IViewActivitiesController ActivitiesController
        {
            // Each read is a separate locator call, so code that uses a service several times in a
            // row can read the property once into a local and reuse it instead of repeating the
            // lookup.
            get { return ExtendedValue.ServiceLocator.GetInstance<IViewActivitiesController>(); }
        }

        public IShareSourceContractService ShareSourceContract
        {
            get { return ExtendedValue.ServiceLocator.GetInstance<IShareSourceContractService>(); }
        }

        public IBackgroundTransferService BackgroundTransfer
        {
            get { return ExtendedValue.ServiceLocator.GetInstance<IBackgroundTransferService>(); }
        }

        public IStatusAggregator StatusAggregator
        {
            get { return ExtendedValue.ServiceLocator.GetInstance<IStatusAggregator>(); }
        }

        public ITileService Tiles
        {
            get { return ExtendedValue.ServiceLocator.GetInstance<ITileService>(); }
        }

        public IStateService<PageState> PageState
        {
            get { return ExtendedValue.ServiceLocator.GetInstance<IStateService<PageState>>(); }
        }

        /// <summary>
        /// This interface is written with its ApplicationFramework.Contracts prefix because no
        /// using directive imports that namespace; the property type and the getter's type argument
        /// must name the same type.
        /// </summary>
        public ApplicationFramework.Contracts.IUserInteractionService UserInteraction
        {
            get { return ExtendedValue.ServiceLocator.GetInstance<ApplicationFramework.Contracts.IUserInteractionService>(); }
        }

        public IPerformanceCountersService Performance
        {
            get { return ExtendedValue.ServiceLocator.GetInstance<IPerformanceCountersService>(); }
        }

        public ICacheService CacheService
        {
            get { return ExtendedValue.ServiceLocator.GetInstance<ICacheService>(); }
        }

        public IPersistentStoreProvider Persistance
        {
            get { return ExtendedValue.ServiceLocator.GetInstance<IPersistentStoreProvider>(); }
        }

        public IAsyncMessagingService AsyncMessaging
        {
            get { return ExtendedValue.ServiceLocator.GetInstance<IAsyncMessagingService>(); }
        }

        public IPickerService Picker
        {
            get { return ExtendedValue.ServiceLocator.GetInstance<IPickerService>(); }
        }

        public IBackButtonManager BackButtonManager
        {
            get { return ExtendedValue.ServiceLocator.GetInstance<IBackButtonManager>(); }
        }

        public IResourcesService Resources
        {
            get { return ExtendedValue.ServiceLocator.GetInstance<IResourcesService>(); }
        }        

        /// <summary>
        /// Resolves the default, unnamed registration, which is kept apart from MemorySettings
        /// below.
        /// </summary>
        public ISettingsService<string> Settings
        {
            // Uses the parameterless GetInstance overload, the only unnamed lookup of
            // ISettingsService<string> in this class.
            get { return ExtendedValue.ServiceLocator.GetInstance<ISettingsService<string>>(); }
        }

        public ISettingsService<string> MemorySettings
        {
            // Uses the named "MemorySettings" registration, so the name must match the
            // registration exactly or a different instance comes back.
            get { return ExtendedValue.ServiceLocator.GetInstance<ISettingsService<string>>("MemorySettings"); }
        }

        public IApplicationStateService ApplicationState
        {
            get { return ExtendedValue.ServiceLocator.GetInstance<IApplicationStateService>(); }
        }

        /// <summary>
        /// Set only in the constructor; the private setter stops outside code from pointing the
        /// getters at another view model's locator.
        /// </summary>
        public ViewModelBase ExtendedValue { get; private set; }
        /// <summary>
        /// Source must not be null, since every getter dereferences ExtendedValue.
        /// </summary>
        public ServicesExtensionPoint(ViewModelBase source)
        {
            // The check comes before the assignment, so a null source is caught when the object is
            // built rather than later, when a getter dereferences ExtendedValue.
            source.Validation().NotNull("source");
            ExtendedValue = source;
        }

        /// <summary>
        /// Implemented explicitly, so it is reached only through the IExtensionPoint interface.
        /// </summary>
        Type IExtensionPoint.ExtendedType
        {
            // Returns the declared base type, not the runtime type; for example, if the stored
            // view model is a subclass of ViewModelBase, this still reports typeof(ViewModelBase).
            get { return typeof(ViewModelBase); }
        }

        object IExtensionPoint.ExtendedValue
        {
            // Returns the same stored view model as the public ExtendedValue property, typed here
            // as object for callers that only know the interface.
            get { return ExtendedValue; }
        }
    }
}
