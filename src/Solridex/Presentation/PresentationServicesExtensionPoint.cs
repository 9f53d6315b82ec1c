/*
 * Wraps a view model as an extension point, so extension code reaches it through both the typed
 * and untyped interface members, and it exposes the license service taken from that view model's
 * service locator.
 */
using System;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using Solridex.Presentation.Contracts;

namespace Solridex.Presentation
{
    public sealed class PresentationServicesExtensionPoint : IExtensionPoint<ViewModelBase>
    {
        public PresentationServicesExtensionPoint(ViewModelBase viewModel)
        {
            ExtendedValue = viewModel;
        }

        /// <summary>
        /// The untyped member returns the same view model as the typed property.
        /// </summary>
        object IExtensionPoint.ExtendedValue
        {
            get { return ExtendedValue; }
        }

        public ViewModelBase ExtendedValue { get; private set; }

        public Type ExtendedType
        {
            get { return typeof(ViewModelBase); }
        }


        public ILicenseService LicenceService
        {
            // The service is looked up on every read, not cached here.
            get { return ExtendedValue.ServiceLocator.GetInstance<ILicenseService>(); }
        }
    }
} 
