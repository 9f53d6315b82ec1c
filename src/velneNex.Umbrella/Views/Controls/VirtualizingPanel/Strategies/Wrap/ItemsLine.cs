/*
 * Layout of one line: item lengths in order and the gap between neighbours.
 */
namespace velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies.Wrap
{
    public class ItemsLine
    {
        public ItemLength[] Items { get; set; }

        public double InterElementSpace { get; set; }
    }
}
