/*
 * Group builder that adds a list of child item builders to the shared item builder state. The list
 * is created empty in the constructor, so Children is never null, though callers may add or remove
 * entries.
 */
using System.Collections.Generic;

namespace velneNex.Umbrella.Presentation.StructuredContent.Builders
{
    class StructuredContentGroupBuilder : StructuredContentItemBuilder, IStructuredContentGroupBuilder
    {
        internal StructuredContentGroupBuilder(IStructuredContentGroupBuilder parent, string name)
            : base(parent, name)
        {
            Children = new List<IStructuredContentItemBuilder>();
        }

        #region IStructuredContentGroupBuilder Members

        public IList<IStructuredContentItemBuilder> Children { get; private set; }

        #endregion IStructuredContentGroupBuilder Members
    }
}
