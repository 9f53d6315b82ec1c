/*
 * Exposes the text to post as an IDynamicProperty of string from velneNex.Umbrella.
 */
using velneNex.Umbrella.Presentation.Light;

namespace Solridex.Presentation.Pages.Comments {
    /// <remarks/>
    public interface IPostableInputViewModel {
        IDynamicProperty<string> ContentToPost {
            get;
        }
    }
}
