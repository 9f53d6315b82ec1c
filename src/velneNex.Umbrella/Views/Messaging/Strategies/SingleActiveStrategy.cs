/*
 * Keeps a stack of pending displays and shows only the most recent one in a frame obtained from
 * the frame provider. Each strategy handed out by Stack awaits its view, pushes a DisplayOperation
 * onto the shared stack and waits until that operation closes. Pushing and closing both schedule a
 * frame refresh on the dispatcher. The refresh swaps the previously active view for the top of the
 * stack, creating the presenter on first use and disposing it when the stack empties. A dismissal
 * reported by the frame closes the active operation, which brings the next one down back into
 * view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using velneNex.Umbrella.Presentation;
using velneNex.Umbrella.Concurrency;
using System.Reactive.Disposables;
using System.Threading;
using System.Reactive.Concurrency;
using velneNex.Umbrella.Extensions;
using Windows.UI.Xaml;
using System.Reactive;

namespace velneNex.Umbrella.Views.Messaging.Strategies
{
    public class SingleActiveStrategy : IDisposable
    {
        private readonly IMessagingFrameProvider _frame;
        private readonly IScheduler _dispatcher;
        

        /// <summary>
        /// The operation whose view the presenter currently holds; each refresh compares it with
        /// the top of the stack.
        /// </summary>
        private DisplayOperation _active;
        private IMessagingPresenter _currentPresenter;
        /// <summary>
        /// Holds the latest scheduled refresh; assigning a new one disposes the previous one.
        /// </summary>
        private readonly SerialDisposable _currentUpdate = new SerialDisposable();

        /// <summary>
        /// The last element is the one to show; additions and removals happen under a lock on the
        /// parent instance.
        /// </summary>
        private readonly List<DisplayOperation> _stack = new List<DisplayOperation>();

        public SingleActiveStrategy(IMessagingFrameProvider frame, IScheduler dispatcher)
        {
            _frame = frame;
            _dispatcher = dispatcher;
        }

        public IAsyncMessaginServiceDisplayStrategy Stack<TView>(Func<CancellationToken, Task<TView>> getView)
            where TView : FrameworkElement
        {
            return new Strategy<TView>(this, getView);
        }


        #region Strategy
        private class Strategy<TView> : IAsyncMessaginServiceDisplayStrategy
            where TView : FrameworkElement
        {
            private readonly SingleActiveStrategy _parent;
            private readonly Func<CancellationToken, Task<TView>> _getView;

            public Strategy(SingleActiveStrategy parent, Func<CancellationToken, Task<TView>> getView)
            {
                _parent = parent;
                _getView = getView;
            }


            /// <summary>
            /// The token that FromTask passes in reaches the DisplayOperation, and cancelling it
            /// closes that operation.
            /// </summary>
            public IAsyncValue<Unit> ShowAndWaitForExit()
            {
                return AsyncValue
                    .FromTask(
                        ct => _parent.ShowAndWaitForExit(ct, async c => (await _getView(c)) as FrameworkElement),
                        Schedulers.Default,
                        _parent._dispatcher);
            }

        }
        #endregion

        #region Core
        private async Task ShowAndWaitForExit(CancellationToken ct, Func<CancellationToken, Task<FrameworkElement>> getView)
        {
            // If fetching the view fails, no operation is created and the stack is left untouched.
            FrameworkElement element = await getView(ct);

            DisplayOperation operation = new DisplayOperation(this, element, ct);
            // Disposing closes the operation; this does nothing further if it was already closed.
            using (operation)
            {
                await operation.WaitClosed();
            }
        }

        private void Update()
        {
            _currentUpdate.Disposable = _dispatcher.Schedule(UpdateFrameCore);

        }

        private async Task UpdateFrameCore(CancellationToken ct)
        {
            var previous = _active;
            // Example: with stack [A, B] and A active, B's view replaces A's; closing B removes
            // B's view and adds A's back; closing A removes it and disposes the presenter.
            var current = this._stack.LastOrDefault();
            if (_currentPresenter != null)
            {
                // Removal is skipped when the top has not changed, and the whole block is skipped
                // after a dismissal has already dropped the presenter.
                if (previous != null && previous != current)
                {
                    await _currentPresenter.Remove(ct, previous.View);

                }
                if (current == null)
                {

                    if (_currentPresenter != null)
                    {
                        _currentPresenter.Dispose();
                        _currentPresenter = null;
                    }
                }
            }

            _active = current;

            if (current != null)
            {
                // Reached on the first show, or after the stack emptied or the frame was
                // dismissed; DismissActive is passed as the frame's dismissal callback.
                if (_currentPresenter == null)
                {
                    _currentPresenter = _frame.ActivateFrame(DismissActive);
                }
                // The current view is added on every refresh, even when it was already active.
                await _currentPresenter.Add(ct, current.View);

            }
        }

        /// <summary>
        /// The presenter is dropped before closing, so the refresh that Close schedules finds none
        /// and skips removing the view; it activates a new frame if another operation remains
        /// stacked.
        /// </summary>
        private void DismissActive()
        {
            _currentPresenter.Dispose();
            _currentPresenter = null;

            _active.Maybe(a => a.Close());
            
        }

        /// <summary>
        /// Disposing the SerialDisposable also disposes any refresh assigned to it afterwards.
        /// </summary>
        public void Dispose()
        {
            _currentPresenter.SafeDispose();

            _currentUpdate.Dispose();
        }

        #region DisplayOperation
        private class DisplayOperation : IDisposable
        {
            private readonly SingleActiveStrategy _parent;
            private readonly TaskCompletionSource<Unit> _operation = new TaskCompletionSource<Unit>();
            /// <summary>
            /// -1 means not yet opened, 1 on the stack, 0 closed; the compare-exchanges let each
            /// transition happen at most once.
            /// </summary>
            private Int32 _isOpened = -1;

            public DisplayOperation(SingleActiveStrategy parent, FrameworkElement view, CancellationToken ct)
            {
                _parent = parent;
                this.View = view;
                // If the token is already canceled, Close runs here while the state is still -1,
                // completing the task without a removal; the operation is then pushed anyway and
                // WaitClosed returns at once, so the caller's Dispose removes it.
                ct.Register(Close);

                if (Interlocked.CompareExchange(ref _isOpened, 1, -1) == -1)
                {
                    // Stack mutation and refresh scheduling happen together under the parent lock.
                    lock (_parent)
                    {
                        _parent._stack.Add(this);
                        _parent.Update();
                    }
                }
            }

            public FrameworkElement View { get; private set; }

            public void Close()
            {
                // The task completes first and unconditionally, so waiters resume even when this
                // call is not the one that removes the operation.
                _operation.TrySetResult(Unit.Default);
                if (Interlocked.CompareExchange(ref _isOpened, 0, 1) == 1)
                {
                    lock (_parent)
                    {
                        _parent._stack.Remove(this);
                        _parent.Update();
                    }
                }
            }

            public Task WaitClosed()
            {
                return _operation.Task;
            }

            public void Dispose()
            {
                Close();
            }
        }
        #endregion
        #endregion
    }
}
