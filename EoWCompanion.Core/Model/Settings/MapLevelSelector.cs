/*
 * Bit flags for the level selector: icon and button bits choose what shows, and the Right bit
 * places it on the right, otherwise left.
 */
using System;

namespace EoWCompanion.Core.Model.Settings
{
    [Flags]
    public enum MapLevelSelector
    {
        None = 0,
        Icon = 1,
        Buttons = 2,
        Right = 4,
        /// <summary>
        /// The left variants equal the bare bits, because left means Right is absent.
        /// </summary>
        LeftIcon = Icon,
        LeftButtons = Buttons,
        LeftBoth = Icon | Buttons,
        RightIcon = Icon | Right,
        RightButtons = Buttons | Right,
        RightBoth = Icon | Buttons | Right
    }
}
