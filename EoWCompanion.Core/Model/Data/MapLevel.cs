/*
 * Immutable pair of a source string and a selected flag, both fixed by the constructor.
 */
namespace EoWCompanion.Core.Model.Data
{
    public class MapLevel
    {
        public string Source { get; }

        public bool Selected { get; }

        public MapLevel(string source, bool selected)
        {
            this.Source = source;
            this.Selected = selected;
        }
    }
}
