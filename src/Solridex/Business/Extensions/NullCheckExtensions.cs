namespace Solridex.Business.Extensions
{
	public static class NullCheckExtensions
	{
		/// <summary>
		/// Whether the reference is null.
		/// </summary>
		public static bool IsNull<T>(this T value)
			where T : class
		{
			return value == null;
		}
	}
}
