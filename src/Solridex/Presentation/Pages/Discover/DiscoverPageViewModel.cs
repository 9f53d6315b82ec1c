/*
 * Shows discover sections for a current category, lets the user pick another category, and lets
 * the back button return to the starting one. Category starts from the "Entity" parameter and is
 * the shared state: the sections child observes it, PickCategory pushes picked values into it, and
 * a back-button handler pushes the starting category back. The handler is registered on load and
 * can only act while the category differs from the start and the activity is active.
 */
using velneNex.Umbrella;
using static velneNex.Umbrella.AsyncValueExtensions;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Services.Input;
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using Solridex.Business.Entities;
using Solridex.Presentation.Activities;
using Solridex.Presentation.Content.Discover;
using Solridex.Presentation.Extensions;

namespace Solridex.Presentation.Pages.Discover
{
	public class DiscoverPageViewModel : ViewModelBase
	{
		public DiscoverPageViewModel()
		{
			this.Build(Build);
		}

		private IDynamicProperty<bool> IsPickerVisible
		{
			get
			{
				return this.GetProperty<bool>();
			}
		}

		private IDynamicProperty<Category> Category
		{
			get
			{
				return this.GetProperty<Category>();
			}
		}

		private async Task PickCategory(CancellationToken ct)
		{
			// The current category is read first so the picker receives it as its "Entity"
			// parameter.
			var currentCategory = await Category;
			this.IsPickerVisible.Value.OnNext(true);
			var category = await this.Services().Picker.Pick<Category>(ct, null, null, new KeyValuePair<string, object>("Entity", currentCategory));
			this.IsPickerVisible.Value.OnNext(false);

			// A null result means nothing was picked, so the current category is kept.
			if (category != null)
			{
				this.Category.Value.OnNext(category);
			}
		}

		private async Task ResetRootCategory(CancellationToken ct, Category rootCategory)
		{
			var manager = this.Services().BackButtonManager;
			var priority = BackButtonHandlerPriority.ContentPopup;
			var canHandle = this.ObserveCanOverrideBackButton(rootCategory);
			var action = new ActionAsync(async ct2 =>
			{
				this.Category.Value.OnNext(rootCategory);
			});
			var scheduler = await this.GetDispatcher(ct);

			// Disposing with Subscriptions limits the handler's lifetime to this view model's
			// subscriptions.
			manager.RegisterHandler(priority, canHandle, action, scheduler)
				.DisposeWith(Subscriptions);
		}

		private IObservable<bool> ObserveCanOverrideBackButton(Category rootCategory)
		{
			var isRootCategoryChanges = Category.Value
				.Select(category => category.SafeEquals(rootCategory));

			var isActivityActive = this.Services().ActivitiesController.GetAndObserveIsActivityActive(this.GetActivity());

			return
				Observable
					.CombineLatest(
						isRootCategoryChanges,
						isActivityActive,
						(isRootCategory, activityActive) => !isRootCategory && activityActive);
		}

		private IViewModelBuilder Build(IViewModelBuilder b)
		{
			return b
				.Properties(p => p
					.Attach(IsPickerVisible, () => false)
					.AttachUserCommand("PickCategory", ct => PickCategory(ct))
					.Attach(Category, () => this.GetParameter<Category>("Entity")))
				.Children(l => l
					.Add("DiscoverSections", () => new DiscoverSectionsViewModel(Category.Value))
					.Add("Home", () => new HomeModulesViewModel())
				)
				.Loaded(async ct => await ResetRootCategory(ct, this.GetParameter<Category>("Entity")));
		}
	}
}
