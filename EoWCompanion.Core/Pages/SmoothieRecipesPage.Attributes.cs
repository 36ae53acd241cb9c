using System;
using Acr.UserDialogs;
using EoWCompanion.Core.BL;
using EoWCompanion.Core.Controls;
using EoWCompanion.Core.Converters;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Model.Indexing;
using EoWCompanion.Core.Services.Eow;
using EoWCompanion.Core.Services.Settings;
using EoWCompanion.Core.ViewModels;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using NLog;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.SecureStorage;
using Device = Xamarin.Forms.Device;

namespace EoWCompanion.Core.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxMasterDetailPagePresentation(MasterDetailPosition.Detail, Position = MasterDetailPosition.Detail, WrapInNavigationPage = true)]
    public partial class SmoothiesRecipePage : MvxContentPage<SmoothieRecipesViewModel>, IDisposable
    {

    }
}
