/*
 * Groups map entries under a grouping key given at construction and derives a display title from
 * it. Map, MapGroup, Type and Mode read the first entry and fall back to MISSING for an empty
 * group. Title looks up a localized resource built from one of these values, chosen by the key.
 */
using EoWCompanion.Core.Helpers;
using System;
using System.Linq;
using System.Reflection;
using EoWCompanion.Core.Resources;

namespace EoWCompanion.Core.Model.Data
{
    public class MapEntryGroup : ProgressBaseGroup<MapEntry>
    {
        private readonly string _groupingKey;
        
        #region Properties

        public string Map => this.FirstOrDefault()?.Map ?? "MISSING";

        public string MapGroup => this.FirstOrDefault()?.MapGroup ?? "MISSING";

        public string Type => this.FirstOrDefault()?.Type ?? "MISSING";

        public string Mode => this.FirstOrDefault()?.Mode ?? "MISSING";

        public string Title
        {
            get
            {
                // The key is lowercased for these cases, so it must not be null. For example, Mode
                // normal under the key mode looks up DB_MODES_NORMAL_NAME.
                switch (_groupingKey.ToLower())
                {
                    case "type":
                        return AppResources.ResourceManager.GetString("MapEntry_" + Type + "_Type");
                    case "mode":
                        return AppResources.ResourceManager.GetString("DB_MODES_" + Mode.ToUpper() + "_NAME");
                    case "map":
                        return AppResources.ResourceManager.GetString("MapName_" + Map);
                    case "map_group":
                        return AppResources.ResourceManager.GetString("MapName_" + MapGroup);
                    case "region":
                        // Unlike the other cases, this one calls First and throws on an empty
                        // group.
                        return this.First().ExtraData;
                    default:
                        // Here the original key is checked case-sensitively. For example,
                        // property:Name reads the Name property of the first entry through
                        // reflection, and the result is null for an unknown property or a null
                        // value.
                        if (!string.IsNullOrEmpty(_groupingKey) && _groupingKey.StartsWith("property:"))
                        {
                            PropertyInfo propertyInfo = typeof(MapEntry).GetProperty(_groupingKey.Replace("property:", string.Empty));
                            if (propertyInfo == null)
                            {
                                return null;
                            }
                            object value = propertyInfo.GetValue(this.First());
                            if (value == null)
                            {
                                return null;
                            }
                            return value.ToString();
                        }
                        break;
                }
                return "MISSING: MapEntryGroup Title";
            }
        }

        #endregion

        public MapEntryGroup(string groupingKey)
        {
            _groupingKey = groupingKey;
        }
    }
}
