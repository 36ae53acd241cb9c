/*
 * Loads this page's XAML markup at runtime and assigns its named grid and checkbox to fields, for
 * a page presented as a detail page wrapped in navigation.
 */
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using EoWCompanion.Core.ViewModels;
using MvvmCross.Commands;
using EoWCompanion.Translations;
using EoWCompanion.Core.Code.Extensions;

namespace EoWCompanion.Core.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxMasterDetailPagePresentation(position:MasterDetailPosition.Detail, WrapInNavigationPage = true, Position = MasterDetailPosition.Detail)]
    public partial class InAppPurchasingPage : MvxContentPage<InAppPurchasingViewModel>
	{
		private void __InitComponentRuntime()
		{
			// Must run before the lookups below, because the named elements exist only once the
			// markup is loaded.
			Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(InAppPurchasingPage));
			// The name strings must match the x:Name values in the markup.
			ContentGrid = this.FindByName<Grid>("ContentGrid");
			SponsorCheckbox = this.FindByName<CheckBox>("SponsorCheckbox");
		}
	}
}
