/*
 * Shared view-name constants: an empty name for unnamed views and "*" for any view.
 */
namespace velneNex.Umbrella.Presentation.Light.Extensions.LoadingOrchestration
{
	public class ViewName
	{
		public static string NotSpecified = "";
		public const string Any = "*";
	}
}
