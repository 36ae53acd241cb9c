/*
 * Messenger message carrying an error text and an optional Exception, which is null when the
 * sender supplies none.
 */
using System;
using MvvmCross.Plugin.Messenger;

namespace EoWCompanion.Core.Model.Messages
{
    public class ErrorMessage : MvxMessage
    {
        public string Message { get; }

        public Exception Exception { get; }

        public ErrorMessage(object sender, string message, Exception exception = null) : base(sender)
        {
            Exception = exception;
            Message = message;
        }
    }
}
