using System;
using System.Collections.Generic;
using System.Linq;
using velneNex.Umbrella.Extensions;
using Windows.UI.Xaml.Data;
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// Response data for all response from a category request.
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class CategoryData : ResponseBase
	{
		/// <summary>
		/// The category id
		/// </summary>
		[JsonProperty("id")]
		public string Id { get; internal set; }
		/// <summary>
		/// The category name
		/// </summary>
		[JsonProperty("name")]
		public string Name { get; internal set; }
		/// <summary>
		/// The category name once translated in English
		/// </summary>
		[JsonProperty("name_english")]
		public string NameEnglish { get; internal set; }
		/// <summary>
		/// The user roles for the category.
		/// </summary>
		[JsonProperty("roles")]
		public string[] Roles { get; internal set; }

		#region .ctor

		/// <summary>
		/// Parameterless constructor used when deserializing from JSON.
		/// </summary>
		public CategoryData()
		{
		}

		/// <summary>
		/// Builds a category locally; Roles stays null.
		/// </summary>
		public CategoryData(string name, string englishName, string id)
		{
			Name = name;
			NameEnglish = englishName;
			Id = id;
		}

		#endregion

		/// <summary>Hash code based on some properties' value</summary>
		/// <returns>Hash code based on some properties' value</returns>
		public override int GetHashCode()
		{
			// Hashes the same fields Equals compares, so equal categories hash alike.
			return this.Equality().GetHashCode(Fields);
		}

		/// <summary>Does this instance equal the specified object.</summary>
		/// <param name="obj">The object to compare to.</param>
		/// <returns>Whether this instance equals the specified object</returns>
		public override bool Equals(object obj)
		{
			// Two categories are equal when Id, Name, NameEnglish and Roles all match.
			return this.Equality().Equal(obj, Fields);
		}

		/// <summary>
		/// Roles is an array, so its comparison depends on how Equality compares array fields.
		/// </summary>
		private static readonly Func<CategoryData, IEnumerable<object>> Fields = obj =>
			new object[]
				{
					obj.Id,
					obj.Name,
					obj.NameEnglish,
					obj.Roles
				};
	}
}
