using System;
using System.Globalization;
using System.Linq;
using velneNex.Umbrella.Web.Query;

namespace velneNex.Umbrella.Web.Cache
{
	/// <summary>
	/// What the query cache knows of an entity it produced.
	/// </summary>
	public static class EntityCache<T>
	{
		/// <summary>
		/// Header in which the query cache stamps the time a response was first received.
		/// </summary>
		private const string CreationTimeStampEntry = "X-Umbrella-CreationTime";

		/// <summary>
		/// When the response the entity was read from was first received, if the entity kept the
		/// metadata of its response (see <see cref="EntityMetadata"/>); otherwise null.
		/// </summary>
		public static DateTimeOffset? GetCreationTime(T item)
		{
			if (item == null)
			{
				return null;
			}

			var values = EntityMetadata.GetMetadata<string[]>(item, CreationTimeStampEntry, () => null);
			var text = values == null ? null : values.FirstOrDefault();

			DateTimeOffset creationTime;
			return text != null && DateTimeOffset.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out creationTime)
				? creationTime
				: (DateTimeOffset?)null;
		}
	}
}
