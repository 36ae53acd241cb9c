/*
 * Declares the automaton page's named element fields and two template helpers that build views
 * through the page's own factory methods.
 */
using EoWCompanion.Core.Controls;
using Xamarin.Forms;

namespace EoWCompanion.Core.Pages
{
    // The named elements that the code-built InitializeComponent creates, and the loader of its entry template.
    public partial class AutomatonPage
    {
        private AutomatonPage ContentPage;
        private CustomTitleView CustomTitle;
        private ExtendedFlowListView DataListView;
        private Grid ChecklistSummaryGrid;
        private StackLayout ProgressTextStack;
        private Frame SettingsPopupFrame;
        private ScrollView FilterPopupScrollView;
        private CommandGrid SettingsPopupCloseButton;
        private Grid AdMobGrid;
        private AdMobView AdMobView;

        /// <summary>
        /// Creates content from the part template on each call; the cast requires that content to
        /// be a View.
        /// </summary>
        private View CreateAutomatonPartView()
        {
            return (View)CreateAutomatonPartTemplate().CreateContent();
        }

        /// <summary>
        /// Keeps the page as root so the template loader can call back into it.
        /// </summary>
        private sealed class EntryTemplateLoader
        {
            internal object[] parentValues;
            internal AutomatonPage root;

            internal object LoadDataTemplate()
            {
                // Delegates to the page, so root must be set before this loader runs, or the call
                // throws.
                return root.CreateAutomatonView();
            }
        }
    }
}
