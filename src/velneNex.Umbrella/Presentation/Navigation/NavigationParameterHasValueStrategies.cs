using System;
using velneNex.Umbrella.Extensions;

namespace velneNex.Umbrella.Presentation.Navigation
{
    /// <summary>
    /// Allowed navigation parameter flags
    /// </summary>
    public static class NavigationParameterHasValueStrategies
    {
        /// <summary>
        /// Sets the legacy value
        /// </summary>
        public static readonly Func<string, Boolean> Legacy = x => x != null;

        /// <summary>
        /// Sets the recommended value
        /// </summary>
        public static readonly Func<string, Boolean> HasValue = x => x.HasValue();
    }
}
