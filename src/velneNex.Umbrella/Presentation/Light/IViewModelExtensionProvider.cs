/*
 * Finds or creates a view model extension through a builder function and applies extensions to a
 * view model.
 */
using System;
using CommonServiceLocator;

namespace velneNex.Umbrella.Presentation.Light
{
	public interface IViewModelExtensionProvider
	{
		TExtension FindOrCreateExtension<TExtension>(Func<TExtension> builder) where TExtension : IViewModelExtension;

		void ApplyExtensions(ViewModelBase viewModel);
	}
}
