/*
 * Presents the library sort categories as a pickable list and returns the user's choice to
 * whatever started the activity. The constructor wires three properties: Items, loaded
 * asynchronously by GetSortCategoryList; PickSortCategory, which passes the picked item's category
 * to SelectSortCategory; and Cancel, which stops the activity without a result. The list marks
 * whichever category the sort service reports as current.
 */
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Solridex.Business.Entities;
using Solridex.Presentation;
using Solridex.Presentation.Content.Library;

namespace Solridex.Presentation.Pages.Library
{
	public class SortLibraryPickerPageViewModel : ViewModelBase
	{
		public SortLibraryPickerPageViewModel()
		{
			base.Build(
				new Func<IViewModelBuilder, IViewModelBuilder>(
					delegate(IViewModelBuilder b)
					{
						Func<IDynamicPropertiesViewModelBuilder, IDynamicPropertiesViewModelBuilder> action = delegate(IDynamicPropertiesViewModelBuilder pb)
						{
							return pb
								.AttachAvvm<SortLibraryItemViewModel[]>("Items", new Func<IAsyncValueViewModelBuilder<SortLibraryItemViewModel[], SortLibraryItemViewModel[]>, IAsyncValueViewModelBuilder<SortLibraryItemViewModel[], SortLibraryItemViewModel[]>>(delegate(IAsyncValueViewModelBuilder<SortLibraryItemViewModel[], SortLibraryItemViewModel[]> ab)
								{
									// Items is filled by GetSortCategoryList and marked NoCache.
									return ab.Execute(new Func<CancellationToken, Task<SortLibraryItemViewModel[]>>(this.GetSortCategoryList)).NoCache();
								}), null)
								.AttachSingleSuccessCommand<SortLibraryItemViewModel>("PickSortCategory", new Func<SortLibraryItemViewModel, CancellationToken, Task<bool>>(delegate(SortLibraryItemViewModel sortCategory, CancellationToken ct)
								{
									// Only the item's SortCategory is passed on, not the item view
									// model itself.
									return this.SelectSortCategory(ct, sortCategory.SortCategory);
								}), base.Subscriptions, null)
								.AttachUserCommand("Cancel", new Func<CancellationToken, Task>((CancellationToken ct) => this.GetActivity().Stop(ct)), null);
						};
						return b.Properties(action);
					}));
		}

		public async Task<bool> SelectSortCategory(CancellationToken ct, SortCategory sortCategory)
		{
			// Completing the activity context hands the chosen category back as the activity's
			// result.
			await this.GetActivity().Context.Complete(ct, sortCategory);
			// True is the success value the command expects; exceptions from Complete propagate
			// instead.
			return true;
		}

		public async Task<SortLibraryItemViewModel[]> GetSortCategoryList(CancellationToken ct)
		{
			// The saved sort is read before building items so each one can be compared with it.
			SortCategory selectedSort = await this.BusinessServices().SortService.GetLibrarySortCategory(ct);

			return (from item in PresentationConstants.LibrarySortCategories
			select this.CreateItemViewModelTracked(delegate
			{
				SortLibraryItemViewModel sortLibraryItemViewModel = new SortLibraryItemViewModel(item);
				// With ==, only categories equal to the saved sort are shown as selected; if none
				// match, no item is selected.
				sortLibraryItemViewModel.IsSelected = (selectedSort == item);
				return sortLibraryItemViewModel;
			})).ToArray<SortLibraryItemViewModel>();
		}
	}
}
