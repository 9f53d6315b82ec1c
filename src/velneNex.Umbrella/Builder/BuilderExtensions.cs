using System;

namespace velneNex.Umbrella.Builder
{
	/// <summary>
	/// Sub-builder helpers for fluent builders.
	/// </summary>
	public static class BuilderExtensions
	{
		/// <summary>
		/// Returns the sub-builder attached to this builder under the key: the first call creates
		/// it with the factory (which appends its build steps to the owner), later calls with the
		/// same key return that same sub-builder.
		/// </summary>
		public static TBuilder GetOrCreateBuilder<TBuilder>(this IBuilder owner, string key, Func<TBuilder> factory)
		{
			return BuilderContext.GetOrCreateBuilder(owner, key, factory);
		}
	}
}
