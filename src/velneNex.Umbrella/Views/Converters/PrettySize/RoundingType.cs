/*
 * Names three rounding choices: down (Floor), up (Ceiling) or nearest (Round).
 */
using Windows.Storage.Streams;

namespace velneNex.Umbrella.Views.Converters.PrettySize
{
    public enum RoundingType
	{
		Floor,
		Ceiling,
		Round
	}
}
