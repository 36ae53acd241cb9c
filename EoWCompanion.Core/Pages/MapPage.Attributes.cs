using System;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.ViewModels;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using NLog;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Geometry = NetTopologySuite.Geometries.Geometry;
using Point = Mapsui.Geometries.Point;
using GP = Xamarin.Forms.GestureElement;

namespace EoWCompanion.Core.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxMasterDetailPagePresentation(MasterDetailPosition.Detail, WrapInNavigationPage = true, Position = MasterDetailPosition.Detail)]
    public partial class MapPage : MvxContentPage<MapViewModel>, IDisposable
    {
    }
}
