/*
 * Lets an IDynamicProperty be awaited directly by wrapping its Value as an async value and
 * returning that value's awaiter.
 */
namespace velneNex.Umbrella.Presentation.Light
{
	public static class DynamicPropertyExtensions
	{
		public static IAsyncValue<T> GetValue<T>(this IDynamicProperty<T> property)
		{
			return property.Value.AsAsyncValue();
		}

		public static AsyncValueExtensions.AsyncSubject<TSource> GetAwaiter<TSource>(this IDynamicProperty<TSource> property)
		{
			return property.GetValue().GetAwaiter();
		}
	}
}
