/*
 * Counts calls to TryReview in a settings value stored under a configurable key. Once the count
 * reaches a threshold, it asks the user through the supplied delegate and, if they accept, opens
 * the Store review page for the current app. A stored value of -1 marks the prompt as finished,
 * and later TryReview calls return null without asking. Review and TryReview run their work
 * through the scheduler with the caller's cancellation token.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using Windows.ApplicationModel.Store;
using velneNex.Umbrella.Services.Contract.Settings;
using velneNex.Umbrella.Utilities.Tasks.Browser;
using velneNex.Umbrella.Utilities.Tasks.Marketplace;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Reactive.Concurrency;

namespace velneNex.Umbrella.Phone.Utilities.Tasks.Marketplace
{
	public class AppReview : IAppReview
	{
		private readonly ISettingsService<string> _settings;
		private readonly Func<CancellationToken, Task<bool>> _askReviewToUser;
		private readonly IBrowser _browser;
		private readonly string _key;
		private readonly int _showOnCount;
		private IScheduler _scheduler;

		public bool ResetOnShow { get; set; }

		public AppReview(
			ISettingsService<string> settings,
			Func<CancellationToken, Task<bool>> askReviewToUser,
			IBrowser browser,
			string key = "__umbrella:AppReviewCount",
			int showOnCount = 5,
			IScheduler scheduler = null
		)
		{
			if(settings == null)
			{
				throw new ArgumentNullException("settings");
			}
			if(string.IsNullOrWhiteSpace(key))
			{
				throw new ArgumentNullException("key");
			}

			_settings = settings;
			_askReviewToUser = askReviewToUser;
			_browser = browser;
			_key = key;
			_showOnCount = showOnCount;
			_scheduler = scheduler ?? Concurrency.Schedulers.Default;
		}

		/// <summary>
		/// Builds the review URI from CurrentApp.AppId and navigates the browser to it; unless
		/// setAsRated is false, it also stores -1 so TryReview stops prompting.
		/// </summary>
		public async Task Review(CancellationToken ct, bool setAsRated = true)
		{
			await _scheduler.Run(async token =>
				{
					this.Log().Info("Launching AppReview task...");

					var appProductId = CurrentApp.AppId;
					var marketplace = new Uri("ms-windows-store:reviewapp?appid={0}".InvariantCultureFormat(appProductId));

					await _browser.NavigateToAsync(marketplace).ToTask(token);

					if (setAsRated)
					{
						await _settings.SetValue(_key, -1).ToTask(token);
					}

					return Unit.Default;
				},

				ct
			);
		}

		public async Task<bool?> TryReview(CancellationToken ct)
		{
			return await _scheduler.Run(async token =>
				{
					// A missing setting counts as 0.
					var count = await _settings.GetValue(_key, () => 0).Take(1).ToTask(token);

					if(count < 0)
					{
						this.Log().Info("AppReview already done.");

						return default(bool?);
					}

					// With showOnCount 5, stored values 0 to 3 become 1 to 4 and are saved back;
					// the call that reads 4 computes 5 and prompts.
					var currentCount = count + 1;
					if(currentCount >= _showOnCount)
					{
						var isReviewed = await _askReviewToUser(token);
						if (isReviewed)
						{
							// Passes false because the marker is written below in the same step.
							await Review(token, false);
						}

						// A decline with ResetOnShow set stores 0, so the prompt returns five
						// calls later with the default threshold; an accept, or a decline without
						// ResetOnShow, stores -1 and ends prompting.
						if(!isReviewed && ResetOnShow)
						{
							await ResetCount(token);
						}
						else
						{
							await _settings.SetValue(_key, -1).ToTask(token);
						}

						return isReviewed;
					}

					this.Log().Info("AppReview count=" + currentCount);

					await _settings.SetValue(_key, currentCount).ToTask(token);

					return default(bool?);
				},

				ct
			);
		}

		public Task ResetCount(CancellationToken ct)
		{
			this.Log().Info("Resetting AppReview count.");

			// Writing 0 also re-enables prompting after an earlier -1.
			return _settings.SetValue(_key, 0).ToTask(ct);
		}
	}
}
