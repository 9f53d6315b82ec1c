/*
 * Checks that ContinuationService delivers a web authentication continuation to the topmost active
 * view model and not to one beneath it. The service is given a Controller whose GetAndObserveStack
 * emits one fixed ActiveStack; that stack lists two Instances bottom first, each handing back a
 * Continuable that counts its calls. WebAuthenticationResult and its continuation event args are
 * built through their single non-public constructor via reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using ApplicationFramework.Services;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using velneNex.Umbrella.Presentation.Light;
using Windows.ApplicationModel.Activation;
using Windows.Foundation.Collections;
using Windows.Security.Authentication.Web;
using Solridex.Tests.Framework;
using Xunit;

namespace Solridex.Tests.Jobs
{
	/// <summary>
	/// The stack lists the bottom first: a continuation goes to the top page that can
	/// take it, not to one beneath it.
	/// </summary>
	public sealed class StackOrderTests
	{
		[Fact]
		public async Task WebAuthenticationContinuation_GoesToTheTopActivePage()
		{
			AppStart.Schedulers();
			var bottom = new Continuable();
			var top = new Continuable();
			// Bottom is passed first and top last, matching the stack's bottom-first order.
			var service = new ContinuationService(new Controller(new ActiveStack(new Instance(bottom), new Instance(top))));
			// Single throws unless there is exactly one non-public instance constructor; the
			// status is UserCancel, which Continuable ignores.
			var result = (WebAuthenticationResult)typeof(WebAuthenticationResult).GetConstructors(BindingFlags.NonPublic | BindingFlags.Instance).Single()
				.Invoke(new object[] { WebAuthenticationStatus.UserCancel, "", 0u });
			var args = (WebAuthenticationBrokerContinuationEventArgs)typeof(WebAuthenticationBrokerContinuationEventArgs).GetConstructors(BindingFlags.NonPublic | BindingFlags.Instance).Single()
				.Invoke(new object[] { result, new ValueSet(), ApplicationExecutionState.Running });

			await service.Continue(CancellationToken.None, args);

			// Exactly one call on the top page and none on the bottom one.
			Assert.Equal(1, top.Continued);
			Assert.Equal(0, bottom.Continued);
		}

		/// <summary>
		/// Counts each continuation it receives and returns at once.
		/// </summary>
		private sealed class Continuable : ViewModelBase, ContinuationService.IWebAuthenticationContinuable
		{
			public int Continued { get; private set; }

			public Task ContinueWebAuthentication(CancellationToken ct, WebAuthenticationResult result)
			{
				Continued++;
				return Task.CompletedTask;
			}
		}

		/// <summary>
		/// Only GetAndObserveStack is given real behaviour; Observable.Return emits the fixed stack
		/// once and completes.
		/// </summary>
		private sealed class Controller : IViewActivitiesController
		{
			private readonly IViewActivityStack _stack;

			public Controller(IViewActivityStack stack) => _stack = stack;

			public IViewActivityRegistry ActivityRegistry => null;

			public Task<IViewActivityInstance> Start(CancellationToken ct, ViewActivityRequest request) => throw new NotSupportedException();

			public Task RestorePrevious(CancellationToken ct, int? windowId = null) => throw new NotSupportedException();

			public IObservable<IViewActivityStack> GetAndObserveStack(int throttling = 200) => Observable.Return(_stack);
		}

		/// <summary>A stack of active pages, the bottom first.</summary>
		private sealed class ActiveStack : IViewActivityStack
		{
			/// <summary>
			/// Every view of the stack returns this same sequence, so whichever one the service
			/// reads, top is last.
			/// </summary>
			public ActiveStack(params IViewActivityInstance[] actives) => GlobalActives = actives;

			public int? DefaultWindow => null;

			public IEnumerable<IViewActivityInstance> Stack => GlobalActives;

			public IEnumerable<IViewActivityInstance> Visibles => GlobalActives;

			public IEnumerable<IViewActivityInstance> Actives => GlobalActives;

			public IEnumerable<IViewActivityInstance> GlobalStack => GlobalActives;

			public IEnumerable<IViewActivityInstance> GlobalVisibles => GlobalActives;

			public IEnumerable<IViewActivityInstance> GlobalActives { get; }
		}

		private sealed class Instance : IViewActivityInstance
		{
			private readonly ViewModelBase _viewModel;

			public Instance(ViewModelBase viewModel) => _viewModel = viewModel;

			public Guid Id { get; } = Guid.NewGuid();

			public InstanceActivationMode Mode => InstanceActivationMode.Requested;

			public IViewActivity Activity => null;

			public IViewActivityView View => null;

			/// <summary>
			/// Never emits, so no layouted view is ever produced.
			/// </summary>
			public IObservable<ILayoutedView> GetAndObserveView() => Observable.Never<ILayoutedView>();

			public IViewActivitiesGroupInstance Context => null;

			public Task Stop(CancellationToken ct) => Task.CompletedTask;

			/// <summary>
			/// Always returns the Continuable given at construction.
			/// </summary>
			public Task<ViewModelBase> GetViewModel(CancellationToken ct) => Task.FromResult(_viewModel);
		}
	}
}
