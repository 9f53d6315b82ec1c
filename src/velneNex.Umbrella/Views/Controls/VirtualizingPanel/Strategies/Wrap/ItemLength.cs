/*
 * One item's length along a line, flagged when specific to that item.
 */
namespace velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies.Wrap
{
    public class ItemLength
    {
        public double Value { get; set; }

        public bool IsSpecificToItem { get; set; }
    }
}
