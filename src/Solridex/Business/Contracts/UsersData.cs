/*
 * A list of users with a total and a nextUrl string. Equals and GetHashCode both draw on the same
 * three values through the Equality helper, and how the Users array itself is compared is left to
 * that helper.
 */
using System;
using System.Collections.Generic;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using Newtonsoft.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	[Bindable]
	public class UsersData : ResponseBase
	{
		#region Properties

		[JsonProperty("users")]
		public UserData[] Users { get; internal set; }
		[JsonProperty("total")]
		public int Total { get; internal set; }
		[JsonProperty("nextUrl")]
		public string NextUrl { get; internal set; }

		#endregion

		private static readonly Func<UsersData, IEnumerable<object>> Fields = obj => new object[] { obj.Users, obj.Total, obj.NextUrl };

		public override int GetHashCode()
		{
			return this.Equality().GetHashCode(Fields);
		}

		public override bool Equals(object obj)
		{
			return this.Equality().Equal(obj, Fields);
		}

	}
}
