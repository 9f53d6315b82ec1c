/*
 * Keeps a panorama's items and its parent view model, and notifies listeners whenever the current
 * item is set. When a control enters the visual tree, the item's view model is added as a child of
 * the parent through the parent's builder.
 */
using System.Collections.Generic;
using System.ComponentModel;
using velneNex.Umbrella.Presentation.Light;

namespace velneNex.Umbrella.Presentation.Controls.DynamicPanorama
{
 public class DynamicPanoramaViewModel : IDynamicPanoramaViewModel, INotifyPropertyChanged
    {
     private PanoramaItemViewModel _currentPanoramaItem;

     public DynamicPanoramaViewModel(ViewModelBase parentViewModel, IEnumerable<PanoramaItemViewModel> items)
     {
         ParentViewModel = parentViewModel;
         PanoramaItems = items;
     }

     public PanoramaItemViewModel CurrentPanoramaItem
     {
         get { return _currentPanoramaItem; }
         set
         {
             _currentPanoramaItem = value;
             // This fires on every assignment, even when the value is unchanged, and is skipped
             // when nothing has subscribed.
             if (PropertyChanged != null)
             {
                 PropertyChanged(this, new PropertyChangedEventArgs("CurrentPanoramaItem"));
             }
         }
     }

     public void NotifyControlAddedToVisualTree(string controlName, PanoramaItemViewModel itemViewModel)
     {
         // The item's view model is added first, then a builder step calls Name with the control's
         // name.
         ParentViewModel.Build(viewModelBuilder => viewModelBuilder
             .Children(childBuilder =>
                 childBuilder
                     .Add(itemViewModel.ViewModel)
                     .AppendViewModelBuilder(b => b.Name(controlName))
             ));
     }

     public IEnumerable<PanoramaItemViewModel> PanoramaItems { get; private set; }

     public ViewModelBase ParentViewModel { get; private set; }

     public event PropertyChangedEventHandler PropertyChanged;
	}
}
