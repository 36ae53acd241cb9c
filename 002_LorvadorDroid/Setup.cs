using EoWCompanion.Core;

using MvvmCross.Forms.Platforms.Android.Core;

namespace EoWCompanion.Droid
{
    public class Setup : MvxFormsAndroidSetup<MvxApp, FormsApp>
    {
    }
}
