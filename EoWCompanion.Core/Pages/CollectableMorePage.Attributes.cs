using System;

using EoWCompanion.Core.Helpers;
using EoWCompanion.Core.Models;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using EoWCompanion.Core.ViewModels;
using EoWCompanion.Core.Services;

namespace EoWCompanion.Core.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxTabbedPagePresentation(WrapInNavigationPage = false, Position = TabbedPosition.Tab)]
    public partial class CollectableMorePage : MvxContentPage<CollectableMoreViewModel>, IDisposable
    {
    }
}
