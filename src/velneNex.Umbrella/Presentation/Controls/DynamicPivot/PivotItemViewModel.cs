using velneNex.Umbrella.Presentation.Light;

namespace velneNex.Umbrella.Presentation.Controls.DynamicPivot
{
    /// <summary>
    /// One item of a dynamic pivot: the view model shown by the item once it is ready for data
    /// binding (see <see cref="IDynamicPivotViewModel.EnsureViewModelReadyForDatabinding"/>).
    /// </summary>
    public class PivotItemViewModel
    {
        public PivotItemViewModel(ViewModelBase viewModel)
        {
            ViewModel = viewModel;
        }

        public ViewModelBase ViewModel { get; private set; }
    }
}
