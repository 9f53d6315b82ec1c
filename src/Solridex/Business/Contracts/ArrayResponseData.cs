using System.Diagnostics.CodeAnalysis;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// Base of the replies that come as a bare JSON array on success and as an error object
	/// otherwise (see ArrayResponseDataSerializer). On success Items holds the array; on failure
	/// Items is null and the ResponseBase error fields are those of the error object.
	/// </summary>
	/// <typeparam name="TData">The type of the array items.</typeparam>
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public abstract class ArrayResponseData<TData>
		: ResponseBase
	{
		/// <summary>
		/// The items of a successful reply.
		/// </summary>
		public TData[] Items { get; internal set; }

		/// <summary>
		/// Creates a successful reply holding the given items.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes", Justification = "Factory of the typed derivatives")]
		public static TResponse CreateFromItems<TResponse>(TData[] items)
			where TResponse : ArrayResponseData<TData>, new()
		{
			return new TResponse { Items = items };
		}

		/// <summary>
		/// Creates a failed reply carrying the fields of the given error object.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes", Justification = "Factory of the typed derivatives")]
		public static TResponse CreateFromError<TResponse>(ErrorResponseData error)
			where TResponse : ArrayResponseData<TData>, new()
		{
			var response = new TResponse();
			if (error != null)
			{
				response.ResponseMessage = error.ResponseMessage;
				response.Code = error.Code;
				response.ErrorType = error.ErrorType;
				response.ErrorCode = error.ErrorCode;
				response.Error = error.Error;
				response.Result = error.Result;
			}

			return response;
		}
	}
}
