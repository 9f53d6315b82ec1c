using Newtonsoft.Json;
using System;
using System.Linq;
using velneNex.Umbrella.Extensions;
using Solridex.Business.Extensions;
using Windows.UI.Xaml.Data;
using System.Diagnostics.CodeAnalysis;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// Base class for any Story group, or Story part object.
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public abstract class StoryOrPartOperationResultData : ResponseBase
	{
		/// <summary>
		/// Any errors
		/// </summary>
		[JsonProperty("errors")]
		public EditStoryErrorsData[] Errors { get; internal set; }

		/// <summary>
		/// Whether the operation is successful
		/// </summary>
		[JsonProperty("success")]
		public bool? IsOperationSuccessful { get; internal set; }

		/// <summary>
		/// How many errors there are
		/// </summary>
		[JsonProperty("error_count")]
		public int ErrorCount { get; internal set; }

		/// <inheritdoc />
		public override bool IsError
		{
			// Any one of these marks the result as an error. A null success flag counts as no
			// error; only an explicit false does.
			get
			{
				return base.IsError
					|| this.ErrorCount > 0
					|| this.IsOperationSuccessful == false;
			}
		}

		/// <inheritdoc />
		public override string ErrorMessage
		{
			// Joins the base message and each edit error's message, one per line, skipping empty
			// ones; e.g. "" plus "Bad title" gives just "Bad title".
			get
			{
				string errorMessage = base.ErrorMessage;
				// Safe() treats a null Errors array as empty.
				var errorMessages = this.Errors.Safe().Select(error => error.GetErrorMessage());

				return new[] { errorMessage }
						.Concat(errorMessages)
						.Where(message => message.HasValue())
						.JoinBy(Environment.NewLine);
			}
		}
	}
}
