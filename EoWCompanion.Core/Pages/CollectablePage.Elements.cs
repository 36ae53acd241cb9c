/*
 * Holds references to the collectable page's list, summary grid, ad area and two popups, each
 * popup with a frame, a scroll view and a close button, for its other partial code.
 */
using EoWCompanion.Core.Controls;
using Xamarin.Forms;

namespace EoWCompanion.Core.Pages
{
    // The named elements that the code-built InitializeComponent creates.
    public partial class CollectablePage
    {
        private ExtendedFlowListView DataListView;
        private Grid ChecklistSummaryGrid;
        private Grid AdMobGrid;
        private AdMobView AdMobView;
        private Frame PopupFrame;
        private ScrollView PopupScrollView;
        private CommandGrid PopupCloseButton;
        private Frame SettingsPopupFrame;
        private ScrollView FilterPopupScrollView;
        private CommandGrid SettingsPopupCloseButton;
    }
}
