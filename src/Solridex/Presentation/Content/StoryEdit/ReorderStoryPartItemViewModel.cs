/*
 * Wraps a PartData in the selectable item base class, adding no members or behavior of its own.
 */
using ApplicationFramework.Presentation;
using Solridex.Business.Contracts;

namespace Solridex.Presentation.Content.StoryEdit
{
    public class ReorderStoryPartItemViewModel : SelectableItemViewModel<PartData>
    {
        public ReorderStoryPartItemViewModel( PartData part )
            : base( part )
        {
        }
    }
}
