/*
 * Holds one panorama item's header text, template name and view model. All three are set once
 * through the constructor and cannot be changed afterwards because the setters are private.
 */
using velneNex.Umbrella.Presentation.Light;

namespace velneNex.Umbrella.Presentation.Controls.DynamicPanorama
{
    // ReSharper disable once MemberCanBePrivate.Global
    public class PanoramaItemViewModel
    {
        public PanoramaItemViewModel(string header, string template, ViewModelBase viewModel)
        {
            Header = header;
            Template = template;
            ViewModel = viewModel;
        }

        public string Header { get; private set; }

        public string Template { get; private set; }

        public ViewModelBase ViewModel { get; private set; }
    }
}
