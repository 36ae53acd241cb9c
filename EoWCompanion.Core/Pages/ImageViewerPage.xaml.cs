/*
 * Shows the image viewer modally without a navigation page wrapper; it only loads its compiled
 * layout.
 */
using EoWCompanion.Core.ViewModels;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Xamarin.Forms.Xaml;

namespace EoWCompanion.Core.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxModalPresentation(WrapInNavigationPage = false)]
    public partial class ImageViewerPage : MvxContentPage<ImageViewerViewModel>
    {
        public ImageViewerPage()
        {
            InitializeComponent();
        }
    }
}
