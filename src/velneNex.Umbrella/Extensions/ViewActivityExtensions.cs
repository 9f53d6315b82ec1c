using System;
using System.Linq;
using System.Runtime.CompilerServices;
using CommonServiceLocator;
using velneNex.Umbrella.Presentation.Activities;
using velneNex.Umbrella.Presentation.Activities.Building;
using velneNex.Umbrella.Presentation.Activities.Prerequisites;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;

namespace velneNex.Umbrella.Extensions
{
	/// <summary>
	/// Options of view activities, set through their builders and read on the built activities:
	/// the home activity (the one shown when nothing else is), the activities shown at the top of
	/// the navigation (the others are removed from the view when one of them is started), the
	/// multiplicity asked for the group of an activity, and the parameters an activity takes.
	/// </summary>
	public static class ViewActivityExtensions
	{
		// Keyed weakly by the built activities, which are rebuilt (and registered) once.
		private static readonly ConditionalWeakTable<IActivity, Options> _options = new ConditionalWeakTable<IActivity, Options>();

		/// <summary>
		/// Marks the activity as the home activity.
		/// </summary>
		public static TBuilder IsHome<TBuilder>(this TBuilder builder)
			where TBuilder : IActivityBuilder
		{
			builder.AppendBuild(activity => GetOptions(activity).IsHome = true);
			return builder;
		}

		/// <summary>
		/// Marks the activity as shown at the top of the navigation.
		/// </summary>
		public static TBuilder IsTop<TBuilder>(this TBuilder builder)
			where TBuilder : IActivityBuilder
		{
			builder.AppendBuild(activity => GetOptions(activity).IsTop = true);
			return builder;
		}

		/// <summary>
		/// Asks for the given multiplicity for the group of the activity (the implicit group of the
		/// activities that depend on one another takes the highest asked).
		/// </summary>
		public static TBuilder RequestGroupMultiplicity<TBuilder>(this TBuilder builder, GroupMultiplicity multiplicity)
			where TBuilder : IActivityBuilder
		{
			builder.AppendBuild(activity => GetOptions(activity).GroupMultiplicity = multiplicity);
			return builder;
		}

		/// <summary>
		/// The activity needs a parameter of the given name and type to start.
		/// </summary>
		public static IViewActivityBuilder WithRequiredParameter<TParam>(this IViewActivityBuilder builder, string name)
		{
			builder.AddPrerequisite(new RequiredParameter<TParam>(name));
			return builder;
		}

		/// <summary>
		/// The activity takes a parameter of the given name and type, given by the provider (or
		/// left unset) when the request has none.
		/// </summary>
		public static IViewActivityBuilder WithOptionalParameter<TParam>(this IViewActivityBuilder builder, string name, FuncAsync<IServiceLocator, TParam> defaultValueProvider = null)
		{
			builder.AddPrerequisite(new OptionalParameter<TParam>(name, defaultValueProvider));
			return builder;
		}

		public static bool IsHome(this IActivity activity)
		{
			return activity != null && _options.TryGetValue(activity, out var options) && options.IsHome;
		}

		public static bool IsTop(this IActivity activity)
		{
			return activity != null && _options.TryGetValue(activity, out var options) && options.IsTop;
		}

		/// <summary>
		/// The multiplicity asked for the group of the activity, or null if none was asked.
		/// </summary>
		public static GroupMultiplicity? GetRequestedGroupMultiplicity(this IViewActivity activity)
		{
			return activity != null && _options.TryGetValue(activity, out var options) ? options.GroupMultiplicity : null;
		}

		/// <summary>
		/// Whether an instance of the named activity is visible in the default window.
		/// </summary>
		public static bool IsVisible(this IViewActivityStack stack, string activityName)
		{
			return stack.Visibles.Any(instance => instance.Activity.Name.Equals(activityName, StringComparison.OrdinalIgnoreCase));
		}

		private static Options GetOptions(IActivity activity) => _options.GetValue(activity, _ => new Options());

		private sealed class Options
		{
			public bool IsHome;
			public bool IsTop;
			public GroupMultiplicity? GroupMultiplicity;
		}
	}
}
