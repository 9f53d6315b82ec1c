/*
 * Keeps an in-memory back stack of navigation requests for a frame. Callers register a request
 * with AddPendingRequest before navigating; Frame_Navigating then matches it by page name and
 * pushes it for New or Forward, or pops the top entry for Back. Current is the top entry and
 * Previous the one below it. Each stack change is published through ObserveHistoryChanged.
 * SaveState and LoadState round-trip the stack as relative URIs in XML, together with the entity
 * of the oldest request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Reactive.Subjects;
using Windows.UI.Xaml.Navigation;
using velneNex.Umbrella.Extensions;

namespace velneNex.Umbrella.Presentation.Navigation
{
    internal class KeepAliveNavigationHistory : INavigationHistory
    {
        /// <summary>
        /// Index 0 holds the oldest entry and the last index holds the current page.
        /// </summary>
        private readonly ObservableCollection<NavigationRequest> _navigationStack = new ObservableCollection<NavigationRequest>();
        /// <summary>
        /// Requests wait here until a matching navigating event consumes them; a request that never
        /// matches stays in the list.
        /// </summary>
        private readonly List<NavigationRequest> _pendingRequests = new List<NavigationRequest>();
        private Subject<NavigationRequest> _historyChanged = new Subject<NavigationRequest>();

        public KeepAliveNavigationHistory()
        {
            RegisterCollectionChanged();
        }

        private void RegisterCollectionChanged()
        {
            _navigationStack.CollectionChanged += delegate (object s, NotifyCollectionChangedEventArgs changes)
            {
                // A Clear raises a Reset change with both item lists null, so observers receive
                // null in that case.
                var change = changes.NewItems?.OfType<NavigationRequest>().FirstOrDefault() ?? changes.OldItems?.OfType<NavigationRequest>().FirstOrDefault();

                _historyChanged.OnNext(change);
            };
        }

        public void Clear()
        {
            _navigationStack.Clear();
        }

        public bool TryRemovePrevious()
        {
            NavigationRequest removedRequest;
            return TryRemovePrevious(out removedRequest);
        }

        public bool TryRemovePrevious(out NavigationRequest removed)
        {
            // Removes the entry just below the top, leaving Current in place; with 3 entries,
            // index 1 is removed, and with fewer than 2 nothing changes.
            var previousIndex = _navigationStack.Count - 2;

            if (previousIndex < 0)
            {
                removed = null;
                return false;
            }

            removed = _navigationStack[previousIndex];
            _navigationStack.RemoveAt(previousIndex);
            return true;
        }

        public bool TryRemoveFirst(out NavigationRequest removed)
        {
            if (_navigationStack.None())
            {
                removed = null;
                return false;
            }

            removed = _navigationStack[0];
            _navigationStack.RemoveAt(0);
            return true;
        }

        public void AddPendingRequest(NavigationRequest request)
        {
            _pendingRequests.Add(request);
        }

        public bool IgnoreNext { get; set; }

        public NavigationRequest Current => _navigationStack.Count == 0 ? null : _navigationStack.Last();

        public NavigationRequest Previous => _navigationStack.Count < 2 ? null : _navigationStack[_navigationStack.Count - 2];

        public bool HasPrevious => Previous != null;

        public IEnumerable<NavigationRequest> Items => new ReadOnlyCollection<NavigationRequest>(_navigationStack);

        internal void Frame_Navigating(PrivateNavigatingCancelEventArgs e)
        {
            // Skips exactly one navigating event and then resets the flag, so the stack is not
            // touched for that navigation.
            if (IgnoreNext)
            {
                IgnoreNext = false;
                return;
            }

            switch (e.NavigationMode)
            {
                case NavigationMode.Back:
                    if (_navigationStack.None())
                    {
                        throw new InvalidOperationException("Cannot navigate back with an empty stack. You may need to register the service for tombstoning support.");
                    }

                    // Back pops only the top entry, which makes the former Previous the new
                    // Current.
                    _navigationStack.RemoveAt(_navigationStack.Count - 1);
                    break;

                case NavigationMode.New:
                case NavigationMode.Forward:
                    // Takes the earliest-registered request whose PageName equals the page type's
                    // full name, ignoring case, so several pending requests for one page are
                    // consumed in the order they were added.
                    var request = _pendingRequests.FirstOrDefault(r => r.PageName.Equals(e.SourcePageType.FullName, StringComparison.OrdinalIgnoreCase));

                    if (request == null)
                    {
                        this.Log().Error($"Pending request not found, cannot update navigation stack correctly.");
                        // Builds a request from the type name so the stack still grows by one
                        // entry and stays aligned with the frame.
                        _navigationStack.Add(NavigationRequest.FromUri(e.SourcePageType.FullName));
                    }
                    else
                    {
                        _pendingRequests.Remove(request);
                        _navigationStack.Add(request);
                    }
                    break;

                // Refresh leaves the stack unchanged.
                case NavigationMode.Refresh:
                    break;

                default:
                    break;
            }
        }

        public object SaveState()
        {
            // Only the oldest request's entity is saved; entities of the other entries are not
            // kept.
            return
                new Tuple<XElement, object>
                {
                    T = new XElement("navigationHistory",
                                     _navigationStack.Select(
                                                             request =>
                                                             new XElement("navigationRequest",
                                                                          request.AsUri()))),
                    U = this._navigationStack.FirstOrDefault().SelectOrDefault(nr => nr.GetEntity())
                };
        }

        public void LoadState(object state)
        {
            var states = state as Tuple<XElement, object>;

            if (states != null)
            {
                // Replaces the whole stack, and each Clear and Add here publishes a history
                // change.
                _navigationStack.Clear();
                states.T.Elements("navigationRequest")
                      .Select(el => NavigationRequest.FromUri(new Uri(el.Value, UriKind.Relative)))
                      .ForEach(req => _navigationStack.Add(req));

                // The saved entity goes back onto the first restored request, mirroring SaveState.
                states.U.Maybe(entity => _navigationStack.First().SetEntity(entity));
            }
        }

        public IObservable<NavigationRequest> ObserveHistoryChanged()
        {
            // Returns the subject itself, so subscribers receive only the changes raised after
            // they subscribe.
            return _historyChanged;
        }
    }
}
