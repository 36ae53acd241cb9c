using System;
using Xamarin.Forms;

namespace EoWCompanion.Core.Services
{
    public interface IDeviceInfoService
    {
        /// <summary>
        /// Raised when the safe-area margins change (rotation, notch, navigation bar)
        /// </summary>
        event EventHandler DeviceMarginsChanged;

        /// <summary>
        /// Current safe-area margins; read them again after DeviceMarginsChanged fires.
        /// </summary>
        Thickness GetDeviceMargins();
    }
}
