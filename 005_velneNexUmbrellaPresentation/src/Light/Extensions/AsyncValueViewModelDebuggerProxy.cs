using System;
using System.Reactive;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Web.Query.Cache;

namespace velneNex.Umbrella.Presentation.Light.Extensions
{
	// ReSharper disable UnusedMember.Local
	// This class is used by the DebuggerTypeProxyAttribute.
	internal sealed class AsyncValueViewModelDebuggerProxy
	{
		/// <summary>
		/// Reads private state by reflection, so every field name below must match a field on the
		/// concrete view model type; a renamed field makes GetField return null and the constructor
		/// throws.
		/// </summary>
		public AsyncValueViewModelDebuggerProxy(IAsyncValueViewModel avvm)
		{
			var type = avvm.GetType();

			// Unboxing casts require the field types to match exactly; a bool field changed to
			// another type throws InvalidCastException here.
			IsDisposed = (bool)type.GetField("_disposed").GetValue(avvm);
			State = (AsyncValueDataState)type.GetProperty("CurrentState").GetValue(avvm);

			// The stored value object must expose a public PeekLastValue method taking no
			// arguments, otherwise GetMethod returns null and Invoke throws.
			var value = type.GetField("_value").GetValue(avvm);
			LastValue = value.GetType().GetMethod("PeekLastValue").Invoke(value, null);

			HasFirstValue = (bool)type.GetField("_gotFirstValue").GetValue(avvm);

			// The "as" cast leaves Dependency null when no dependency was configured, instead of
			// throwing.
			Dependency = type.GetField("_dependency").GetValue(avvm) as IAsyncValueViewModel;
			DependencyValuePresent = (bool)type.GetField("_dependencyValuePresent").GetValue(avvm);
			LastDependencyValue = type.GetField("_lastDependencyValue").GetValue(avvm);

			StartFromCache = (bool)type.GetField("_startFromCache").GetValue(avvm);
			StartingData = type.GetField("_startingData").GetValue(avvm);
			StartingDataIsFinal = (bool)type.GetField("_startingDataIsFinal").GetValue(avvm);
			// Nullable TimeSpan fields hold null when the matching feature is not configured, and
			// the cast keeps that null.
			AutoFetchDelayWhenInitialized = (TimeSpan?)type.GetField("_autoFetchDelayOnInitialized").GetValue(avvm);
			AutoRefreshDelay = (TimeSpan?)type.GetField("_autoRefreshDelay").GetValue(avvm);
			InitializationGate = (IInitializationGate)type.GetField("_initGate").GetValue(avvm);
			CacheOnlyMaxAge = (TimeSpan?)type.GetField("_cacheOnlyMaxAge").GetValue(avvm);
			RefreshCacheTTL = (TimeSpan?)type.GetField("_refreshCacheTtl").GetValue(avvm);
			RefreshCachePolicy = (CachePolicy)type.GetField("_refreshCachePolicy").GetValue(avvm);
			ShowErrorWhenValuePresent = (bool)type.GetField("_showErrorWhenValuePresent").GetValue(avvm);
			IsRefreshTriggerSubscribed = (bool)type.GetField("_isRefreshTriggerSubscribed").GetValue(avvm);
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
