// The soft keyboard: the device types into entries directly, so no keyboard is ever shown and there is nothing to observe.
using System;

using EoWCompanion.Core.DependencyServices;

[assembly: Xamarin.Forms.Dependency(typeof(EoWCompanion.Droid.DependencyServices.KeyboardService))]

namespace EoWCompanion.Droid.DependencyServices
{
    /// <summary>
    /// Event handlers are never stored, so none of these events ever fires. IsVisible is always
    /// false.
    /// </summary>
    public class KeyboardService : IKeyboardService
    {
        public Boolean IsVisible => false;

        public event EventHandler IsVisibleChanged
        {
            add { }
            remove { }
        }

        public event EventHandler IsShown
        {
            add { }
            remove { }
        }

        public event EventHandler IsHidden
        {
            add { }
            remove { }
        }

        public void StartObserving()
        {
        }

        public void StopObserving()
        {
        }
    }
}
