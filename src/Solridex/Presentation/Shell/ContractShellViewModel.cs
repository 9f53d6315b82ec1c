/*
 * Declares a view model that adds no state or behavior to ViewModelBase.
 */
using velneNex.Umbrella.Presentation.Light;

namespace Solridex.Presentation.Shell
{
    public class ContractShellViewModel : ViewModelBase
    {
        public ContractShellViewModel()
        {
        }
    }
}
