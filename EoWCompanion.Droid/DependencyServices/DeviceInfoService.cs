// The margins pages keep free of the phone's notch and bars: Android lays pages out below the status bar and above the navigation bar, so none.
using System;

using EoWCompanion.Core.Services;

using Xamarin.Forms;

[assembly: Dependency(typeof(EoWCompanion.Droid.DependencyServices.DeviceInfoService))]

namespace EoWCompanion.Droid.DependencyServices
{
    public class DeviceInfoService : IDeviceInfoService
    {
        // The phone stays upright: the margins never change.
        public event EventHandler DeviceMarginsChanged
        {
            add { }
            remove { }
        }

        /// <summary>
        /// Zero on all four sides. The margin event never fires because its handlers are not kept.
        /// </summary>
        public Thickness GetDeviceMargins()
        {
            return new Thickness(0);
        }
    }
}
