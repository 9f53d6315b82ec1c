/*
 * Covers the framework's commands and presentation helpers. Each fact builds its own objects and
 * waits at most a few seconds for asynchronous results. The command test swaps in schedulers whose
 * pool work runs only when the test says so, which makes the order of two runs fixed. The form
 * tests wrap a small view model whose title rules come from each test. They check the title once,
 * change the list of taken titles, and then check again with forced set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Client.Commands;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Patterns.IoC;
using velneNex.Umbrella.Presentation.Activities;
using velneNex.Umbrella.Presentation.Activities.Building;
using velneNex.Umbrella.Presentation.Activities.Prerequisites;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions.LoadingOrchestration;
using velneNex.Umbrella.Presentation.Navigation.Pickers;
using velneNex.Umbrella.Presentation.StructuredContent;
using velneNex.Umbrella.Presentation.StructuredContent.Builders;
using velneNex.Umbrella.Views.Services.ViewPresenters;
using Solridex.Presentation.Services;
using Xunit;

namespace Solridex.Tests.Framework
{
	/// <summary>
	/// Commands (001) and presentation pieces (005): a replaced run of a command, loading
	/// orchestration, activity registration and conditions, the pickers' current controller,
	/// forced form checks and the order of view ids.
	/// </summary>
	public sealed class PresentationRulesTests
	{
		/// <summary>
		/// This is the limit for each wait in the form tests and in StoryForm.Ready, so a stalled
		/// check fails the test instead of hanging it.
		/// </summary>
		private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(5);

		public PresentationRulesTests()
		{
			// xUnit builds a new instance of the class for each fact, so this runs before every
			// test.
			AppStart.Schedulers();
		}

		[Fact]
		public void AsyncCommand_ExecutedTwiceBeforeTheFirstRunStarts_OnlyTheLastRunCallsBack()
		{
			// The virtual-time scheduler runs nothing until Start is called, so both Execute calls
			// below queue their runs before either one starts.
			var pool = new HistoricalScheduler();
			var results = new List<string>();
			// The provider gets QueuedThreadPool, whose ThreadPool and NewThread both go to the
			// virtual-time scheduler.
			using (var provider = new CommandProvider2(new QueuedThreadPool(pool)))
			{
				// The body throws if its token is already cancelled. The empty Error handler keeps
				// the failed first run from failing the test, so only a run that completes reaches
				// Callback.
				var command = provider.GetAsync<string, string>("search", b => b
					.Execute(async (p, ct) => { ct.ThrowIfCancellationRequested(); return p; })
					.Callback(results.Add)
					.Error(_ => { }));

				command.Execute("old term");
				command.Execute("new term");
				// Start runs all queued work on this thread, so the results are final when the
				// assertion reads them.
				pool.Start();

				Assert.Equal(new[] { "new term" }, results);
			}
		}

		[Fact]
		public async Task LoadingManager_AnySetToLoad_LetsASectionObservedLaterLoad()
		{
			using (var manager = new ViewLoadingManager())
			{
				// Loading is enabled for ViewName.Any before any section is observed; "Stories" is
				// asked about only afterwards.
				manager.SetCanLoad(ViewName.Any, true);

				// The Timeout turns a missing value into a failure after five seconds instead of a
				// hang.
				Assert.True(await manager.ObserveCanLoad("Stories").FirstAsync().Timeout(TimeSpan.FromSeconds(5)));
			}
		}

		[Fact]
		public void Registry_ActivityDependingOnAChain_KeepsEveryActivityOfTheChain()
		{
			var registry = new ViewActivityRegistry();
			// The chain is Comments on Part on Story, plus a separate home activity. Register
			// returns the registry, so the calls chain.
			var home = Activity("Home", isHome: true);
			var story = Activity("Story");
			var part = Activity("Part", story);
			var comments = Activity("Comments", part);
			registry.Register(home).Register(story).Register(part).Register(comments);

			Assert.NotNull(registry.FindActivity("Story"));
			Assert.NotNull(registry.FindActivity("Part"));
			Assert.NotNull(registry.FindActivity("Comments"));
		}

		[Fact]
		public async Task Condition_WithoutAcquire_UnsatisfiedFailsTheLaunchAsNotSatisfied()
		{
			// The condition always reports false and is given no acquire step, so nothing can make
			// it true.
			var condition = new Condition("HasCreatedStories", (ct, activity, svc) => Task.FromResult(false));

			// The launching context is built from nulls; the condition's own callback never reads
			// it.
			var error = await Assert.ThrowsAsync<InvalidOperationException>(() => condition.Invoke(CancellationToken.None, new ActivityLaunchingContext(null, null, null)));
			Assert.Contains("not satisfied", error.Message);
		}

		[Fact]
		public void PickerServices_NoPickRunning_CurrentControllerIsNull()
		{
			// Neither service has started a pick, so both must report no controller.
			IPickerService inPlace = new InPlacePickerService<string>(null);
			IPickerService activities = new ViewActivityPickerService(() => null);

			Assert.False(inPlace.HasCurrentController);
			Assert.Null(inPlace.CurrentController);
			Assert.False(activities.HasCurrentController);
			Assert.Null(activities.CurrentController);
		}

		[Fact]
		public async Task CheckRulesPass_Forced_ValidatesAgainInsteadOfReusingTheLastResult()
		{
			var taken = new List<string> { "Dragons" };
			// The rule fails when the title is in the taken list; it runs in Manual mode, so it is
			// checked only on request.
			using (var form = new StoryForm(f => f.CustomRule<IStructuredContentFieldBuilder<string>, string>(t => !taken.Contains(t), "Title taken", RuleOperationMode.Manual)))
			{
				var source = await form.Ready();
				form.Title.Value.OnNext("Dragons");
				// Saved after a pause, once the manual rule has seen the typing settle.
				await Task.Delay(300);
				// "Dragons" is taken, so this first check fails and its result is what a later
				// unforced check would reuse.
				Assert.False(await source.CheckRulesPass(CancellationToken.None).WaitAsync(Timeout));

				// The other story was renamed: the title is free now.
				taken.Clear();

				// Only forced makes the rule run again against the now empty list; reusing the
				// last result would give false.
				Assert.True(await source.CheckRulesPass(CancellationToken.None, forced: true).WaitAsync(Timeout));
			}
		}

		[Fact]
		public async Task CheckRulesGetMessages_Forced_ValidatesAgainInsteadOfReusingTheLastResult()
		{
			var taken = new List<string>();
			using (var form = new StoryForm(f => f.CustomRule<IStructuredContentFieldBuilder<string>, string>(t => !taken.Contains(t), "Title taken", RuleOperationMode.Manual)))
			{
				var source = await form.Ready();
				form.Title.Value.OnNext("Dragons");
				// Saved after a pause, once the manual rule has seen the typing settle.
				await Task.Delay(300);
				Assert.Empty(await source.CheckRulesGetMessages(CancellationToken.None).WaitAsync(Timeout));

				// Another story took the title meanwhile.
				taken.Add("Dragons");

				// The earlier check found no messages; the forced check runs the rule against the
				// updated list and reports the new message.
				Assert.Equal(new[] { "Title taken" }, await source.CheckRulesGetMessages(CancellationToken.None, forced: true).WaitAsync(Timeout));
			}
		}

		[Fact]
		public void ViewIds_OfDifferentPriorities_SortByPriority()
		{
			IViewId page = new ViewId("Page", 1);
			IViewId dialog = new ViewId("Dialog", 2);

			// The ids compare by their second argument: priority 1 sorts before 2, whatever the
			// names are.
			Assert.True(page.CompareTo(dialog) < 0);
			Assert.True(dialog.CompareTo(page) > 0);
			Assert.Equal(new[] { "Page", "Dialog" }, new[] { dialog, page }.OrderBy(id => id).Select(id => id.Value));
		}

		/// <summary>
		/// Builds a content activity with object as its view type, an optional single dependency
		/// and an optional home flag.
		/// </summary>
		private static IViewActivity Activity(string name, IViewActivity dependency = null, bool isHome = false)
		{
			var builder = new ContentViewActivityBuilder(typeof(object)) { Name = name };
			if (dependency != null) builder.AddDependency(dependency);
			if (isHome) builder.IsHome();
			return (IViewActivity)((IActivityBuilder)builder).Build();
		}

		/// <summary>
		/// A view model with a Title typed by the person and a form over it, the field's rules set
		/// by the test.
		/// </summary>
		private sealed class StoryForm : ViewModelBase
		{
			public StoryForm(Action<IStructuredContentFieldBuilder<string>> rules)
			{
				// Title and Form are attached with null defaults, and the structured content is
				// built on Form with one field bound to Title. The rules are applied to that
				// field.
				Build(b => b
					.Properties(pb => pb
						.Attach(Title, () => (string)null)
						.Attach(Form, () => (IStructuredContentSource)null))
					.StructuredContent(Form, c => rules(c.Field(Title))));
			}

			/// <summary>
			/// The names looked up here must match the properties attached in the constructor.
			/// </summary>
			public IDynamicProperty<string> Title => this.GetProperty<string>("Title");

			public IDynamicProperty<IStructuredContentSource> Form => this.GetProperty<IStructuredContentSource>("Form");

			public Task<IStructuredContentSource> Ready()
			{
				// An empty container is assigned as the service locator. The wait then lasts until
				// Form holds a non-null source, or until Timeout runs out.
				ServiceLocator = new Container();
				return Form.Value.FirstAsync(f => f != null).ToTask().WaitAsync(Timeout);
			}
		}

		/// <summary>
		/// Work sent to the thread pool waits until the test runs it, as when two taps come before
		/// the pool starts the first run.
		/// </summary>
		private sealed class QueuedThreadPool : ISchedulers
		{
			private readonly IScheduler _pool;

			/// <summary>
			/// Dispatcher and Immediate run work inline, while ThreadPool and NewThread queue it on
			/// the given scheduler.
			/// </summary>
			public QueuedThreadPool(IScheduler pool) => _pool = pool;

			public IScheduler Dispatcher => Scheduler.Immediate;

			public IScheduler ThreadPool => _pool;

			public IScheduler NewThread => _pool;

			public IScheduler CurrentThread => Scheduler.CurrentThread;

			public IScheduler Immediate => Scheduler.Immediate;

			/// <summary>
			/// This test never needs an event loop, so asking for one throws.
			/// </summary>
			public IDisposableScheduler CreateEventLoop(Action<Exception> onUnhandledException = null, string name = null) => throw new NotSupportedException();
		}
	}
}
