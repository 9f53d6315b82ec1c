/*
 * Wraps one StoryData for display, exposing the story and a count of its draft parts that is
 * derived from the Story property through the dynamic-property builder.
 */
using System.Linq;
using Solridex.Business.Contracts;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;

namespace Solridex.Presentation.Content.Story
{
	public class StoryItemViewModel: ViewModelBase
	{
		public StoryItemViewModel(StoryData story)
		{
			// If Parts is null the draft count is 0; three parts with one draft give 1.
			Build(b => b
				.Properties(pb => pb
					.Attach(Story, () => story)
					.AttachCalculated(DraftCount, Story, async (s, ct) => s.Parts?.Where(p => p.IsDraft).Count() ?? 0)
				)
			);
		}

		public IDynamicProperty<StoryData> Story => this.GetProperty<StoryData>();
		public IDynamicProperty<int> DraftCount => this.GetProperty<int>();
	}
}
