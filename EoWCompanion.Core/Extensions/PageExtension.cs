using Xamarin.Forms;

namespace EoWCompanion.Core.Extensions
{
    /// <summary>
    /// Marks a tab page that returns to its first state once the user leaves it (the view models of the "more" tab do so).
    /// </summary>
    public static class PageExtension
    {
        /// <summary>
        /// Attached, so any page can set it in XAML; false unless set, so pages don't restore by
        /// default.
        /// </summary>
        public static readonly BindableProperty RestoreToInitialStateProperty = BindableProperty.CreateAttached("RestoreToInitialState", typeof(bool), typeof(PageExtension), false);

        public static bool GetRestoreToInitialState(BindableObject page) => (bool)page.GetValue(RestoreToInitialStateProperty);

        public static void SetRestoreToInitialState(BindableObject page, bool value) => page.SetValue(RestoreToInitialStateProperty, value);
    }
}
