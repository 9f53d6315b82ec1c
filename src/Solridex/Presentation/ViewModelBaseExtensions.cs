using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using ApplicationFramework.Presentation;
using velneNex.Umbrella.Client.Commands;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions;
using velneNex.Umbrella.Presentation.Messaging;
using velneNex.Umbrella.Presentation.Messaging.Show;
using velneNex.Umbrella.Services.Messaging;
using velneNex.Umbrella.WinRT.Utilities.Services.Share;
using Windows.ApplicationModel.DataTransfer;
using Solridex.Business.Contracts;
using Solridex.Business.Extensions;
using Solridex.Presentation.Activities;
using Solridex.Presentation.Content.Feed;

namespace Solridex.Presentation
{
	/// <summary>
	/// The app's own view-model extensions: the service extension points and the helpers that
	/// screens share (share, confirmation, error display, parented items, feed navigation).
	/// </summary>
	public static class ViewModelBaseExtensions
	{
		private const string StoryWebUrlFormat = "https://www.solridex.com/story/{0}";
		private const string ReadingListWebUrlFormat = "https://www.solridex.com/list/{0}";
		private const string UserWebUrlFormat = "https://www.solridex.com/user/{0}";

		/// <summary>
		/// The share registration of each view model: a new share replaces the previous one, so a
		/// screen offers only what it shared last.
		/// </summary>
		private static readonly ConditionalWeakTable<ViewModelBase, SerialDisposable> _shareRegistrations = new ConditionalWeakTable<ViewModelBase, SerialDisposable>();

		#region Extension points

		public static ServicesExtensionPoint Services(this ViewModelBase viewModel)
		{
			return new ServicesExtensionPoint(viewModel);
		}

		public static BusinessServicesExtensionPoint BusinessServices(this ViewModelBase viewModel)
		{
			return new BusinessServicesExtensionPoint(viewModel);
		}

		public static PresentationServicesExtensionPoint PresentationServices(this ViewModelBase viewModel)
		{
			return new PresentationServicesExtensionPoint(viewModel);
		}

		#endregion

		#region Default behaviors

		/// <summary>
		/// Applied to every async-value view model before its own builder; the app adds nothing to
		/// the framework's defaults (refresh after network loss is asked for per property).
		/// </summary>
		public static IAsyncValueViewModelBuilder DefaultAvvmBehavior(IAsyncValueViewModelBuilder builder)
		{
			return builder;
		}

		/// <summary>
		/// What every user command does on failure: log the error and tell the user, under the
		/// command's own name as resource key.
		/// </summary>
		public class UserCommandDefaultBehavior : DynamicPropertiesBuilderExtensions.ICommandConfigurator
		{
			public IAsyncCommandBuilder2<TParam, TResult> Configure<TParam, TResult>(ViewModelBase vm, IAsyncCommandBuilder2<TParam, TResult> builder)
			{
				var name = builder.Name;

				return builder.ErrorAsync((e, ct) => vm.LogAndDisplayError(ct, name, e));
			}
		}

		#endregion

		#region Share

		public static Task ShareStory(this ViewModelBase viewModel, CancellationToken ct, StoryData story)
		{
			if (story == null)
			{
				return Task.CompletedTask;
			}

			return viewModel.Share(
				story.Title,
				story.Description,
				story.Url.HasValueTrimmed() ? story.Url : StoryWebUrlFormat.InvariantCultureFormat(story.Id));
		}

		public static Task ShareReadingList(this ViewModelBase viewModel, CancellationToken ct, ReadingListData readingList)
		{
			if (readingList == null)
			{
				return Task.CompletedTask;
			}

			return viewModel.Share(
				readingList.Name,
				readingList.User?.SafeUsername,
				ReadingListWebUrlFormat.InvariantCultureFormat(readingList.Id));
		}

		public static Task ShareComment(this ViewModelBase viewModel, CancellationToken ct, CommentData comment)
		{
			if (comment == null)
			{
				return Task.CompletedTask;
			}

			return viewModel.Share(
				comment.User?.SafeUsername,
				comment.Body,
				comment.Deeplink);
		}

		public static Task ShareUser(this ViewModelBase viewModel, CancellationToken ct, UserData user)
		{
			if (user == null)
			{
				return Task.CompletedTask;
			}

			return viewModel.Share(
				user.SafeUsername,
				user.Description,
				user.Deeplink.HasValueTrimmed() ? user.Deeplink : UserWebUrlFormat.InvariantCultureFormat(user.SafeUsername));
		}

