using CommonServiceLocator;
using System;

namespace velneNex.Umbrella.Presentation.Light
{
    public static class ViewModelRegistryExtensions
    {
        /// <summary>
        /// Retrieves the view model registered for the view type.
        /// </summary>
        /// <returns>The view model.</returns>
        /// <param name="registry">Registry.</param>
        /// <param name="instance">Instance.</param>
        /// <param name="view">View.</param>
        /// <param name="serviceLocator">Service locator.</param>
        /// <typeparam name="TView">The view type.</typeparam>
        public static object GetViewModel<TPage, TView>(this IViewModelRegistry<TPage> registry, TView instance, IView view, IServiceLocator serviceLocator = null)
        {
            // The key is the compile-time type argument's full name, so the runtime type of
            // instance never affects the lookup.
            return registry.GetViewModel(typeof(TView).FullName, view, serviceLocator);
        }

        public static void AppendCascadedViewModelBuilder<TPage>(this IViewModelRegistry<TPage> registry, Func<IViewModelBuilder, IViewModelBuilder> builderSelector)
        {
            // The same selector is appended to each child builder, so it applies at every nesting
            // depth, not just the top level.
            registry.AppendViewModelBuilder(b => Cascade(b, builderSelector));
        }

        private static IViewModelBuilder Cascade(IViewModelBuilder builder, Func<IViewModelBuilder, IViewModelBuilder> builderSelector)
        {
            return builderSelector(builder).Children(cvmb => cvmb.AppendViewModelBuilder(b => Cascade(b, builderSelector)));
        }
    }
}
