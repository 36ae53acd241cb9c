/*
 * Messenger message reporting a Start, Sleep or Resume status change, fixed by the constructor
 * together with the sender.
 */
using MvvmCross.Plugin.Messenger;

namespace EoWCompanion.Core.Model.Messages
{
    public class AppStatus : MvxMessage
    {
        public enum StatusChange
        {
            Start,
            Sleep,
            Resume
        }

        public StatusChange Status { get; }

        public AppStatus(object sender, StatusChange status) : base(sender)
        {
            Status = status;
        }
    }
}
