using System;
using System.ComponentModel;
using System.Threading;
#if !W8
using System.Threading.Tasks;
using System.Windows;
#endif

using SysReactive = System.Reactive;
using SysReactiveSubjects = System.Reactive.Subjects;
using SysReactiveConcurrency = System.Reactive.Concurrency;
using SysReactiveLinq = System.Reactive.Linq;

namespace velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties
{
	/// <summary>
	/// Registrar for <see cref="ViewModelBase"/> which contains uncommon type of properties
	/// known as DynamicProperty.
	/// </summary>
	public interface IDynamicPropertiesViewModelBuilder
	{
		/// <summary>
		/// The <see cref="IViewModelBuilder"/> which contains this <see cref="IDynamicPropertiesViewModelBuilder"/>
		/// </summary>
		IViewModelBuilder ParentBuilder { get; }

		/// <summary>
		/// Scheduler used by the property builders.
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        SysReactiveConcurrency.IScheduler PropertyBuilderScheduler { get; set; }

		/// <summary>
		/// Registers a new <see cref="IDynamicProperty"/>
		/// </summary>
		/// <param name="builder">An action configuring a <see cref="IDynamicPropertyBuilder"/>
		/// to be built later</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        void AddProperty(Action<IDynamicPropertyBuilder> builder);

		/// <summary>
		/// States that on demand properties are provided by a wrapping resolver
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        void AddResolver(Func<IOnDemandDynamicPropertyProvider> resolver);

		/// <summary>
		/// States the provider used to determine the source observable
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		Func<string, IObservable<SysReactive.Unit>> ViewLoadedProvider { get; set; }
	}

	/// <summary>
	/// Typed builder for <see cref="IDynamicProperty&lt;T&gt;"/>
	/// </summary>
	public interface IDynamicPropertyBuilder
	{
		/// <summary>
		/// Func called to create the subscription to the subject.
		/// If the <see cref="DynamicPropertyBehavior.ReSubscribeOnCompleted"/> is active,
		/// this func will be called each time the subject has completed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		Func<SysReactiveSubjects.ISubject<PropertyChangedMessage>, IDisposable> SubjectBuilder { get; set; }

		/// <summary>
		/// Func called to create the task providing the value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		Func<CancellationToken, Task<PropertyChangedMessage>> TaskBuilder { get; set; }

		/// <summary>
		/// The name of the created property
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		String PropertyName { get; set; }

		/// <summary>
		/// The behavior of the current property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		DynamicPropertyBehavior PropertyBehavior { get; set; }
	}
}
