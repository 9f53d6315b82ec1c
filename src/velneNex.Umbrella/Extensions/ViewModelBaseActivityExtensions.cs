using System.Runtime.CompilerServices;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using velneNex.Umbrella.Presentation.Light;

namespace velneNex.Umbrella.Extensions
{
	/// <summary>
	/// Links a view model to the view activity instance it belongs to. The instance is set on the
	/// view model of the activity when it is created, and given to the item view models it creates.
	/// </summary>
	public static class ViewModelBaseActivityExtensions
	{
		// Weakly keyed, so the link does not keep a view model alive.
		private static readonly ConditionalWeakTable<ViewModelBase, IViewActivityInstance> _instances = new ConditionalWeakTable<ViewModelBase, IViewActivityInstance>();

		/// <summary>
		/// Gets the activity instance of the view model, or null if it has none.
		/// </summary>
		public static IViewActivityInstance GetActivity(this ViewModelBase viewModel)
		{
			return viewModel != null && _instances.TryGetValue(viewModel, out var instance) ? instance : null;
		}

		/// <summary>
		/// Sets the activity instance of the view model, replacing any previous one.
		/// </summary>
		public static void SetInstance(this ViewModelBase viewModel, IViewActivityInstance instance)
		{
			_instances.AddOrUpdate(viewModel, instance);
		}
	}
}
