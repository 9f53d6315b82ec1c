#if WPF
using System.Windows;
#else
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
#endif
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Observables;
using velneNex.Umbrella.Presentation.Activities;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using velneNex.Umbrella.Activities.ViewActivities;
using velneNex.Umbrella.Threading;
using velneNex.Umbrella.Views.Activities.Layouts;

namespace velneNex.Umbrella.Views.Activities.Layouting
{
	internal class LayoutInstance : IDisposable
	{
		private readonly ReplayOneSubject<ViewActivitiesStack> _observeStack;
		private readonly Threading.AsyncLock _layoutGate = new Threading.AsyncLock();
		private readonly Lazy<ILayout> _layout;
		private readonly LayoutInfos _infos;
		private readonly List<LayoutStackItem> _stack = new List<LayoutStackItem>();
		private readonly SingleAssignmentDisposable _layoutedViewsChangedSubscription = new SingleAssignmentDisposable();
		private readonly Subject<Unit> _stackChanged = new Subject<Unit>();

		private bool _canRemove = true;

		public LayoutInstance(LayoutInfos infos, IScheduler stackScheduler)
		{
			_infos = infos;
			_layout = new Lazy<ILayout>(CreateLayout);

			_observeStack = new ReplayOneSubject<ViewActivitiesStack>(stackScheduler, ViewActivitiesStack.Empty);
		}

		#region Name

		public string Name
		{
			get { return _infos.Name; }
		}

		#endregion

		#region Layout

		public ILayout Layout
		{
			get { return _layout.Value; }
		}
		#endregion

		#region WindowId
		public int? WindowId
		{
			get;
			private set;
		}
		#endregion


		public IObservable<ViewActivitiesStack> GetAndObserveStack()
		{
			return _observeStack;
		}

		public bool CanHandle(ViewActivityInstance activity)
		{
			if (!IsALayoutOf(activity.Activity))
			{
				return false;
			}

			lock (_stack)
			{
				return _stack.FirstOrDefault()?.Main.Group == activity.Group;
			}
		}

		public bool IsALayoutOf(IViewActivity activity)
		{
			return _infos.Views.Any(viewRegistration => viewRegistration.Activity.Equals(activity.Name, StringComparison.OrdinalIgnoreCase));
		}

		public async Task Update(CancellationToken ct, ViewActivityInstance main, IViewActivity[] additionals, ViewActivityInstance[] toRemove, bool usePageTransitions = true)
		{
			var removeMain = new { main = main };
			toRemove = toRemove ?? new ViewActivityInstance[0];

			using (await LockLayout(ct, removeMain.main == null))
			{
				var layout = _layout.Value;
				var replaceByMains = new List<LayoutStackItem>();
				LayoutStackItem previousStackItem;
				LayoutStackItem currentStackItem;

				// Phase 1: Take the lock and update the stack
				lock (_stack)
				{
					previousStackItem = _stack.LastOrDefault();

					if (removeMain.main != null)
					{
						_stack.Remove(i => i.Main == removeMain.main);
					}

					for (var i = _stack.Count - 1; i >= 0; i--)
					{
						var item = _stack[i];
						var state = item.UpdateInstances(removeMain.main, toRemove, layout.IsStackableLayout());

						if (state == null)
						{
							_stack.RemoveAt(i);
						}
						else if (state == true)
						{
							replaceByMains.Add(item);
						}
					}

					if (removeMain.main != null)
					{
						_stack.Add(new LayoutStackItem(removeMain.main, additionals));
					}

					currentStackItem = _stack.LastOrDefault();
				}

				// Phase 2: Request the layout to apply the changes.
				if (currentStackItem == null)
				{
					// There is no more views declared to the layout, clear it if it was showing something.
					if (previousStackItem != null)
					{
						await layout.Clear(ct, usePageTransitions);
					}
				}
				else if (previousStackItem != null && ReferenceEquals(previousStackItem, currentStackItem) && !replaceByMains.Contains(currentStackItem))
				{
					// The visible item did not change, only notify that the stack changed.
					_stackChanged.OnNext();
				}
				else
				{
					await layout.MakeVisible(ct, currentStackItem.Main, currentStackItem.GetAdditionals(currentStackItem.Main));
				}
			}
		}

		public async Task HideCurrentViews(CancellationToken ct)
		{
			if (this.Log().IsInfoEnabled)
			{
				this.Log().InfoFormat("Hidding current views of layout '{0}'.", Name);
			}

			using (await LockLayout(ct, true))
			{
				ViewActivityInstance previous;
				ViewActivityInstance[] previousAdditionals;

				lock (_stack)
				{
					var current = _stack.LastOrDefault();
					if (current == null)
					{
						this.Log().ErrorFormat("Cannot hide current views of layout '{0}' since the stack is empty!", Name);
						return;
					}

					var previousInCurrent = current.FindPrevious();
					if (previousInCurrent != null)
					{
						previous = previousInCurrent;
						previousAdditionals = current.GetAdditionals(previous);
					}
					else
					{
						previous = null;
						previousAdditionals = null;

						for (var i = _stack.Count - 2; i >= 0; i--)
						{
							var stackItem = _stack[i];
							previous = stackItem.FindPrevious(current);
							if (previous != null)
							{
								previousAdditionals = stackItem.GetAdditionals(previous);
								break;
							}
						}
					}
				}

				if (previous == null)
				{
					this.Log().InfoFormat("The layout '{0}' is now empty, request to clear it.", Name);
					await _layout.Value.Clear(ct, true);
				}
				else
				{
					if (this.Log().IsInfoEnabled)
					{
						this.Log().InfoFormat("In order to hide current views from layout '{0}' request to make visible '{1}' ({2}) with additionals: {3}.",
							Name,
							previous.Activity.Name,
							previous.Id,
							previousAdditionals.Select(a => "'{0}' ({1})".InvariantCultureFormat(a.Activity.Name, a.Id)).JoinBy(";"));
					}

					await _layout.Value.MakeVisible(ct, previous, previousAdditionals);
				}
			}
		}

