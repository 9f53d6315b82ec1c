/*
 * Holds one view model's build settings and a list of registered build actions; BuildDependencies
 * runs the actions in registration order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using velneNex.Umbrella.Collections;
using velneNex.Umbrella.Extensions;

namespace velneNex.Umbrella.Presentation.Light
{
	internal class BuildAction
	{
		public bool SupportsPostInjectionBuild { get; set; }
		public Action Action { get; set; }
	}

	internal class ViewModelBuilder : IViewModelBuilder
	{
		private List<BuildAction> _buildActions = new List<BuildAction>();

		public ViewModelBuilder(ViewModelBase owner)
		{
			Owner = owner;
			// Copied once from the global default, so an unset default leaves this null and makes
			// SetView throw.
			RaiseViewEvents = ViewModelBaseConfiguration.RaiseViewEventsDefault;
		}


		public ViewModelBase Owner { get; private set; }

		public bool? RaiseViewEvents { get; set; }

		public string Name { get; set; }

		public SynchronizedDictionary<string, object> PropertyStore { get; set; }

		internal void BuildDependencies(bool isPostInjectionBuild)
		{
			// Before injection every action runs; after injection only those flagged as supporting
			// it. Actions stay in the list, so each later build reruns the flagged ones.
			_buildActions
				.Where(x => !isPostInjectionBuild || x.SupportsPostInjectionBuild)
				.ForEach(buildAction => buildAction.Action());
		}

		public void RegisterBuildDependency(Action action, bool supportsPostInjectionBuild)
		{
			_buildActions.Add(new BuildAction { Action = action, SupportsPostInjectionBuild = supportsPostInjectionBuild });
		}
	}
}
