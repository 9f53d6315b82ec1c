using System;
using System.Linq;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;

namespace velneNex.Umbrella.Presentation.Light
{
	public static partial class ViewModelChildrenExtensions
	{
		partial class ChildrenViewModelBuilder
		{
			/// <summary>
			/// Builds the children added so far, each once, on the creation scheduler: a child
			/// added after this call waits for the next build. Children whose view is orchestrated
			/// wait for the orchestration inside their own build.
			/// </summary>
			public void Build()
			{
				var children = ChildrenToBuild;

				Func<Task>[] pending;
				lock (children)
				{
					pending = children.Values.ToArray();
					children.Clear();
				}

				foreach (var buildChild in pending)
				{
					ScheduleCreation(async () =>
					{
						try
						{
							await buildChild();
						}
						catch (Exception e)
						{
							this.Log().Error("Failed to build a child view model.", e);
						}
					})
					.DisposeWith(_parentBuilder.Owner.Subscriptions);
				}
			}
		}
	}
}
