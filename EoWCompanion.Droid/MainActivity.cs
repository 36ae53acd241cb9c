using Android.App;
using Android.OS;

using EoWCompanion.Core;
using EoWCompanion.Core.ViewModels;

using MvvmCross.Forms.Platforms.Android.Views;

using Plugin.CurrentActivity;

namespace EoWCompanion.Droid
{
    [Activity(Label = "EoW Companion", MainLauncher = true)]
    public class MainActivity : MvxFormsAppCompatActivity<Setup, MvxApp, FormsApp>
    {
        protected override void OnCreate(Bundle bundle)
        {
            // Registers this activity with the current-activity plugin before the base start-up
            // runs.
            CrossCurrentActivity.Current.Init(this, bundle);
            base.OnCreate(bundle);
        }

        // a view model that intercepts back navigation while it is dirty decides itself whether the page is left
        public override void OnBackPressed()
        {
            // When all three hold, the view model decides and system back is not called, so the
            // page stays unless it navigates.
            if (FormsApp.GetCurrentActiveViewModel() is IInterceptNavigationViewModel viewModel && viewModel.InterceptBackNavigation && viewModel.IsDirty)
                viewModel.ShouldNavigateBack();
            else
                base.OnBackPressed();
        }
    }
}
