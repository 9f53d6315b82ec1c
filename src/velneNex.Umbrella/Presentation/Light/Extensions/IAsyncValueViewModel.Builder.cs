using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Web.Query.Cache;
using velneNex.Umbrella.Builder;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using SysReactive = System.Reactive;
using SysReactiveConcurrency = System.Reactive.Concurrency;
using SysReactiveSubjects = System.Reactive.Subjects;
using System.Runtime.CompilerServices;
using SysReactiveLinq = System.Reactive.Linq;
#if !W8
#endif

namespace velneNex.Umbrella.Presentation.Light.Extensions
{
	/// <summary>
	/// A builder for IAsyncValueViewModel
	/// </summary>
	public interface IAsyncValueViewModelBuilder
	{
		/// <summary>
		/// System dependency. Object which must complete successfully to allow the value fetching.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		IAsyncValueViewModel Dependency { get; set; }

		/// <summary>
		/// Scheduler
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		ISchedulers Schedulers { get; set; }

		/// <summary>
		/// Specify if the starting data is final. No real data will be fetch in this case.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		bool StartingDataIsFinal { get; set; }

		/// <summary>
		/// Delay after which the VM fetch automatically the value
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		TimeSpan? AutoFetchDelay { get; set; }

		/// <summary>
		/// Determine if the VM fetches the value from cache if present
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		bool StartFromCache { get; set; }

		/// <summary>
		/// Determine the maximum age allowed for cache
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		TimeSpan? CacheOnlyMaxAge { get; set; }

		/// <summary>
		/// The CachePolicy used by the "Fetch" command.
		/// Use <see langword="null"/> to use the default cache policy.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		CachePolicy? FetchCommandCachePolicy { get; set; }

		/// <summary>
		/// Determines the time to live of the value cached by the "Fetch" command
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		TimeSpan? FetchCommandCacheTtl { get; set; }

		/// <summary>
		/// The CachePolicy used when the refresh is triggered. 
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		CachePolicy RefreshCachePolicy { get; set; }

		/// <summary>
		/// Determines the time to live of the value cached during refreshing
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		TimeSpan? RefreshCacheTtl { get; set; }

		/// <summary>
		/// When <see langword="false"/>, the <see cref="AsyncValueViewModel&lt;SourceType, ResultType&gt;.State"/>
		/// will be <see cref="AsyncValueDataState.Refreshing"/> when refreshing is triggered but a value is already present.
		/// When <see langword="true"/>, the <see cref="AsyncValueViewModel&lt;SourceType, ResultType&gt;.State"/>
		/// will be <see cref="AsyncValueDataState.Error"/> even if a value is already present but something failed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		bool ShowErrorWhenValuePresent { get; set; }

		/// <summary>
		/// List of trigger registration which determines what (potentially external to the VM) event will make the VM
		/// reload the message.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		IList<RefreshTriggerRegistration> RefreshTriggerFactories { get; }

		/// <summary>
		/// The owning <see cref="ViewModelBase"/>
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		ViewModelBase Owner { get; set; }

		/// <summary>
		/// Determines if the execution of the VM is notified globally.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		bool GlobalExecutionNotification { get; set; }

		/// <summary>
		/// Determines if the VM waits for the view to be loaded before fetching the value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		bool? WaitForViewLoaded { get; set; }

		/// <summary>
		/// List of gates which must all complete before the first load
		/// </summary>
		ICollection<IInitializationGate> InitGates { get; }

		/// <summary>
		/// Name used inside RxTrace.
		/// </summary>
		string Name { get; set; }

		/// <summary>
		/// Delay after a succesful load which trigger an automatic refreshing
		/// </summary>
		TimeSpan? AutoRefreshDelay { get; set; }

		/// <summary>
		/// Callback on the removed value.
		/// </summary>
		Action<object> OnRemoveValue { get; set; }

		/// <summary>
		/// A predicate func to determine whether the VM value must be considered as empty.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", Justification = "Unknown")]
		Func<object, bool> EmptyPredicate { set; }
	}
}
