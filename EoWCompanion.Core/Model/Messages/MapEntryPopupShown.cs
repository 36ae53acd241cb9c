/*
 * Messenger message carrying the MapEntry whose popup was shown, fixed together with the sender at
 * construction.
 */
using EoWCompanion.Core.Model.Data;
using MvvmCross.Plugin.Messenger;

namespace EoWCompanion.Core.Model.Messages
{
    public class MapEntryPopupShown : MvxMessage
    {
        public MapEntry Entry { get; }

        public MapEntryPopupShown(object sender, MapEntry entry) : base(sender)
        {
            Entry = entry;
        }
    }
}
