/*
 * Collects a view model type, prerequisites, dependencies and post-build actions. Build then
 * creates a ViewActivity from array copies of those lists and runs each queued action on it. Name
 * is read only at Build time, which is why ActivityProvider sets it just before calling Build.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Activities.Prerequisites;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;

namespace velneNex.Umbrella.Presentation.Activities.Building
{
	public class ContentViewActivityBuilder : IViewActivityBuilder, IActivityBuilder
	{
		private readonly Type _viewModelType;
		private readonly List<Action<IActivity>> _buildActions = new List<Action<IActivity>>();
		private readonly List<IActivityPrerequisite> _prerequisites = new List<IActivityPrerequisite>();
		private readonly List<IViewActivity> _dependencies = new List<IViewActivity>();

		public ContentViewActivityBuilder(Type viewModelType)
		{
			_viewModelType = viewModelType;
		}

		public string Name { get; set; }

		public void AddPrerequisite(IActivityPrerequisite prerequisite)
		{
			_prerequisites.Add(prerequisite);
		}

		public void AppendBuild(Action<IActivity> action)
		{
			_buildActions.Add(action);
		}

		public void AddDependency(IViewActivity dependency)
		{
			_dependencies.Add(dependency);
		}

		IActivity IActivityBuilder.Build()
		{
			// ToArray copies the lists, so prerequisites or dependencies added after Build do not
			// reach this activity.
			var activity = new ViewActivity(Name, _viewModelType, _prerequisites.ToArray(), _dependencies.ToArray());

			// Actions run on the finished activity in the order they were added. An exception in
			// one skips the rest and propagates out of Build.
			_buildActions.ForEach(action => action.Invoke(activity));

			return activity;
		}

		/// <summary>
		/// A single static ConditionProvider is shared by every builder instance.
		/// </summary>
		private static readonly IConditionProvider _conditionProvider = new ConditionProvider();
		public IConditionProvider Conditions { get { return _conditionProvider; } }
	}
}
