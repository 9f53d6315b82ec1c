/*
 * Builds a library-management view model with an empty property configuration, so it declares no
 * properties or children.
 */
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions;
using Solridex.Business.Entities;

namespace Solridex.Presentation.Content.Library
{
	public class ManageLibraryViewModel : ViewModelBase
	{
		public ManageLibraryViewModel()
		{
			this.Build(b => b
				.Properties(pb => pb));
		}
	}
}
