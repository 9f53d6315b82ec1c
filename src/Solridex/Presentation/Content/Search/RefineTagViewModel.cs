/*
 * Models one refinement tag that the user switches on and off; the constructor keeps the tag name
 * and registers the toggle method as a named user command, whose runs flip the selected flag.
 */
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.Presentation.Content.Search
{
    public class RefineTagViewModel : ViewModelBase
    {

        public RefineTagViewModel(string tagName)
        {
            this.TagName = tagName;

            Build(b =>
                b.Properties(pb =>
                    pb.AttachUserCommand(
                        nameof(ToggleTagSelection),
                        ToggleTagSelection)
                    ));
        }

        public bool IsSelected
        {
            get
            {
                return GetValue<bool>(nameof(IsSelected));
            }
            set
            {
                SetValue(nameof(IsSelected), value);
            }
        }

        public string TagName { get; }

        /// <summary>
        /// Each run inverts IsSelected, so two runs restore the previous state; the token is not
        /// consulted.
        /// </summary>
        private async Task ToggleTagSelection(CancellationToken ct)
        {
            IsSelected = !IsSelected;
        }

    }

}
