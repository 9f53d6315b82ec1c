using System.Collections.Generic;
using System.Linq;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;

namespace velneNex.Umbrella.Views.Activities.Layouting
{
	/// <summary>
	/// The activity stack of the view: every instance that can be activated (the stack), the
	/// visible ones and the active ones, over all windows; <see cref="Stack"/>,
	/// <see cref="Visibles"/> and <see cref="Actives"/> keep those of the default window.
	/// Each list has the bottom first and the top last, as the layouts stack them.
	/// Two stacks holding the same instances in the same order are equal.
	/// </summary>
	internal sealed class ViewActivitiesStack : IViewActivityStack
	{
		public static ViewActivitiesStack Empty { get; } = new ViewActivitiesStack(null, null, null);

		/// <param name="add">The stack: the instances that are active or can be activated.</param>
		/// <param name="all">The visible instances.</param>
		/// <param name="and">The active instances.</param>
		/// <param name="defaultWindow">The default window, if known; otherwise the window of the first instance of the stack.</param>
		public ViewActivitiesStack(IEnumerable<IViewActivityInstance> add, IEnumerable<IViewActivityInstance> all, IEnumerable<IViewActivityInstance> and, int? defaultWindow = null)
		{
			GlobalStack = (add ?? Enumerable.Empty<IViewActivityInstance>()).ToArray();
			GlobalVisibles = (all ?? Enumerable.Empty<IViewActivityInstance>()).ToArray();
			GlobalActives = (and ?? Enumerable.Empty<IViewActivityInstance>()).ToArray();
			DefaultWindow = defaultWindow ?? GlobalStack.Select(GetWindow).FirstOrDefault(window => window != null);
		}

		public int? DefaultWindow { get; }

		public IEnumerable<IViewActivityInstance> Stack => GetStack(DefaultWindow);

		public IEnumerable<IViewActivityInstance> Visibles => GetVisibles(DefaultWindow);

		public IEnumerable<IViewActivityInstance> Actives => GetActives(DefaultWindow);

		public IViewActivityInstance[] GlobalStack { get; }

		public IViewActivityInstance[] GlobalVisibles { get; }

		public IViewActivityInstance[] GlobalActives { get; }

		IEnumerable<IViewActivityInstance> IViewActivityStack.GlobalStack => GlobalStack;

		IEnumerable<IViewActivityInstance> IViewActivityStack.GlobalVisibles => GlobalVisibles;

		IEnumerable<IViewActivityInstance> IViewActivityStack.GlobalActives => GlobalActives;

		public IEnumerable<IViewActivityInstance> GetStack(int? window) => GlobalStack.Where(i => IsOn(i, window));

		public IEnumerable<IViewActivityInstance> GetVisibles(int? window) => GlobalVisibles.Where(i => IsOn(i, window));

		public IEnumerable<IViewActivityInstance> GetActives(int? window) => GlobalActives.Where(i => IsOn(i, window));

		/// <summary>
		/// An instance whose view is not created yet counts as being on every window.
		/// </summary>
		private static bool IsOn(IViewActivityInstance instance, int? window)
		{
			var instanceWindow = GetWindow(instance);
			return window == null || instanceWindow == null || instanceWindow == window;
		}

		private static int? GetWindow(IViewActivityInstance instance) => instance?.View?.WindowId;

		public override bool Equals(object obj)
		{
			var other = obj as ViewActivitiesStack;
			return other != null
				&& other.DefaultWindow == DefaultWindow
				&& other.GlobalStack.SequenceEqual(GlobalStack)
				&& other.GlobalVisibles.SequenceEqual(GlobalVisibles)
				&& other.GlobalActives.SequenceEqual(GlobalActives);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				var hash = DefaultWindow.GetHashCode();
				foreach (var instance in GlobalStack)
				{
					hash = hash * 31 + (instance?.GetHashCode() ?? 0);
				}
				return hash;
			}
		}
	}
}
