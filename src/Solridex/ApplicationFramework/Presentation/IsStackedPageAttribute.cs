using System;
using System.Diagnostics.CodeAnalysis;

namespace ApplicationFramework.Presentation
{
   /// <summary>
   /// Interface for the pages that must be casted on the stacked page.
   /// </summary>
   [SuppressMessage("velnenex.Usage", "NV0058", Justification = "Attributes classes")]
   [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
   public class IsStackedPageAttribute : Attribute
	{
	}
}
