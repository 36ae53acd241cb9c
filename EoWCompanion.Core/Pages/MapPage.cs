using System;
using MvvmCross.Forms.Views;
using EoWCompanion.Core.ViewModels;

namespace EoWCompanion.Core.Pages
{
    public partial class MapPage : MvxContentPage<MapViewModel>, IDisposable
    {
        
    }
}
