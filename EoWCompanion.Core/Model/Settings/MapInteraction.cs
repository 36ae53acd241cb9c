/*
 * Lists gestures as bit flags (1, 2, 4), so a setting can combine any of them.
 */
using System;

namespace EoWCompanion.Core.Model.Settings
{
    [Flags]
    public enum MapInteraction
    {
        SingleTap = 1,
        DoubleTap = 2,
        LongTap = 4
    }
}
