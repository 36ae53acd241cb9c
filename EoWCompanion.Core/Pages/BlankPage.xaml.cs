/*
 * Shows the blank view model's page; apart from loading its compiled layout, it adds no behaviour.
 */
using EoWCompanion.Core.ViewModels;
using MvvmCross.Forms.Views;
using Xamarin.Forms.Xaml;

namespace EoWCompanion.Core.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BlankPage : MvxContentPage<BlankViewModel>
    {
        public BlankPage()
        {
            InitializeComponent();
        }
    }
}
