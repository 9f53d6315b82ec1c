using System;
using System.Diagnostics.CodeAnalysis;

namespace ApplicationFramework.Presentation
{
   /// <summary>
   /// Flags page as appearing in the settings page.
   /// </summary>
   [SuppressMessage("velnenex.Usage", "NV0067", Justification = "Attributes classes")]
   [SuppressMessage("velnenex.Usage", "NV0058", Justification = "Attributes classes")]
   [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
   public class IsSettingsPageAttribute : Attribute
	{
	}
}
