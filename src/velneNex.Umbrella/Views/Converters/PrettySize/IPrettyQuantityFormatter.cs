namespace velneNex.Umbrella.Views.Converters.PrettySize
{
    /// <summary>
    /// Formats quantities (counts of things) shortly, like 1.5K or 2M.
    /// </summary>
    public interface IPrettyQuantityFormatter : IPrettyNumberFormatter
    {
	}
}
