namespace ApplicationFramework.Behaviors
{
    /// <summary>
    /// Enum for <see cref="WrapGridAdaptativeItemWidthBehavior"/>.
    /// </summary>
    public enum WrapGridAdaptativeItemWidthMode
    {
        /// <summary>
        /// Constrains the grid item width with the Stretch property and resize
        /// items in the grid to fill the empty space.
        /// </summary>
        ColumnCount,

        /// <summary>
        /// Constrains the grid item width with a minimum width property. Items
        /// don't resize to fill the unused grid space, even if there is more
        /// horizontal space available.
        /// </summary>
        ItemsMinWidth
    }
}
