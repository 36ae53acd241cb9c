/*
 * Adds a single lock object to the map page, which is shown as the detail pane of a master-detail
 * layout.
 */
using EoWCompanion.Core.Controls;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.ViewModels;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EoWCompanion.Core.Pages
{
    [MvxMasterDetailPagePresentation(MasterDetailPosition.Detail, true)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MapPage : MvxContentPage<MapViewModel>, System.IDisposable
    {
        /// <summary>
        /// Being static, one object is shared by every map page instance; readonly keeps the
        /// reference fixed, so anything locking on it always uses the same monitor.
        /// </summary>
        private static readonly object ButtonToggleLock = new object();
    }
}
