/*
 * Messenger message reporting a purchase result as a Success flag and a Message text, both fixed
 * by the constructor.
 */
using MvvmCross.Plugin.Messenger;

namespace EoWCompanion.Core.Model.Messages
{
    public class InAppPurchaseResponse : MvxMessage
    {
        public InAppPurchaseResponse(object sender, bool success, string message) : base(sender)
        {
            Success = success;
            Message = message;
        }

        public bool Success { get; }

        public string Message { get; }
    }
}