		private ILayout CreateLayout()
		{
			var layout = _infos.Factory();

			// We wait for the first item to be non empty to prevent the layout to disappear because no Main was available
			var observeLayoutChanged = layout.GetAndObserveLayouted().SkipWhile(layouted => layouted.None());

			var observeStackChanged = _stackChanged.StartWithUnit(Scheduler.Immediate);

			_layoutedViewsChangedSubscription.Disposable =
				observeLayoutChanged
					.CombineLatest(observeStackChanged, (layoutedViews, _) => layoutedViews)
					.Do((Layouted[] layoutedViews) => UpdateStack(layoutedViews))
					.Subscribe(_ => { }, e => this.Log().Error("Views changed subscription failed", e));

			return layout;
		}

		private async Task<IDisposable> LockLayout(CancellationToken ct, bool allowRemove = true)
		{
			var gate = await _layoutGate.LockAsync(ct);

			try
			{
				_canRemove = allowRemove;

				return new CompositeDisposable { Disposable.Create(() => _canRemove = true), gate };
			}
			catch (Exception)
			{
				gate?.Dispose();
				throw;
			}
		}

		private void UpdateStack(Layouted[] items)
		{
			lock (_stack)
			{
				if (items.None())
				{
					// There are no more views in this layout, trigger a clear if it's allowed
					if (_canRemove)
					{
						this.Log().InfoFormat("No more views in layout '{0}', hide it.", Name);
						_stack.Clear();
						_observeStack.OnNext(ViewActivitiesStack.Empty);
					}
				}
				else
				{
					var primaryLayoutItem = items.FirstOrDefault(item => item.State.HasFlag(LayoutedState.IsPrimaryVisible));

					if (primaryLayoutItem == null)
					{
						this.Log().ErrorFormat("No primary view declared by the layout '{0}'", Name);
					}
					else
					{
						// Find the current item in the local stack
						var primary = _stack
							.Select((item, index) => new { item = item, index = index, instance = item.Find(primaryLayoutItem.Id) })
							.LastOrDefault(x => x.instance != null);

						if (primary == null)
						{
							this.Log().WarnFormat("The primary view '{0}' ({1}) declared by the layout '{2}' is not part of history stack (Being removed?)", primaryLayoutItem.View.GetType().Name, primaryLayoutItem.Id, Name);
							return;
						}

						var currentActivity = primary.instance;
						var visibles = items.Where(item => item.State.HasFlag(LayoutedState.IsVisible)).Select(item => item.Layoutable).OfType<ViewActivityInstance>().ToArray();
						var actives = items.Where(item => item.State.HasFlag(LayoutedState.IsVisible) && !item.State.HasFlag(LayoutedState.IsNotActive)).Select(item => item.Layoutable).OfType<ViewActivityInstance>().ToArray();

						if (WindowId == null)
						{
							WindowId = currentActivity?.View.WindowId;
						}

						if (_canRemove)
						{
							if (this.Log().IsInfoEnabled)
							{
								this.Log().InfoFormat("Removing views which where unstacked from layout '{0}':\r\n{1}", Name, _stack.Skip(primary.index + 1).Select((item, i) => $"{i} - {item.Main.Activity.Name}").JoinBy(Environment.NewLine));
							}
							_stack.RemoveAllAt(primary.index + 1);
						}

						primary.item.Update(currentActivity, visibles);

						var activatable = _stack.SelectMany(stackItem => stackItem.ActiveOrActivable).Distinct().ToArray();

						if (this.Log().IsInfoEnabled)
						{
							this.Log().InfoFormat("Stack of Layout '{0}' changed\r\n** Actives **\r\n{1}\r\n** Visibles **\r\n{2}\r\n** Complete stack **\r\n{3}", Name,
								actives.Select(a => "'{0}' ({1})".InvariantCultureFormat(a.Activity.Name, a.Id)).JoinBy(";"), 
								visibles.Select(a => "'{0}' ({1})".InvariantCultureFormat(a.Activity.Name, a.Id)).JoinBy(";"),
								_stack.Skip(primary.index + 1).Select((item, i) => $"{i} - {item.Main.Activity.Name}").JoinBy(Environment.NewLine)
								);
						}


						_observeStack.OnNext(new ViewActivitiesStack(add: activatable, all: visibles, and: actives));
					}
				}
			}

		}

		public void Dispose()
		{
			_layoutedViewsChangedSubscription.Dispose();
			_observeStack.Dispose();
			_stackChanged.Dispose();
		}
	}
}
