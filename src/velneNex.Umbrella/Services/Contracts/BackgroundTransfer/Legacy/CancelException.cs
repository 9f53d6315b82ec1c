/*
 * Exception with a fixed cancellation message; ToString returns that message alone, without the
 * type name or stack trace.
 */
using System;

namespace velneNex.Umbrella.Services.Contracts.BackgroundTransfer.Legacy
{
    public class CancelException : Exception
    {
        public override string Message
        {
            get { return "Transfer was canceled."; }
        }

        public override string ToString()
        {
            return Message;
        }
    }
}
