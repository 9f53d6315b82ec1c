/*
 * Extension methods that add named commands and properties to a view model's dynamic-properties
 * builder. Each method takes the owning view model from builder.ParentBuilder.Owner and captures
 * it in closures. Those closures run later, when a command executes or a property resolves, so
 * services are located at that point and not at build time. Commands get their target either from
 * the command parameter or from values fixed when they are attached.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using velneNex.Umbrella.Presentation.PageState;
using velneNex.Umbrella.Services.Contract.Settings;
using Solridex.Business.Contracts;
using Solridex.Business.Extensions;
using Solridex.Presentation.Activities;
using Solridex.Presentation.Layout;

namespace Solridex.Presentation
{
	public static class DynamicPropertiesViewModelBuilderExtensions
	{
		const string _navigationResourceKey = "Navigation";

		public static IDynamicPropertiesViewModelBuilder AttachViewActivityCommands(this IDynamicPropertiesViewModelBuilder builder)
		{
			var vm = builder.ParentBuilder.Owner;
			// The resolver creates the provider lazily. Errors from an activity are logged and
			// shown under the navigation resource key, and the provider uses Schedulers.Default.
			builder
				.AddResolver(() => new ViewActivityPropertiesProvider(vm.ServiceLocator.GetInstance<IViewActivitiesController>(), vm, (ct, e, activity) => vm.LogAndDisplayError(ct, _navigationResourceKey, e), Schedulers.Default));
			return builder;
		}

		public static IDynamicPropertiesViewModelBuilder AttachShareStoryCommand(this IDynamicPropertiesViewModelBuilder builder, StoryData story = null)
		{
			var vm = builder.ParentBuilder.Owner;
			// With no story given, the command takes its StoryData from the binding parameter.
			// Otherwise the given story is captured, and the command has no parameter.
			if (story == null)
			{
				builder.AttachUserCommand<StoryData>("Share", (item, ct) => vm.ShareStory(ct, item));
			}
			else
			{
				builder.AttachUserCommand("Share", (ct) => vm.ShareStory(ct, story));
			}
			return builder;
		}

		public static IDynamicPropertiesViewModelBuilder AttachAddToCommand(this IDynamicPropertiesViewModelBuilder builder, params string[] storyIds)
		{
			var vm = builder.ParentBuilder.Owner;
			// A null or empty id list selects a parameterised command that adds only the StoryData
			// passed in. For example, calling with no arguments yields an empty params array and
			// takes this branch.
			if (storyIds == null || storyIds.Empty())
			{
				builder.AttachUserCommand<StoryData>("AddTo", (item, ct) => vm.Activities().ShowAddToReadingLists(ct, new[] { item.Id }, false));
			}
			else
			{
				builder.AttachUserCommand("AddTo", (ct) => vm.Activities().ShowAddToReadingLists(ct, storyIds, false));
			}
			return builder;
		}

		/// <summary>
		/// A user command that stops being executable once an execution reports success (returns
		/// true), so a pick that closes the screen cannot run twice. A failed or declined execution
		/// leaves it executable.
		/// </summary>
		public static IDynamicPropertiesViewModelBuilder AttachSingleSuccessCommand<TParam>(
			this IDynamicPropertiesViewModelBuilder builder,
			string name,
			Func<TParam, CancellationToken, Task<bool>> execute,
			CompositeDisposable subscriptions,
			Action<IDynamicPropertyBuilder> innerBuilder = null)
		{
			// The command starts executable. The subject is disposed together with the caller's
			// subscriptions, so that collection should live as long as the command.
			var canExecute = new BehaviorSubject<bool>(true).DisposeWith(subscriptions);

			return builder.AttachUserCommand<TParam>(
				name,
				() => canExecute,
				async (param, ct) =>
				{
					// Only a true result disables the command. A false result, or an exception
					// thrown by execute, skips the OnNext, and the command stays enabled.
					if (await execute(param, ct))
					{
						canExecute.OnNext(false);
					}
				},
				innerBuilder);
		}

        public static IDynamicPropertiesViewModelBuilder AttachLanguagePicker(this IDynamicPropertiesViewModelBuilder builder)
        {
            var vm = builder.ParentBuilder.Owner;
            builder.AttachUserCommand("PickLanguage", 
                ct => vm.PickLanguage(ct));
            return builder;
        }

		public static IDynamicPropertiesViewModelBuilder AttachFeedItemNavigationCommands(this IDynamicPropertiesViewModelBuilder builder)
		{
			var vm = builder.ParentBuilder.Owner;
			return builder
				.AttachUserCommand<IFeedItem>("ShowFeedItemContent", (feedItem, ct) => vm.ShowFeedItemContent(ct, feedItem))
				.AttachUserCommand<IFeedItem>("ShowFeedItemUserProfile", (feedItem, ct) => vm.Activities().ShowProfile(ct, feedItem.TargetUser.Username))
				.AttachUserCommand<IFeedItem>("GetAndShowStoryReading", (feedItem, ct) => vm.GetAndShowStoryReading(ct, feedItem.Content.Data.Story))
				.AttachUserCommand("ShowSolridexProfile", (ct) => vm.Activities().ShowProfile(ct, "solridex"));
		}

		public static IDynamicPropertiesViewModelBuilder AttachBrowserUrl(this IDynamicPropertiesViewModelBuilder builder, string resourceKey)
		{
			var vm = builder.ParentBuilder.Owner;
			return builder
				.Attach(resourceKey, () => new Uri(vm.Resources().GetString(null, resourceKey + "_Url")));
		}

        public static IDynamicPropertiesViewModelBuilder AttachIsCommandBarVisible(this IDynamicPropertiesViewModelBuilder builder, IDynamicProperty<bool> isPickerVisible = null)
        {
            return builder
                .Attach("IsCommandBarVisible", () => GetAndObserveIsCommandBarVisible(builder, isPickerVisible != null ? isPickerVisible.Value : Observable.Return(false, Schedulers.Default)));
        }

        static IObservable<bool> GetAndObserveIsCommandBarVisible(IDynamicPropertiesViewModelBuilder builder, IObservable<bool> isPickerVisibleObservable)
        {
            // The bar is visible only on small pages while the menu is closed and no picker is
            // shown. For example, Small set, menu closed and picker hidden gives true, and opening
            // the menu turns it false.
            return builder.ParentBuilder.Owner.ServiceLocator.GetInstance<IStateService<PageState>>().ObserveState()
                .Select(state => state.HasFlag(PageState.Small))
                .CombineLatest(builder.ParentBuilder.Owner.ServiceLocator.GetInstance<ISettingsService<string>>("MemorySettings").GetAndObserveIsMenuOpen(), isPickerVisibleObservable,
                    (isSmall, isMenuOpen, isPickerVisible) => isSmall && !isMenuOpen && !isPickerVisible);
        }
	}
}
