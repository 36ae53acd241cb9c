/*
 * Messenger message carrying the shown Map, fixed together with the sender at construction.
 */
using EoWCompanion.Core.Model.Data;
using MvvmCross.Plugin.Messenger;

namespace EoWCompanion.Core.Model.Messages
{
    public class DungeonMapShown : MvxMessage
    {
        public Map Map { get; }

        public DungeonMapShown(object sender, Map map) : base(sender)
        {
            Map = map;
        }
    }
}
