using System;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using velneNex.Umbrella.Views.Activities.Layouting;
using velneNex.Umbrella.Views.Activities.Layouts;
using velneNex.Umbrella.Views.Services.ViewPresenters;
using Windows.UI.Xaml;

namespace velneNex.Umbrella.Views.Navigation
{
	/// <summary>
	/// A layout that shows one view at a time in a presenter: making a layoutable visible brings
	/// its view into the presenter and destroys the view shown before (its layoutable stays in the
	/// history of the layout instance, which makes it visible again on back navigation).
	/// Additional views are not shown by this layout.
	/// </summary>
	public class SingleViewLayout : ILayout
	{
		private readonly IViewPresenter _presenter;
		private readonly string _name;
		private readonly SemaphoreSlim _gate = new SemaphoreSlim(1, 1);
		private readonly BehaviorSubject<IObservable<Layouted[]>> _layouted = new BehaviorSubject<IObservable<Layouted[]>>(Observable.Return(new Layouted[0]));

		private Current _current;

		public SingleViewLayout(IViewPresenter presenter, string name)
		{
			if (presenter == null) throw new ArgumentNullException(nameof(presenter));

			_presenter = presenter;
			_name = name ?? Layout.GenerateAnonymousName();
		}

		public IObservable<Layouted[]> GetAndObserveLayouted()
		{
			return _layouted.Switch();
		}

		public async Task MakeVisible(CancellationToken ct, ILayoutable mainView, params ILayoutable[] additionalViews)
		{
			if (mainView == null) throw new ArgumentNullException(nameof(mainView));

			await _gate.WaitAsync(ct);
			try
			{
				var previous = _current;
				if (previous != null && previous.Layoutable.Id == mainView.Id)
				{
					await previous.Reference.BringIntoView(ct);
					return;
				}

				var current = new Current(mainView);
				var layoutingInfos = new LayoutingInfos(_presenter.Name, _name, null);

				current.Reference = await _presenter.Create<FrameworkElement>(
					ct,
					mainView.ViewId,
					async ct2 =>
					{
						var view = await mainView.CreateView(ct2, layoutingInfos);
						current.View = view;
						view.SetState(current.Reference.GetAndObserveState().Select(ToLayoutedState));
						return view.Content;
					});

				// The view is laid out from the moment it is in its presenter, not only once its
				// entrance transition has ended.
				_layouted.OnNext(current
					.Reference
					.GetAndObserveState()
					.SkipWhile(state => state == ViewState.Hidden)
					.TakeWhile(state => state != ViewState.Destroyed)
					.Select(state => new[] { new Layouted(mainView, current.View?.Content, ToLayoutedState(state), null) })
					.Concat(Observable.Return(new Layouted[0])));

				await current.Reference.BringIntoView(ct);

				_current = current;

				if (previous != null)
				{
					await previous.Reference.Destroy(ct);
				}
			}
			finally
			{
				_gate.Release();
			}
		}

		public async Task Clear(CancellationToken ct, bool usePageTransitions = true)
		{
			await _gate.WaitAsync(ct);
			try
			{
				var previous = _current;
				_current = null;

				_layouted.OnNext(Observable.Return(new Layouted[0]));

				if (previous != null)
				{
					await previous.Reference.Destroy(ct, usePageTransitions: usePageTransitions);
				}
			}
			finally
			{
				_gate.Release();
			}
		}

		/// <summary>
		/// The view is the primary one of its layout; a covered view is still visible but no longer
		/// active.
		/// </summary>
		private static LayoutedState ToLayoutedState(ViewState state)
		{
			switch (state)
			{
				case ViewState.Visible:
					return LayoutedState.IsPrimaryVisible;
				case ViewState.Covered:
					return LayoutedState.IsPrimaryVisible | LayoutedState.IsNotActive;
				case ViewState.Destroyed:
					return LayoutedState.Destroying;
				default:
					return default(LayoutedState);
			}
		}

		private sealed class Current
		{
			public Current(ILayoutable layoutable)
			{
				Layoutable = layoutable;
			}

			public ILayoutable Layoutable { get; }

			public IViewReference<FrameworkElement> Reference { get; set; }

			public ILayoutableView View { get; set; }
		}
	}
}
