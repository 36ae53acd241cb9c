using System;

using MvvmCross.Forms.Views;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Presenters;

using Xamarin.Forms.Xaml;
using EoWCompanion.Core.ViewModels;
using Plugin.Segmented.Event;

namespace EoWCompanion.Core.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    // All Pages MUST be decorated with the MasterDetailPosition so the 
    // correct presenter can present the page to the user. 
    // Position = Detail means the correct place to add UI controls is the 
    // Detail view 
    [MvxMasterDetailPagePresentation(MasterDetailPosition.Detail, WrapInNavigationPage = true)]
    public partial class EchoPage : MvxContentPage<EchoesViewModel>, IDisposable
    {
        public EchoPage()
        {
            // Builds the controls declared in this page's XAML; named elements stay null until
            // this runs, so it must come before anything that uses them.
            InitializeComponent();
        }
    }
}
