/*
 * Takes a one-time snapshot of an async value view model's internal state by reading its
 * non-public fields and one public property through reflection, and exposes each result as a
 * read-only property. All work happens in the constructor, so the values reflect the view model
 * only at the moment the proxy is created and do not follow later changes.
 */
using System;
using System.Reactive;
using System.Reflection;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Web.Query.Cache;

namespace velneNex.Umbrella.Presentation.Light.Extensions
{
	// ReSharper disable UnusedMember.Local
	// This class is used by the DebuggerTypeProxyAttribute.
	internal sealed class AsyncValueViewModelDebuggerProxy
	{
		/// <summary>
		/// Every lookup uses a hard-coded member name, so renaming or retyping a field on the view
		/// model breaks this constructor. A missing field makes GetField return null, and the
		/// following GetValue call throws. A value that is null or of another type makes the bool
		/// or enum casts throw.
		/// </summary>
		public AsyncValueViewModelDebuggerProxy(IAsyncValueViewModel avvm)
		{
			// The runtime type is used rather than the interface, so fields are searched on the
			// concrete class, and GetField with these flags does not return private fields
			// declared on a base class.
			var type = avvm.GetType();

			IsDisposed = (bool)type.GetField("_disposed", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(avvm);
			State = (AsyncValueDataState)type.GetProperty("CurrentState").GetValue(avvm);

			var value = type.GetField("_value", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(avvm);
			// The last value is read by calling a parameterless PeekLastValue method found by name
			// on the runtime type of the stored _value object, so a null _value makes this line
			// throw.
			LastValue = value.GetType().GetMethod("PeekLastValue").Invoke(value, null);

			HasFirstValue = (bool)type.GetField("_gotFirstValue", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(avvm);

			// The as-cast yields null when the field is null or holds another type, so Dependency
			// may be null without an exception.
			Dependency = type.GetField("_dependency", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(avvm) as IAsyncValueViewModel;
			DependencyValuePresent = (bool)type.GetField("_dependencyValuePresent", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(avvm);
			LastDependencyValue = type.GetField("_lastDependencyValue", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(avvm);

			StartFromCache = (bool)type.GetField("_startFromCache", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(avvm);
			StartingData = type.GetField("_startingData", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(avvm);
			StartingDataIsFinal = (bool)type.GetField("_startingDataIsFinal", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(avvm);
			// The field is named _autoFetchDelayOnInitialized while the property is
			// AutoFetchDelayWhenInitialized. Casting to a nullable TimeSpan accepts a null field
			// value without throwing.
			AutoFetchDelayWhenInitialized = (TimeSpan?)type.GetField("_autoFetchDelayOnInitialized", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(avvm);
			AutoRefreshDelay = (TimeSpan?)type.GetField("_autoRefreshDelay", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(avvm);
			InitializationGate = (IInitializationGate)type.GetField("_initGate", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(avvm);
			CacheOnlyMaxAge = (TimeSpan?)type.GetField("_cacheOnlyMaxAge", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(avvm);
			RefreshCacheTTL = (TimeSpan?)type.GetField("_refreshCacheTtl", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(avvm);
			RefreshCachePolicy = (CachePolicy)type.GetField("_refreshCachePolicy", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(avvm);
			ShowErrorWhenValuePresent = (bool)type.GetField("_showErrorWhenValuePresent", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(avvm);
			IsRefreshTriggerSubscribed = (bool)type.GetField("_isRefreshTriggerSubscribed", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(avvm);
		}

		public object LastValue { get; private set; }

		public AsyncValueDataState State { get; private set; }

		public bool HasFirstValue { get; private set; }

		public bool IsDisposed { get; private set; }

		public IAsyncValueViewModel Dependency { get; private set; }

		public bool DependencyValuePresent { get; private set; }

		public object LastDependencyValue { get; private set; }

		public bool StartFromCache { get; private set; }

		public object StartingData { get; private set; }

		public bool StartingDataIsFinal { get; private set; }

		public TimeSpan? AutoFetchDelayWhenInitialized { get; private set; }

		public TimeSpan? AutoRefreshDelay { get; private set; }

		public IInitializationGate InitializationGate { get; private set; }

		public TimeSpan? CacheOnlyMaxAge { get; private set; }

		public TimeSpan? RefreshCacheTTL { get; private set; }

		public CachePolicy RefreshCachePolicy { get; private set; }

		public bool ShowErrorWhenValuePresent { get; private set; }

		public bool IsRefreshTriggerSubscribed { get; private set; }
	}
	// ReSharper restore UnusedMember.Local
}
