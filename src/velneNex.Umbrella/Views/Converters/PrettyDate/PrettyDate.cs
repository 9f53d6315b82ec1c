/*
 * Contract formatting an elapsed TimeSpan as text for a culture, in Past mode unless told
 * otherwise.
 */
using System;

namespace velneNex.Umbrella.Views.Converters.PrettyDate
{
    public interface IPrettyDateFormatter 
    {
		string Format (TimeSpan elapsed, string culture, PrettyDateMode mode = PrettyDateMode.Past);
	}
	
	public enum PrettyDateMode
	{
		Past,
		Neutral
	}
}
