namespace velneNex.Umbrella.Presentation.StructuredContent.Fields
{
    /// <summary>
    /// Represents a value that can be changed (Writable)
    /// </summary>
    public interface IContentWritableField : IContentReadableField
    {
        /// <summary>
        /// Set a new value
        /// </summary>
        /// <param name="value"></param>
        void SetNewValue(object value);
    }
}
