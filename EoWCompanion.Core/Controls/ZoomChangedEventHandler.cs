/*
 * Event delegate carrying the sender and a zoom value as a double.
 */
using System;

namespace EoWCompanion.Core.Controls
{
    public delegate void ZoomChangedEventHandler(Object sender, Double zoom);
}
