namespace velneNex.Umbrella.Views.Activities.Layouts
{
    using System;
    using System.Reactive.Linq;
    using System.Reactive.Subjects;
    using velneNex.Umbrella.Views.Services.ViewPresenters;

    /// <summary>
    /// A region of a <see cref="IRegionsLayout"/>: a named presenter, and its state in the layout
    /// (hidden until the layout shows it).
    /// </summary>
    public class Region : IRegion
    {
        private readonly BehaviorSubject<RegionState> _state = new BehaviorSubject<RegionState>(RegionState.Hidden);

        public Region(string name, IViewPresenter presenter)
        {
            if (presenter == null) throw new ArgumentNullException(nameof(presenter));

            Name = name ?? presenter.Name;
            Presenter = presenter;
        }

        public string Name { get; }

        public bool IsPrimary { get; set; }

        public IViewPresenter Presenter { get; }

        /// <summary>
        /// Gets or sets the state of the region; it is set by the layout.
        /// </summary>
        public RegionState State
        {
            get { return _state.Value; }
            set { _state.OnNext(value); }
        }

        public IObservable<RegionState> GetAndObserveState() => _state.DistinctUntilChanged();

        public override string ToString() => Name;
    }
}
