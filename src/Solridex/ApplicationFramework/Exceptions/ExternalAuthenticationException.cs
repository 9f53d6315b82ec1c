/*
 * Abstract base exception with protected constructors, so only subclasses can be thrown; each
 * constructor forwards its message and inner exception unchanged to Exception.
 */
using System;

namespace ApplicationFramework.Exceptions
{
    public abstract class ExternalAuthenticationException : Exception
    {
        protected ExternalAuthenticationException()
        {
        }

        protected ExternalAuthenticationException(string message)
            : base(message)
        {
        }

        protected ExternalAuthenticationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
