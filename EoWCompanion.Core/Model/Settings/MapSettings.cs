/*
 * Holds map view state in memory and converts it to and from one JSON object with the keys
 * LastUsedOverworld, AvailableMaps, Filter and Positions. The constructor creates empty
 * collections, Load refills them from a JSON string, and Save writes them back. Load replaces
 * collection contents rather than merging, and it drops or bounds the positions it reads.
 */
using EoWCompanion.Core.Helpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using Xamarin.Forms.Internals;

namespace EoWCompanion.Core.Model.Settings
{
    public class MapSettings
    {
        /// <summary>
        /// The last used overworld
        /// </summary>
        public string LastUsedOverworld { get; set; }

        /// <summary>
        /// The available maps (overworld and dungeons)
        /// </summary>
        public List<string> AvailableMaps { get; set; }

        /// <summary>
        /// The filter
        /// </summary>
        public SafeDictionary<string, object> Filter { get; set; }

        /// <summary>
        /// Dictionary the positions of the maps
        /// </summary>
        public SafeDictionary<string, Position> Positions { get; set; }

        public MapSettings()
        {
            AvailableMaps = new List<string>();
            Filter = new SafeDictionary<string, object>();
            Positions = new SafeDictionary<string, Position>();
        }

        /// <summary>
        /// JObject.Parse throws on text that is not a JSON object. A missing LastUsedOverworld key
        /// keeps the current value. The collections are cleared first, so a missing key leaves them
        /// empty.
        /// </summary>
        public void Load(string data)
        {
            var settings = JObject.Parse(data);

            if (settings.ContainsKey(nameof(LastUsedOverworld)))
            {
                // A JSON null becomes an empty string here, because ToString on a null JValue
                // returns "". Save writes null for an unset overworld, so a round trip turns null
                // into "".
                LastUsedOverworld = settings[nameof(LastUsedOverworld)].ToString();
            }

            AvailableMaps.Clear();
            if (settings.ContainsKey(nameof(AvailableMaps)))
            {
                foreach (var m in JsonConvert.DeserializeObject<string[]>(settings[nameof(AvailableMaps)].ToString()))
                {
                    AvailableMaps.Add(m);
                }
            }

            Filter.Clear();
            if (settings.ContainsKey(nameof(Filter)))
            {
                // Values are deserialized as object, so whole numbers come back as long (a stored
                // 5 becomes long 5) and nested values come back as JObject or JArray.
                foreach (var item in JsonConvert.DeserializeObject<Dictionary<string, object>>(settings[nameof(Filter)].ToString()))
                {
                    Filter.Add(item.Key, item.Value);
                }
            }

            Positions.Clear();
            if (settings.ContainsKey(nameof(Positions)))
            {
                var positions = JsonConvert.DeserializeObject<Dictionary<string, Position>>(settings[nameof(Positions)].ToString());
                foreach (var item in positions)
                {
                    var position = item.Value;

                    // An entry with NaN or an infinity in any of the three values is dropped
                    // entirely, because NaN compares false against any bound.
                    if (double.IsInfinity(position.Latitude) ||
                        double.IsNaN(position.Latitude) ||
                        double.IsInfinity(position.Longitude) ||
                        double.IsNaN(position.Longitude) ||
                        double.IsInfinity(position.Resolution) ||
                        double.IsNaN(position.Resolution)) continue;

                    // The deserialized Position is changed in place through Clamp, using ±19000000
                    // for longitude and latitude and 2500 to 78000 for resolution, before it is
                    // stored.
                    position.Longitude = position.Longitude.Clamp(-19000000, 19000000);
                    position.Latitude = position.Latitude.Clamp(-19000000, 19000000);
                    position.Resolution = position.Resolution.Clamp(2500, 78000);

                    Positions.Add(item.Key, position);
                }
            }
        }

        public string Save()
        {
            // Each value is serialized and parsed back into a JToken, so the JObject holds
            // structured JSON rather than quoted strings. ToString then yields indented text.
            var settings = new JObject
            {
                [nameof(LastUsedOverworld)] = JToken.Parse(JsonConvert.SerializeObject(LastUsedOverworld)),
                [nameof(AvailableMaps)] = JToken.Parse(JsonConvert.SerializeObject(AvailableMaps)),
                [nameof(Filter)] = JToken.Parse(JsonConvert.SerializeObject(Filter)),
                [nameof(Positions)] = JToken.Parse(JsonConvert.SerializeObject(Positions))
            };

            return settings.ToString();
        }

        public class Position
        {
            public double Longitude { get; set; }

            public double Latitude { get; set; }

            public double Resolution { get; set; }

            public Position NewInstance()
            {
                return new Position { Longitude = Longitude, Latitude = Latitude, Resolution = Resolution };
            }
        }
    }
}
