// Stand-in for MvvmCross.Forms' Android classes: the setup of a Forms app on Android and the activity that runs the start.
using Android.OS;
using MvvmCross.Forms.Core;
using MvvmCross.Forms.Platforms.Android.Core;
using MvvmCross.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace MvvmCross.Forms.Platforms.Android.Core
{
	public class MvxFormsAndroidSetup<TApplication, TFormsApplication> : MvxFormsSetup<TApplication, TFormsApplication>
		where TApplication : class, IMvxApplication, new()
		where TFormsApplication : Application, new()
	{
	}
}

namespace MvvmCross.Forms.Platforms.Android.Views
{
	// On create: Forms.Init with this activity, the setup (container, presenter, app, Forms application),
	// the Forms application shown, then the app start.
	public class MvxFormsAppCompatActivity<TSetup, TApplication, TFormsApplication> : FormsAppCompatActivity
		where TSetup : MvxFormsAndroidSetup<TApplication, TFormsApplication>, new()
		where TApplication : class, IMvxApplication, new()
		where TFormsApplication : Application, new()
	{
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			Xamarin.Forms.Forms.Init(this, bundle);
			var setup = new TSetup();
			setup.Initialize();
			LoadApplication(setup.FormsApplication);
			if (Mvx.IoCProvider.TryResolve<IMvxAppStart>(out var start))
				start.Start();
		}
	}
}
