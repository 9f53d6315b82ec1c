/*
 * Holds the state a dynamic pivot control binds to: a list of pivot item view models, a starting
 * index and the current item, raising PropertyChanged when either of the latter two is set. Before
 * an item is shown, EnsureViewModelReadyForDatabinding adds its view model as a child of the
 * parent view model and reports back once that child is ready.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Controls.DynamicPivot;

namespace velneNex.Umbrella.Presentation.Controls.DynamicPivot
{
    public class DynamicPivotViewModel : IDynamicPivotViewModel, INotifyPropertyChanged
    {
        private int _startingPivotIndex;
        private PivotItemViewModel _currentPivotItem;
        private ObservableCollection<PivotItemViewModel> _pivotItems;


        public DynamicPivotViewModel(ViewModelBase parentViewModel)
        {
            ParentViewModel = parentViewModel;
            _pivotItems = new ObservableCollection<PivotItemViewModel>();
        }


        public int StartingPivotIndex
        {
            get
            {
                return _startingPivotIndex;
            }
            set
            {
                _startingPivotIndex = value;
                // The event is raised on every set, even if the value did not change; the null
                // check skips raising when no handler is attached.
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("StartingPivotIndex"));
                }
            }
        }

        public PivotItemViewModel CurrentPivotItem
        {
            get
            {
                return _currentPivotItem;
            }
            set
            {
                _currentPivotItem = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("CurrentPivotItem"));
                }
            }
        }


        public void EnsureViewModelReadyForDatabinding(string controlName, PivotItemViewModel itemViewModel, Action<PivotItemViewModel> onViewModelReady)
        {
            // onViewModelReady runs only when the parent's builder invokes the child's action, and
            // it receives the pivot item wrapper, not the inner ViewModel.
            ParentViewModel.Build(builder =>
                builder.Children(childBuilder =>
                    childBuilder.Add(itemViewModel.ViewModel, vm =>
                                                                    {
                                                                        onViewModelReady(itemViewModel);
                                                                    }, controlName)));
        }


        public ObservableCollection<PivotItemViewModel> PivotItems
        {
            get
            {
                // The collection instance is created once in the constructor and never replaced,
                // so callers edit it in place and it raises its own change notifications.
                return _pivotItems;
            }
        }
        public ViewModelBase ParentViewModel { get; private set; }
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
