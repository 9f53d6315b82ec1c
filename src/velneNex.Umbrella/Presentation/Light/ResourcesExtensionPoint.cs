/*
 * Provides string lookups for a view model as extension points. ResourcesExtensionPoint resolves
 * an IResourcesService from the view model's ServiceLocator once, in its constructor. It then
 * passes each id to that service's Get method along with either the view model's View or a scope.
 * LocalizationExtensionPoint instead forwards scope and name to an ILocalizationResourceRegistry
 * resolved the same way. Both hold the view model as ExtendedValue and report ViewModelBase
 * through IExtensionPoint.
 */
namespace velneNex.Umbrella.Presentation.Light
{
	using System;
	using System.ComponentModel;
	using System.Threading.Tasks;
	using velneNex.Umbrella.Extensions;
	using velneNex.Umbrella.Observables;
	using velneNex.Umbrella.Presentation.Localization;
	using velneNex.Umbrella.Presentation.Light.Resources;
	using velneNex.Umbrella.Patterns;
	using velneNex.Umbrella.Presentation;

	public sealed class ResourcesExtensionPoint : IExtensionPoint<ViewModelBase>
	{
		IResourcesService _resourcesService;

		public ResourcesExtensionPoint(ViewModelBase source)
		{
			source.Validation().NotNull("source");
			ExtendedValue = source;
			_resourcesService = source.ServiceLocator.GetInstance<IResourcesService>();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public string GetStringSync(string id)
		{
			// Gets the view through GetSyncResult instead of awaiting it; otherwise this is the
			// same lookup as GetStringAsync, with no scope.
			return _resourcesService.Get(id, ExtendedValue.View.GetSyncResult(), null);
		}

		public async Task<string> GetStringAsync(string id)
		{
			// The service is captured before the await, so the lookup uses it as it was at call
			// time.
			var resourcesService = _resourcesService;
			var view = await ExtendedValue.View;
			return resourcesService.Get(id, view, null);
		}

		/// <summary>
		/// Passes a null view, so the result depends only on the scope and the id.
		/// </summary>
		public string GetString(string scope, string id)
		{
			return _resourcesService.Get(id, null, scope);
		}

		/// <summary>
		/// A lookup in the global scope that needs no view.
		/// </summary>
		public string GetString(string resourceKey)
		{
			// For example, GetString("Title") ends in _resourcesService.Get("Title", null, null).
			return GetString(null, resourceKey);
		}

		#region Plumbing
		public ViewModelBase ExtendedValue
		{
			get;
			private set;
		}

		/// <summary>
		/// The reported type stays ViewModelBase even when ExtendedValue holds a subclass.
		/// </summary>
		Type IExtensionPoint.ExtendedType
		{
			get { return typeof(ViewModelBase); }
		}

		object IExtensionPoint.ExtendedValue
		{
			get { return ExtendedValue; }
		}
		#endregion
	}

	[Obsolete("Replaced by ResourcesExtensionPoint")]
	public sealed class LocalizationExtensionPoint : IExtensionPoint<ViewModelBase>
	{
		private readonly ILocalizationResourceRegistry _resourceRegistry;

		public LocalizationExtensionPoint(ViewModelBase source)
		{
			source.Validation().NotNull("source");
			this.ExtendedValue = source;
			// Resolved once per instance, so every GetString call on this object uses the same
			// registry.
			this._resourceRegistry = source.ServiceLocator.GetInstance<ILocalizationResourceRegistry>();
		}

		public string GetString(string scope, string resourceName)
		{
			return this._resourceRegistry.GetString(scope, resourceName);
		}

		#region Plumbing
		public ViewModelBase ExtendedValue
		{
			get;
			private set;
		}

		Type IExtensionPoint.ExtendedType
		{
			get { return typeof(ViewModelBase); }
		}

		object IExtensionPoint.ExtendedValue
		{
			get { return this.ExtendedValue; }
		}
		#endregion
	}
}
