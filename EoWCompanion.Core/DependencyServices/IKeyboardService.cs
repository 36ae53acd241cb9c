/*
 * Keyboard visibility contract: a visibility flag, three change events, and calls to start and
 * stop observing.
 */
using System;

namespace EoWCompanion.Core.DependencyServices
{
    public interface IKeyboardService
    {
        Boolean IsVisible { get; }

        event EventHandler IsVisibleChanged;
        event EventHandler IsShown;
        event EventHandler IsHidden;

        void StartObserving();
        void StopObserving();
    }
}
