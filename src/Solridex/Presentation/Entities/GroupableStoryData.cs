/*
 * Pairs a StoryData with two settable flags, IsFirst and IsCurrentUser, as one presentation item.
 */
using Newtonsoft.Json;
using Solridex.Business.Contracts;

namespace Solridex.Presentation.Entities
{
	public class GroupableStoryData
	{
		public StoryData Story
		{
			get;
			set;
		}

		public bool IsFirst
		{
			get;
			set;
		}

		public bool IsCurrentUser
		{
			get;
			set;
		}
	}
}
