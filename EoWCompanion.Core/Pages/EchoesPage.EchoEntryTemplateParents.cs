namespace EoWCompanion.Core.Pages
{
    public partial class EchoPage
    {
        private sealed partial class EchoEntryTemplate
        {
            // the objects the template is loaded within: its DataTemplate and the page
            internal object[] parentValues;
        }
    }
}
