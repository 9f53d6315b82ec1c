/*
 * Wraps an unexpected exception from launching external authentication, keeping it as the inner
 * exception under a fixed message.
 */
using System;

namespace ApplicationFramework.Exceptions
{
	public class ExternalAuthenticationSystemException : ExternalAuthenticationException
	{
		public ExternalAuthenticationSystemException(Exception innerException) 
			: base("An unexpected error occurred launching external authentication.", innerException)
		{
		}
	}
}
