/*
 * Records view-model, view, page and URI registrations, with the page typed as T, finds a view
 * model by view type name, and gathers extension and builder hooks.
 */
using CommonServiceLocator;
using System;
using Windows.UI.Xaml;

namespace velneNex.Umbrella.Presentation.Light
{
	public interface IViewModelRegistry<T>
	{
		void Register(string viewModel, string view, T page, string uri);

		object GetViewModel(string viewTypeFullName, IView view, IServiceLocator serviceLocator = null);

		void RegisterExtension(Func<ViewModelBase, IViewModelExtension> extensionBuilder);

		void AppendViewModelBuilder(Func<IViewModelBuilder, IViewModelBuilder> builder);

		/// <summary>
		/// Gives a text report of the registered navigation.
		/// </summary>
		string GenerateNavigationReport();
	}
}
