namespace velneNex.Umbrella.Views.Activities
{
	using System.Linq;
	using velneNex.Umbrella.Presentation.Activities.ViewActivities;

	/// <summary>
	/// A view update request: the main instance to show, additional activities shown with it, and
	/// the instances to remove from the view.
	/// </summary>
	public class ViewUpdate : IViewUpdate
	{
		public ViewUpdate(IViewActivityInstance instance, IViewActivity[] additionals, IViewActivityInstance[] toRemove)
		{
			Instance = instance;
			Additionals = additionals ?? new IViewActivity[0];
			ToRemove = toRemove ?? new IViewActivityInstance[0];
		}

		/// <summary>
		/// A copy of another update.
		/// </summary>
		public ViewUpdate(IViewUpdate update)
			: this(update.Instance, update.Additionals, update.ToRemove)
		{
		}

		public IViewActivityInstance Instance { get; set; }

		public IViewActivity[] Additionals { get; set; }

		public IViewActivityInstance[] ToRemove { get; set; }

		public override string ToString()
			=> $"Show '{Instance?.Activity.Name}', remove [{string.Join(", ", (ToRemove ?? new IViewActivityInstance[0]).Select(i => i.Activity.Name))}]";
	}
}
