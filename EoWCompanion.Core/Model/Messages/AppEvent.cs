/*
 * Messenger payload naming which OccuredEvent happened, with an optional RelevantProperty string
 * that stays null when the sender omits it. Both values are fixed by the constructor.
 */
using EoWCompanion.Core.Model.Data;
using MvvmCross.Plugin.Messenger;

namespace EoWCompanion.Core.Model.Messages
{
    public class AppEvent : MvxMessage
    {
        /// <summary>
        /// Members are numbered by position, so inserting one shifts the values of all that follow.
        /// </summary>
        public enum OccuredEvent
        {
            UnlocksChanged,
            RemoveAds,
            ProgressChanged,
            EchoProgressChanged,
            AutomatonProgressChanged,
            SmoothieRecipeProgressChanged,
            AmiiboChanged,
            UserMarkersChanged,
            PushDataChanged,
            DownloadedMapsChanged,
            MigrationCompleted
        }

        public OccuredEvent Event { get; }

        public string RelevantProperty { get; }

        public AppEvent(object sender, OccuredEvent e, string relevantProperty = null) : base(sender)
        {
            Event = e;
            RelevantProperty = relevantProperty;
        }
    }
}
