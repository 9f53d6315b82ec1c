/*
 * Builds a view model: its owner, a settable name, a hidden nullable flag for raising view events,
 * a settable property store, and registration of build dependency actions.
 */
using System;
using System.ComponentModel;
using System.Reactive.Concurrency;
using CommonServiceLocator;
using velneNex.Umbrella.Collections;

namespace velneNex.Umbrella.Presentation.Light
{
	public interface IViewModelBuilder
	{
		ViewModelBase Owner { get; }

		string Name { get; set; }

		[EditorBrowsable(EditorBrowsableState.Never)]
		bool? RaiseViewEvents { get; set; }

		SynchronizedDictionary<string, object> PropertyStore { get; set; }

		void RegisterBuildDependency(Action action, bool supportsPostInjectionBuild = false);
	}
}
