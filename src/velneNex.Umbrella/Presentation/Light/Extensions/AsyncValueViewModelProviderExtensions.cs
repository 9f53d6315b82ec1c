using System;

namespace velneNex.Umbrella.Presentation.Light.Extensions
{
	/// <summary>
	/// Extension methods for <see cref="AsyncValueViewModelProvider"/>.
	/// </summary>
	public static class AsyncValueViewModelProviderExtensions
	{
		/// <summary>
		/// Sets the <see cref="AsyncValueViewModelProvider.DefaultBuilder"/> property
		/// </summary>
		/// <param name="provider">The <see cref="AsyncValueViewModelProvider"/> instance.</param>
		/// <param name="builder">The new value of <see cref="AsyncValueViewModelProvider.DefaultBuilder"/> property.</param>
		public static AsyncValueViewModelProvider Build(this AsyncValueViewModelProvider provider, Func<IAsyncValueViewModelBuilder, IAsyncValueViewModelBuilder> builder)
		{
			// Replaces any previous default builder function rather than composing with it.
			provider.DefaultBuilder = builder;

			return provider;
		}
	}
}
