/*
 * Empty class with only a parameterless constructor; it holds no state or behavior.
 */
using Windows.Foundation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Documents;
using Windows.UI.Xaml.Media;

namespace ApplicationFramework.Documents
{
	public class Paragraph
	{
		public Paragraph()
		{
		}
	}
}
