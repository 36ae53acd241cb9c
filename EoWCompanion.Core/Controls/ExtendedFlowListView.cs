using DLToolkit.Forms.Controls;

namespace EoWCompanion.Core.Controls
{
    /// <summary>
    /// The app's flow list view (items in columns); the pages use only FlowListView's members.
    /// </summary>
    public class ExtendedFlowListView : FlowListView
    {
    }
}
