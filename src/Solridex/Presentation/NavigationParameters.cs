/*
 * Holds navigation parameter names shared between screens, such as the search-term key.
 */
namespace Solridex.Presentation
{
	public class NavigationParameters
	{
		public const string SearchTerm = "searchTerm";
	}
}
