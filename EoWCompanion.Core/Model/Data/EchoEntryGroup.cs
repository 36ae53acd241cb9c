/*
 * Groups echo entries by the first entry's Type, so an empty group throws. TypeLocalized reads the
 * resource EchoEntryGroup_{Type}.
 */
using EoWCompanion.Core.Resources;
using System.Linq;

namespace EoWCompanion.Core.Model.Data
{
    public class EchoEntryGroup : ProgressBaseGroup<EchoEntry>
    {
        public string Type => this.First().Type;

        public string TypeLocalized => AppResources.ResourceManager.GetString($"EchoEntryGroup_{Type}");
    }
}
