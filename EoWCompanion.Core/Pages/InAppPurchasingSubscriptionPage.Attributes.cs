using EoWCompanion.Core.ViewModels;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Xamarin.Forms.Xaml;

namespace EoWCompanion.Core.Pages
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  [MvxTabbedPagePresentation(TabbedPosition.Tab, WrapInNavigationPage = false)]
  public partial class InAppPurchasingSubscriptionPage : MvxContentPage<InAppPurchasingSubscriptionViewModel> {
  }
}
