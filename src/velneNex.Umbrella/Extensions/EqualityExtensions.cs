using velneNex.Umbrella.Equality;

namespace velneNex.Umbrella.Extensions
{
	/// <summary>
	/// Entry point of the member-wise equality helpers.
	/// </summary>
	public static class EqualityExtensions
	{
		/// <summary>
		/// Returns the equality helpers of the value.
		/// </summary>
		public static EqualityExtensionPoint<T> Equality<T>(this T value)
		{
			return new EqualityExtensionPoint<T>(value);
		}
	}
}
