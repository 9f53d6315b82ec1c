/*
 * Builds prerequisites for view activity builders: a browser "Uri" parameter read from resources,
 * and two lazily created conditions for a signed-in user and for created stories. Each condition
 * pairs a one-shot check, an observable of the same state, and an acquire routine that drives the
 * UI until the state holds. Sign-in acquisition shows authentication and waits for login. It then
 * either closes the authentication activity or runs a get-started flow that waits for at least
 * three library stories. The "GetStartedShown" setting links the acquire and observe paths and is
 * set to true once acquisition ends.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using Solridex.Business.Contracts;
using Solridex.Business.Extensions;
using velneNex.Umbrella;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation;
using velneNex.Umbrella.Presentation.Activities;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using velneNex.Umbrella.Presentation.Activities.Building;
using velneNex.Umbrella.Presentation.Activities.Prerequisites;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Resources;
using velneNex.Umbrella.Services.Contract.Settings;
using System.Diagnostics.CodeAnalysis;
using CommonServiceLocator;

namespace Solridex.Presentation.Activities
{
	/// <summary>
	/// <see cref="IViewActivityBuilder"/> extension methods related to the Solridex view activities.
	/// </summary>
	[SuppressMessage("", "NV0062", Justification = "Putting those extensions elsewhere would cause uncessecary files")]
	public static class ViewActivitesExtensions
	{
		/// <summary>
		/// Lazy, so each condition is built once on first use and the same instance is shared by
		/// every builder that requires it.
		/// </summary>
		private static readonly Lazy<Condition> _isLoggedInCondition = new Lazy<Condition>(CreateLoggedInCondition);
		private static readonly Lazy<Condition> _hasCreatedStoriesCondition = new Lazy<Condition>(CreateHasCreatedStoriesCondition);

		internal static TBuilder BrowserParameter<TBuilder>(this TBuilder builder, string resourceKey, bool hasMenu = false)
			where TBuilder : IViewActivityBuilder
		{
			// The resource key gets a "_Url" suffix. For example, "Help" reads the resource
			// "Help_Url".
			builder.AddPrerequisite(new StaticParameter<Uri>("Uri", async (ct, svc) =>
			{
				return await GetResourceUri(ct, svc, resourceKey + "_Url");
			}));
			return builder;
		}

		private static async Task<Uri> GetResourceUri(CancellationToken ct, IServiceLocator svc, string resourceName)
		{
			var uriString = await GetResource(ct, svc, resourceName);
			// The resource must hold an absolute URI string; otherwise the Uri constructor throws
			// and the parameter cannot be resolved.
			return new Uri(uriString);
		}

		internal static async Task<string> GetResource(CancellationToken ct, IServiceLocator svc, string resourceName)
		{
			var service = svc.GetInstance<IResourcesService>();
			// The lookup is not tied to any view.
			return service.Get(resourceName, (IView)null, default(string));
		}

		internal static IViewActivityBuilder RequiresSignedInUser(this IViewActivityBuilder builder)
		{
			builder.AddPrerequisite(_isLoggedInCondition.Value);
			return builder;
		}

		internal static IViewActivityBuilder RequiresCreatedStories(this IViewActivityBuilder builder)
		{
			builder.AddPrerequisite(_hasCreatedStoriesCondition.Value);
			return builder;
		}

		private static Condition CreateLoggedInCondition()
		{
			return new Condition(
				"IsLoggedIn",
				(ct, activity, svc) => GetIsLoggedIn(ct, svc),
				GetAndObserveIsLoggedIn,
				AcquireLoggedIn);
		}

		private async static Task<PrerequisiteResult> AcquireLoggedIn(CancellationToken ct, IServiceLocator svc)
		{
			var settings = svc.GetInstance<ISettingsService<string>>();

			try
			{
				try
				{
					var controller = svc.GetInstance<IViewActivitiesController>();
					var auth = svc.GetInstance<IAuthenticationService>();

					IViewActivityInstance activity = null;
					try
					{
						// Shows the authentication activity, then waits for the first true login
						// state before going on.
						activity = await controller.ShowAuthentication(ct);
						await
							auth.GetAndObserveIsLoggedIn()
							.WhereTrue()
							.FirstAsync(ct);

						var isFirstCollectionCompleted = await
							settings.GetValue("GetStartedShown", () => false)
							.FirstAsync(ct);

						// If get-started was already shown, only the authentication activity is
						// closed.
						if (isFirstCollectionCompleted)
						{
							await activity.Context.Complete(ct);
						}
						else
						{
							await ConfigureLibrary(ct, svc, activity, settings, controller);
						}
					}
					finally
					{
						// Aborts the authentication activity if a cancellation or exception left
						// it open. It passes CancellationToken.None so the abort still runs when
						// ct is already cancelled.
						if (activity != null && !activity.Context.Completion.IsFinished)
						{
							await activity.Context.Abort(CancellationToken.None);
						}
					}

					return PrerequisiteResult.Continue;
				}
				catch (OperationCanceledException)
				{
					// Cancellation maps to Abort. Other exceptions propagate after both finally
					// blocks run.
					return PrerequisiteResult.Abort;
				}
			}
			finally
			{
				// Runs on success, cancellation and failure alike, so the get-started flow is
				// offered at most once per acquisition attempt.
				await settings.SetValue("GetStartedShown", true).ToTask();
			}
		}

		private async static Task ConfigureLibrary(CancellationToken ct, IServiceLocator svc, IViewActivityInstance activity, ISettingsService<string> settings, IViewActivitiesController controller)
		{
			var library = svc.GetInstance<ILibraryService>();

			await settings.SetValue("GetStartedShown", true).ToTask();
			await activity.Context.Complete(ct);

			var newActivity = await controller.ShowGetStarted(ct);
			// Reassigns only the local parameter. The caller's variable still holds the
			// authentication activity, which was completed above, so the caller's finally does not
			// abort it.
			activity = newActivity;

			// Waits until the library holds at least three stories. With 2 stories it keeps
			// waiting; at 3 the get-started activity is completed.
			await
				library.GetAndObserveLatestLibraryStories(observeSorting: false)
				.Where(stories => stories.Count() >= 3)
				.FirstAsync(ct);

			await activity.Context.Complete(ct);
		}

		private static IObservable<bool> GetAndObserveIsLoggedIn(IServiceLocator svc)
		{
			var auth = svc.GetInstance<IAuthenticationService>();
			var library = svc.GetInstance<ILibraryService>();
			// While logged out this yields false. While logged in it follows whether the library
			// counts as configured.
			return auth
				.GetAndObserveIsLoggedIn()
				.SelectManyDisposePrevious(logged => logged ? ObserveLibraryIsConfigured(svc, library) : Observable.Return(false, Schedulers.Default));
		}

		private static IObservable<bool> ObserveLibraryIsConfigured(IServiceLocator svc, ILibraryService library)
		{
			// Take(1) reads only the first setting value. If it is true, the result is true at
			// once; otherwise the result follows the story count.
			return svc.GetInstance<ISettingsService<string>>().GetValue("GetStartedShown", () => false)
					.Take(1)
					.SelectManyDisposePrevious(shown => shown
						? Observable.Return(true, Schedulers.Default)
						: ObserveLibraryConfigurationCompleted(library));
		}

		private static IObservable<bool> ObserveLibraryConfigurationCompleted(ILibraryService library)
		{
			return library
				.GetAndObserveLatestLibraryStories(observeSorting: false)
				.Select(stories => stories != null ? stories.Length >= 3 : false);
		}

		private async static Task<bool> GetIsLoggedIn(CancellationToken ct, IServiceLocator svc)
		{
			// Do not acquire a login
			var auth = svc.GetInstance<IAuthenticationService>();
			var hasValidUserToken = await auth.GetAndObserveIsLoggedIn().FirstAsync(ct);
			// Both the current token state and ValidateLogin must be true. ValidateLogin is only
			// called when a token is present.
			return hasValidUserToken && await auth.ValidateLogin(ct);
		}

		private static Condition CreateHasCreatedStoriesCondition()
		{
			return new Condition(
				"HasCreatedStories",
				(ct, activity, svc) => GetHasCreatedStories(ct, svc),
				GetAndObserveHasCreatedStories,
				AcquireHasCreatedStories);
		}

		private async static Task<bool> GetHasCreatedStories(CancellationToken ct, IServiceLocator svc)
		{
			return await svc.GetInstance<IStoryService>().GetHasCreatedStories(ct);
		}

		private static IObservable<bool> GetAndObserveHasCreatedStories(IServiceLocator svc)
		{
			return svc.GetInstance<IStoryService>().GetAndObserveHasCreatedStories();
		}

		private async static Task<PrerequisiteResult> AcquireHasCreatedStories(CancellationToken ct, IServiceLocator svc)
		{
			var controller = svc.GetInstance<IViewActivitiesController>();

			// Shows the discover activity and continues without waiting for any story to exist.
			await controller.ShowDiscover(ct);

			return PrerequisiteResult.Continue;
		}
	}
}
