using EoWCompanion.Core.Controls;
using Xamarin.Forms;

namespace EoWCompanion.Core.Pages
{
    // The named elements that the code-built InitializeComponent creates.
    public partial class UsedSoftwarePage
    {
        /// <summary>
        /// Fields so the rest of the class can reach the controls after InitializeComponent.
        /// </summary>
        private CustomTitleView CustomTitle;
        private CustomTableView ContentTable;
        private TableSection LibrariesTable;
    }
}
