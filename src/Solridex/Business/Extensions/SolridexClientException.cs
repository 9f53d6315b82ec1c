/*
 * Exception built from a failed response, taking its message from the response and keeping the
 * response for callers to inspect.
 */
using System;
using Solridex.Business.Contracts;

namespace Solridex.Business.Extensions
{
    public class SolridexClientException : Exception
    {
        public SolridexClientException(ResponseBase response)
            : base(response.GetErrorMessage())
        {
            this.Response = response;
        }

        public ResponseBase Response { get; }
    }
}
