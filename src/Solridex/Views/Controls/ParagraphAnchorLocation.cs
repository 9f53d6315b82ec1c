namespace Solridex.Views.Controls
{
    /// <summary>
    /// Defines the position of the to-be-displayed segment in a paragraph
    /// (<see cref="BindableRichTextBlock"/>) either at the start or end of that
    /// said paragraph.
    /// </summary>
    public enum ParagraphAnchorLocation
    {
        /// <summary>
        /// Define the paragraph anchor location
        /// <see cref="BindableRichTextBlock.ParagraphAnchorLocation"/> at the
        /// start of the paragraph.
        /// Its value is <c>0</c> <see cref="ParagraphStart"/>.
        /// </summary>
        ParagraphStart,

        /// <summary>
        /// Define the paragraph anchor location
        /// <see cref="BindableRichTextBlock.ParagraphAnchorLocation"/> at the
        /// end of the paragraph.
        /// Its value is <c>1</c> <see cref="ParagraphEnd"/>.
        /// </summary>
        ParagraphEnd
    }
}
