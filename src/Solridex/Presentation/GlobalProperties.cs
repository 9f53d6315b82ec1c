/*
 * Builds the application's view model factory and the dynamic properties that pages and their
 * child view models receive. The registered builders run for each created view model. The
 * top-level view model gets the page properties plus a shared page-and-content set, and child view
 * models get only the shared set. CreateView wraps each view so its updates run on that view's
 * dispatcher.
 */
using CommonServiceLocator;
using System.Linq;
using System.Reactive.Linq;
using velneNex.Umbrella;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Patterns.IoC;
using velneNex.Umbrella.Presentation.Light;
using Windows.UI.Core;
using Windows.UI.Xaml;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using velneNex.Umbrella.Services.Contract.Settings;
using velneNex.Umbrella.Presentation.PageState;
using Solridex.Business.Extensions;

namespace Solridex.Presentation
{
	public class GlobalProperties
	{


		public static IViewModelFactory GetViewModelFactory(Container container)
		{
			var factory = new ViewModelFactory(container, CreateView);
			// Children are created on Schedulers.Default. Each properties callback configures a
			// Direct-behavior builder derived from pb, then returns pb itself.
			factory.AppendViewModelBuilder(vmb => vmb
				.Children(cb => cb
					.CreationScheduler(Schedulers.Default))
				.Properties(pb => {
					var builder = pb.WithDefaultBehavior(DynamicPropertyBehavior.Direct);
					PageProperties(builder);
					PageAndContentProperties(builder);
					return pb;
				})
				.Children(cvmb => cvmb
					.AppendViewModelBuilder(cvmbVmb => cvmbVmb
						.Properties(pb => {
							PageAndContentProperties(pb.WithDefaultBehavior(DynamicPropertyBehavior.Direct));
							return pb;
						}))));
			return factory;
		}

		static IView CreateView(FrameworkElement view, ViewModelBase viewModel)
		{
			// UI updates are batched onto the element's dispatcher at normal priority, while
			// bindings run on the default scheduler.
			var viewScheduler = view.GetDispatcherBatchedScheduler(CoreDispatcherPriority.Normal);
			var bindingScheduler = Schedulers.Default;
			return new GenericView(view, viewScheduler, bindingScheduler, true);
		}

		static void PageProperties(IDynamicPropertiesViewModelBuilder builder)
		{
			var vm = builder.ParentBuilder.Owner;

			builder
				.Apply(PartialPageProperties);

			// IsMenuOpen is reactive and stored under "MenuOpen" in the "MemorySettings" service,
			// with a default of false. The command-bar visibility reads menu state from that same
			// named service.
			builder.WithDefaultBehavior(DynamicPropertyBehavior.Reactive)
				.AttachSetting("IsMenuOpen", vm.ServiceLocator.GetInstance<ISettingsService<string>>("MemorySettings"), "MenuOpen", () => false);
		}

		static void PageAndContentProperties(IDynamicPropertiesViewModelBuilder builder)
		{
			var vm = builder.ParentBuilder.Owner;
			builder
				.AttachViewActivityCommands()
				.AttachUserCommand("NavigateBack",
				 	() => vm.Services().ActivitiesController.GetAndObserveStack().Select(stack => stack.Stack.Skip(1).Any()),
				  	(ct) => vm.Services().ActivitiesController.RestorePrevious(ct))
				.Apply(PartialPageAndContentProperties);
		}

		/// <summary>
		/// Applied to every page builder, but its body adds nothing.
		/// </summary>
		static void PartialPageProperties(IDynamicPropertiesViewModelBuilder builder)
		{

		}

		static void PartialPageAndContentProperties(IDynamicPropertiesViewModelBuilder builder)
		{
			var vm = builder.ParentBuilder.Owner;

			builder
				.Attach("HasUnreadNotifications", () => vm.BusinessServices().Notifications.GetAndObserveHasUnreadNotifications(), ib => ib.KeepSubscriptionAlive());
		}
    }
}
