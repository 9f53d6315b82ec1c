using System;
using System.Collections.Generic;
using System.ComponentModel;
using SysReactiveSubjects = System.Reactive.Subjects;

namespace velneNex.Umbrella.Presentation.PageState
{
	/// <summary>
	/// Source for step-related conditions
	/// </summary>
	public interface IEnumObservableSource : INotifyPropertyChanged, IIndexable
	{
		/// <summary>
		/// Observable stream for condition changes.
		/// </summary>
		IObservable<KeyValuePair<string, object>> ConditionChanged { get; }
	}
}
