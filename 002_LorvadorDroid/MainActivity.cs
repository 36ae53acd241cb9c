using Android.App;
using Android.OS;

using EoWCompanion.Core;

using MvvmCross.Forms.Platforms.Android.Views;

using Plugin.CurrentActivity;

namespace EoWCompanion.Droid
{
    [Activity(Label = "EoW Companion", MainLauncher = true)]
    public class MainActivity : MvxFormsAppCompatActivity<Setup, MvxApp, FormsApp>
    {
        protected override void OnCreate(Bundle bundle)
        {
            CrossCurrentActivity.Current.Init(this, bundle);
            base.OnCreate(bundle);
        }
    }
}
