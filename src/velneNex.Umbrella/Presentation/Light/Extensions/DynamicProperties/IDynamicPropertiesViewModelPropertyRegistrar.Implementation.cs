using System;
#if !W8
using System.Windows;
#endif
using SysReactive = System.Reactive;
using SysReactiveSubjects = System.Reactive.Subjects;
using SysReactiveConcurrency = System.Reactive.Concurrency;
using SysReactiveLinq = System.Reactive.Linq;
using velneNex.Umbrella.Builder;
using System.Diagnostics.CodeAnalysis;

namespace velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties
{
	/// <summary>
	/// Describes the behavior of a <see cref="IDynamicProperty{T}"/> or a <see cref="ISubjectBasedDynamicProperty{T}"/>
	/// </summary>
	/// <remarks>
	/// Specifying <see cref="DynamicPropertyBehavior.KeepAlive"/> will cause the DynamicProperty to subscribe 
	/// independently of any view activity.
	/// Specifying <see cref="DynamicPropertyBehavior.ReSubscribeOnCompleted"/> will cause the stream to be automatically
	/// resubscribed when the previous iteration has completed or an error has occured.
	/// If <see cref="DynamicPropertyBehavior.SubscribeOnGetValue"/> is defined, the subscription will only occur
	/// when a value is requested.
	/// </remarks>
	[Flags]
	public enum DynamicPropertyBehavior
	{
		None = 0x00,
		SubscribeOnViewLoaded = 0x02,
		KeepAlive = 0x04,
		ReSubscribeOnCompleted = 0x08,
		SubscribeOnGetValue = 0x10,

		Default = SubscribeOnViewLoaded,

		/// <summary>Subscribes at once, whatever the view does.</summary>
		Direct = KeepAlive,

		/// <summary>Subscribes when the view is loaded, following the view's life.</summary>
		Reactive = SubscribeOnViewLoaded,
	}
}