		/// <summary>
		/// Registers what to share with the share contract, for as long as the view model lives,
		/// then opens the system share UI, which asks the registration for its package.
		/// </summary>
		private static Task Share(this ViewModelBase viewModel, string title, string description, string url)
		{
			var service = viewModel.Services().ShareSourceContract;
			var registration = _shareRegistrations.GetValue(viewModel, vm =>
			{
				var serial = new SerialDisposable();
				vm.Subscriptions.Add(serial);
				return serial;
			});

			registration.Disposable = service.Register(builder =>
			{
				builder.ViewModelInstance = viewModel;
				// Enabled from the registration on: the share UI opened below asks for the package
				// at once (the default's first value comes later, on the background scheduler).
				builder.IsEnabled = Observable.Return(true);
				builder.PackageBuilderAction = async (ct, package) =>
				{
					package.SetTitle(title ?? string.Empty);

					if (description.HasValueTrimmed())
					{
						package.SetDescription(description);
					}

					Uri uri;
					if (url.HasValueTrimmed() && Uri.TryCreate(url, UriKind.Absolute, out uri))
					{
						package.SetWebLink(uri);
					}
					else
					{
						package.SetText(title ?? string.Empty);
					}
				};
			});

			DataTransferManager.ShowShareUI();

			return Task.CompletedTask;
		}

		#endregion

		#region Messages

		/// <summary>
		/// Asks the user to confirm; every argument is a resource key. Returns
		/// <see cref="MessagingButtonResult.Ok"/> when confirmed, <see cref="MessagingButtonResult.Cancel"/> otherwise.
		/// </summary>
		public static async Task<MessagingButtonResult> ShowConfirmationMessage(this ViewModelBase viewModel, CancellationToken ct, string captionKey, string textKey, string okKey, string cancelKey)
		{
			var resources = viewModel.Services().Resources;

			var result = await viewModel.Services().AsyncMessaging.Show(
				viewModel.ServiceLocator,
				resources.Get(captionKey),
				resources.Get(textKey),
				new CustomMessagingButton(resources.Get(cancelKey), MessagingButtonResult.Cancel, MessagingResult.Cancel),
				new CustomMessagingButton(resources.Get(okKey), MessagingButtonResult.Ok, MessagingResult.Ok))
				.FirstAsync(ct);

			return result == MessagingButtonResult.Ok ? MessagingButtonResult.Ok : MessagingButtonResult.Cancel;
		}

		/// <summary>
		/// Logs the error and shows it to the user. The message title is the text of
		/// <paramref name="resourceKey"/>; the body is the server's own message when the error came
		/// from the server, else a generic one. With <paramref name="displayCorrectiveAction"/>, a
		/// lost network is told as such, so the user knows what to do.
		/// </summary>
		public static async Task LogAndDisplayError(
			this ViewModelBase viewModel,
			CancellationToken ct,
			string resourceKey,
			Exception exception = null,
			bool logAsWarning = false,
			bool displayError = true,
			bool displayCorrectiveAction = false)
		{
			if (exception is OperationCanceledException && ct.IsCancellationRequested)
			{
				return;
			}

			var log = viewModel.Log();
			var logMessage = "Error in '{0}' ({1}).".InvariantCultureFormat(resourceKey, viewModel.GetType().Name);

			if (logAsWarning)
			{
				log.Warn(logMessage, exception);
			}
			else
			{
				log.Error(logMessage, exception);
			}

			if (!displayError)
			{
				return;
			}

			try
			{
				var resources = viewModel.Services().Resources;
				string caption;
				string text;

				if (displayCorrectiveAction && IsNetworkError(exception))
				{
					caption = resources.Get("NoNetwork_Title");
					text = resources.Get("NoNetwork_Body");
				}
				else
				{
					caption = GetResourceOrNull(resources, resourceKey) ?? resources.Get("GenericError_Title");
					text = ((exception as SolridexClientException)?.Response).SelectOrDefault(r => r.GetErrorMessage())
						?? resources.Get("GenericUnknowError");
				}

				await viewModel.Services().AsyncMessaging.Show(viewModel.ServiceLocator, caption, text, MessagingButton.Ok).FirstAsync(ct);
			}
			catch (OperationCanceledException)
			{
			}
			catch (Exception displayException)
			{
				log.Error("Could not display the error of '{0}'.".InvariantCultureFormat(resourceKey), displayException);
			}
		}

		private static bool IsNetworkError(Exception exception)
		{
			for (var e = exception; e != null; e = e.InnerException)
			{
				if (e is UnavailableResourceException || e is HttpRequestException)
				{
					return true;
				}
			}

			return false;
		}

		private static string GetResourceOrNull(velneNex.Umbrella.Presentation.Light.Resources.IResourcesService resources, string key)
		{
			if (key.IsNullOrEmpty())
			{
				return null;
			}

			try
			{
				// The resources service answers "[key]" for a key it does not hold.
				var value = resources.Get(key);
				return value.HasValueTrimmed() && value != "[" + key + "]" ? value : null;
			}
			catch (Exception)
			{
				return null;
			}
		}

