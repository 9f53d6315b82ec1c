/*
 * Gives a view model access to the business-layer services by wrapping it as an extension point
 * over ViewModelBase. Each service property asks the wrapped view model's ServiceLocator for its
 * contract on every read. Nothing is cached here, so how long a returned instance lives depends on
 * the container registration. The wrapped view model and its locator must both be set before any
 * service property is read.
 */
using CommonServiceLocator;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using System;
using Solridex.Business.Contracts;

namespace Solridex.Presentation
{
	public sealed class BusinessServicesExtensionPoint : IExtensionPoint<ViewModelBase>
	{
		/// <summary>
		/// The view model is stored as given. A null argument is not rejected here; it only fails
		/// with a NullReferenceException when a service property is first read.
		/// </summary>
		public BusinessServicesExtensionPoint(ViewModelBase viewModel)
		{
			ExtendedValue = viewModel;
		}

		/// <summary>
		/// This explicit implementation of the non-generic interface lets callers that hold only
		/// IExtensionPoint reach the same view model, typed as object.
		/// </summary>
		object IExtensionPoint.ExtendedValue
		{
			get { return ExtendedValue; }
		}

		public ViewModelBase ExtendedValue { get; private set; }

		/// <summary>
		/// Reports the declared base type, not the runtime type of the wrapped view model. A
		/// derived view model still yields typeof(ViewModelBase).
		/// </summary>
		public Type ExtendedType
		{
			get { return typeof(ViewModelBase); }
		}

		/// <summary>
		/// Resolved on every access, so two reads can return different instances if the contract is
		/// registered as transient.
		/// </summary>
		public IAuthenticationService Authentication
		{
			get { return ExtendedValue.ServiceLocator.GetInstance<IAuthenticationService>(); }
		}

		public ISearchService Search
		{
			get { return ExtendedValue.ServiceLocator.GetInstance<ISearchService>(); }
		}

		public ILibraryService Library
		{
			get { return ExtendedValue.ServiceLocator.GetInstance<ILibraryService>(); }
		}

		public IDiscoverService Discover
		{
			get { return ExtendedValue.ServiceLocator.GetInstance<IDiscoverService>(); }
		}

		public IFacebookService Facebook
		{
			get { return ExtendedValue.ServiceLocator.GetInstance<IFacebookService>(); }
		}

		public ISortService SortService
		{
			get { return ExtendedValue.ServiceLocator.GetInstance<ISortService>(); }
		}

		public IStoryService Story
		{
			get { return ExtendedValue.ServiceLocator.GetInstance<IStoryService>(); }
		}

		public IReportService Report
		{
			get { return ExtendedValue.ServiceLocator.GetInstance<IReportService>(); }
		}

		public IProfileService Profile
		{
			get { return ExtendedValue.ServiceLocator.GetInstance<IProfileService>(); }
		}

		public IIgnoreService Ignore
		{
			get { return ExtendedValue.ServiceLocator.GetInstance<IIgnoreService>(); }
		}

		public ICommentsService Comments
		{
			get { return ExtendedValue.ServiceLocator.GetInstance<ICommentsService>(); }
		}

		public IReadingListService ReadingList
		{
			get { return ExtendedValue.ServiceLocator.GetInstance<IReadingListService>(); }
		}

		public ILanguagesService Languages
		{
			get { return ExtendedValue.ServiceLocator.GetInstance<ILanguagesService>(); }
		}

		public IPrometheusService Prometheus
		{
			get { return ExtendedValue.ServiceLocator.GetInstance<IPrometheusService>(); }
		}

		public IMessagesService Messages
		{
			get { return ExtendedValue.ServiceLocator.GetInstance<IMessagesService>(); }
		}

		public INewsService News
		{
			get { return ExtendedValue.ServiceLocator.GetInstance<INewsService>(); }
		}

		public INotificationsService Notifications
		{
			get { return ExtendedValue.ServiceLocator.GetInstance<INotificationsService>(); }
		}

        public IGoogleService Google
        {
            get { return ExtendedValue.ServiceLocator.GetInstance<IGoogleService>(); }
        }
    }
}
