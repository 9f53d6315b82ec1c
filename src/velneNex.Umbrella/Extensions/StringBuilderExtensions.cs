using System.Globalization;
using System.Text;

namespace velneNex.Umbrella.Extensions
{
	/// <summary>
	/// Extensions on string builders.
	/// </summary>
	public static class StringBuilderExtensions
	{
		/// <summary>
		/// Appends the text formatted with the invariant culture, then a line break.
		/// </summary>
		public static StringBuilder AppendLineInvariant(this StringBuilder builder, string format, params object[] args)
		{
			return builder.AppendLine(string.Format(CultureInfo.InvariantCulture, format, args));
		}
	}
}