		#endregion

		#region Parented items

		public static ParentedItem<TItem, TViewModel> CreateParented<TItem, TViewModel>(this TViewModel viewModel, TItem item)
			where TViewModel : ViewModelBase
		{
			return new ParentedItem<TItem, TViewModel>(item, viewModel);
		}

		/// <summary>
		/// The page's feed items of a known type, each with the user it is about. With
		/// <paramref name="tryUsingProvidedUserData"/>, the user carried by the item wins.
		/// </summary>
		public static ParentedFeedItem[] GetParentedFeedItems(this ViewModelBase viewModel, FeedsData pagedContent, bool tryUsingProvidedUserData = false)
		{
			return viewModel.GetParentedFeedItems(tryUsingProvidedUserData, pagedContent?.Feeds);
		}

		public static ParentedFeedItem[] GetParentedFeedItems(this ViewModelBase viewModel, bool tryUsingProvidedUserData, params FeedData[] feedItems)
		{
			return feedItems
				.Safe()
				.Where(item => item != null && item.Type != FeedDataType.Unknown)
				.Select(item => new ParentedFeedItem(item, viewModel, item.GetUserIdentityInfo(tryUsingProvidedUserData)))
				.ToArray();
		}

		#endregion

		#region Navigation

		/// <summary>
		/// Opens what a feed item is about. A notification is about the current user, so its
		/// messages are on the current user's board.
		/// </summary>
		public static async Task ShowFeedItemContent(this ViewModelBase viewModel, CancellationToken ct, IFeedItem feedItem, bool isNotification = false)
		{
			var content = feedItem?.Content;
			var data = content?.Data;
			var activities = viewModel.Activities();

			if (content == null)
			{
				return;
			}

			switch (content.Type)
			{
				case FeedDataType.Follow:
				case FeedDataType.FollowerApproved:
					await activities.ShowProfile(ct, feedItem.TargetUser?.Username);
					break;

				case FeedDataType.Upload:
				case FeedDataType.Vote:
				case FeedDataType.Dedicate:
					if (data?.Story != null)
					{
						await activities.ShowStory(ct, data.Story);
					}
					break;

				case FeedDataType.Comment:
				case FeedDataType.InlineComment:
					var partId = data?.Comment?.PartId;
					var part = data?.Story?.Parts.Safe().FirstOrDefault(p => p != null && p.Id.ToString(System.Globalization.CultureInfo.InvariantCulture) == partId);
					if (part != null)
					{
						await activities.ShowPartComments(ct, part);
					}
					else if (data?.Story != null)
					{
						await activities.ShowStory(ct, data.Story);
					}
					break;

				case FeedDataType.Message:
				case FeedDataType.Mention:
					var message = data?.Message;
					if (message != null)
					{
						var owner = isNotification
							? (await viewModel.BusinessServices().Authentication.GetCurrentUser(ct))?.Username
							: (message.To?.Name ?? message.From?.Name);
						var threadId = (message.ParentId ?? message.Id).ToString(System.Globalization.CultureInfo.InvariantCulture);

						await activities.ShowPublicMessageThread(ct, owner, threadId);
					}
					break;

				case FeedDataType.Library:
					if (data?.ReadingList != null)
					{
						await activities.ShowReadingListDetails(ct, data.ReadingList);
					}
					else if (data?.Story != null)
					{
						await activities.ShowStory(ct, data.Story);
					}
					break;

				default:
					viewModel.Log().Warn("No content to show for feed item type {0}.".InvariantCultureFormat(content.Type));
					break;
			}
		}

		/// <summary>
		/// Feed items carry a partial story: the full one is fetched before reading starts.
		/// </summary>
		public static async Task GetAndShowStoryReading(this ViewModelBase viewModel, CancellationToken ct, StoryData story)
		{
			if (story == null)
			{
				return;
			}

			var fullStory = await viewModel.BusinessServices().Story.GetStory(ct, story.Id) ?? story;

			await viewModel.Activities().ShowStoryReading(ct, fullStory);
		}

		/// <summary>
		/// Lets the user pick the content language, starting from the current one, and keeps the
		/// choice. Dismissing the picker changes nothing.
		/// </summary>
		public static async Task PickLanguage(this ViewModelBase viewModel, CancellationToken ct)
		{
			var languages = viewModel.BusinessServices().Languages;
			var current = await languages.GetCurrentLanguage(ct);

			var picked = await viewModel.Services().Picker.Pick<LanguageData>(
				ct,
				null,
				null,
				new[] { new KeyValuePair<string, object>("Entity", current) });

			if (picked != null)
			{
				await languages.SetLanguage(ct, picked);
			}
		}

		#endregion
	}
}
