/*
 * Field builders record the dynamic property a field is bound to, along with its data type and an
 * optional observable of reference data. The generic subclass fills DataType from its type
 * argument, while the non-generic one leaves it for callers to set.
 */
using System;
using velneNex.Umbrella.Presentation.Light;

namespace velneNex.Umbrella.Presentation.StructuredContent.Builders
{
    class StructuredContentFieldBuilder : StructuredContentItemBuilder, IStructuredContentFieldBuilder
    {
        public StructuredContentFieldBuilder(IStructuredContentGroupBuilder parent, IDynamicProperty property, string name)
            : base(parent, name)
        {
            Property = property;
        }

        #region IStructuredContentFieldBuilder Members

        public Type DataType { get; set; }

        public IObservable<object> ReferenceDataSource { get; set; }

        public IDynamicProperty Property { get; private set; }

        #endregion IStructuredContentFieldBuilder Members
    }

    class StructuredContentFieldBuilder<T> : StructuredContentFieldBuilder, IStructuredContentFieldBuilder<T>
    {
        public StructuredContentFieldBuilder(IStructuredContentGroupBuilder parent, IDynamicProperty<T> property, string name)
            : base(parent, property, name)
        {
            // DataType still has a public setter, so this typeof(T) default can be overwritten
            // after construction.
            DataType = typeof(T);
        }
    }
}
