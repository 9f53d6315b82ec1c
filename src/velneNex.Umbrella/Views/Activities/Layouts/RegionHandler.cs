using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using velneNex.Umbrella.Views.Activities.Layouting;
using velneNex.Umbrella.Views.Services.ViewPresenters;

namespace velneNex.Umbrella.Views.Activities.Layouts
{
    /// <summary>
    /// Handles the layoutables shown in one region of a layout: the last one added is on top, and
    /// the layouted states they register are gathered into the layouted views of the region.
    /// </summary>
    internal class RegionHandler : IDisposable
    {
        private readonly List<LayoutableHandler> _handlers = new List<LayoutableHandler>();
        private readonly Dictionary<Guid, Layouted> _layouted = new Dictionary<Guid, Layouted>();
        private readonly BehaviorSubject<Layouted[]> _layoutedChanged = new BehaviorSubject<Layouted[]>(new Layouted[0]);

        public RegionHandler(Region region, LayoutingInfos infos)
        {
            Region = region;
            Infos = infos;
        }

        public Region Region { get; }

        public LayoutingInfos Infos { get; }

        public string Name => Region.Name;

        /// <summary>
        /// Adds a layoutable on top of the region.
        /// </summary>
        public LayoutableHandler Add(ILayoutable layoutable)
        {
            var handler = new LayoutableHandler(this, layoutable);
            lock (_handlers)
            {
                _handlers.Add(handler);
            }
            return handler;
        }

        public bool IsTop(LayoutableHandler handler)
        {
            lock (_handlers)
            {
                return _handlers.LastOrDefault() == handler;
            }
        }

        public void Remove(LayoutableHandler handler)
        {
            lock (_handlers)
            {
                _handlers.Remove(handler);
            }
        }

        /// <summary>
        /// The states of the other views of the region, that limit the state of each view. The views
        /// of a region are stacked in one presenter, which gives each of them its own state, so none
        /// is added here.
        /// </summary>
        public IObservable<ICollection<ViewState>> GetAndObserveViewState()
            => Observable.Return<ICollection<ViewState>>(new ViewState[0]);

        /// <summary>
        /// Gathers the layouted states of a view; a null state means the view is destroyed.
        /// </summary>
        public IDisposable RegisterLayoutedObservable(IObservable<Layouted> layouted)
        {
            Guid? id = null;

            var subscription = layouted.Subscribe(item =>
            {
                lock (_layouted)
                {
                    if (item == null)
                    {
                        if (id.HasValue) _layouted.Remove(id.Value);
                    }
                    else
                    {
                        id = item.Id;
                        _layouted[item.Id] = item;
                    }
                    _layoutedChanged.OnNext(_layouted.Values.ToArray());
                }
            });

            return Disposable.Create(() =>
            {
                subscription.Dispose();
                lock (_layouted)
                {
                    if (id.HasValue && _layouted.Remove(id.Value))
                    {
                        _layoutedChanged.OnNext(_layouted.Values.ToArray());
                    }
                }
            });
        }

        /// <summary>
        /// The views of the region with their layouted state.
        /// </summary>
        public IObservable<Layouted[]> GetAndObserveLayouted() => _layoutedChanged;

        public void Dispose()
        {
            LayoutableHandler[] handlers;
            lock (_handlers)
            {
                handlers = _handlers.ToArray();
                _handlers.Clear();
            }
            foreach (var handler in handlers)
            {
                handler.Dispose();
            }
            _layoutedChanged.Dispose();
        }
    }
}
