/*
 * Describes a view activity by name, view model type, prerequisites and dependencies, with its
 * identity given by the name alone.
 */
using System;
using System.Collections.Generic;
using velneNex.Umbrella.Presentation.Activities.Prerequisites;

namespace velneNex.Umbrella.Presentation.Activities.ViewActivities
{
	public sealed class ViewActivity : IViewActivity
	{
		public ViewActivity(string name, Type viewModel, IActivityPrerequisite[] prerequisites, IViewActivity[] dependencies)
		{
			Name = name;
			ViewModel = viewModel;
			Prerequisites = prerequisites;
			Dependencies = dependencies;
		}

		public string Name { get; }

		public ActivityMultiplicity Multiplicity { get; set; }

		public Type ViewModel { get; }
		public IEnumerable<IActivityPrerequisite> Prerequisites { get; }
		public IEnumerable<IViewActivity> Dependencies { get; }

		public override bool Equals(object obj)
		{
			var other = obj as ViewActivity;
			// Compares names ignoring case, so "Home" and "HOME" are equal; the other properties
			// are not compared.
			return other != null
				&& Name.Equals(other.Name, StringComparison.OrdinalIgnoreCase);
		}

		public override int GetHashCode()
		{
			// Uses the same case-insensitive comparer as Equals, so equal activities hash alike in
			// sets and dictionaries; Name must not be null.
			return StringComparer.OrdinalIgnoreCase.GetHashCode(Name);
		}
	}
}
