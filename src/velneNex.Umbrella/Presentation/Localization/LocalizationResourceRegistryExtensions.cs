/*
 * Registers a ResourceManager for each embedded .resources file in an assembly, skipping
 * .g.resources files, and times the whole scan.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Resources;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Services.Diagnostics;

namespace velneNex.Umbrella.Presentation.Localization {

	public static class LocalizationResourceRegistryExtensions {

		public static void Register( this ILocalizationResourceRegistry registry, Assembly assembly ) {
			using ( Performance.Measure( "LocalisationResource.Register(" + assembly.FullName + ")" ) ) {
				assembly.GetManifestResourceNames()
					.Where( name => name.EndsWith( ".resources", StringComparison.OrdinalIgnoreCase ) && !name.EndsWith( ".g.resources", StringComparison.OrdinalIgnoreCase ) )
					.Select( name => name.TrimEnd( ".resources", StringComparison.OrdinalIgnoreCase ) )
					.ForEach( name => {
						var manager = new ResourceManager(name, assembly);
						// The key is the last dot-separated part of the base name:
						// App.Strings.resources gives the key Strings. Names that share a last
						// segment get the same key.
						var localisationResourceName = name.Split('.').Last();
						registry.Register(localisationResourceName, manager);
					} );
			}
		}

	}
}
