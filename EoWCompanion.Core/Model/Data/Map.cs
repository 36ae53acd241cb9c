/*
 * Maps one row of the "maps" table to a map definition: start view, rotation, neighbouring level
 * keys and an optional JSON extension. Extension deserializes ExtensionJson with
 * MapExtensionJsonConverter into a target map, a target position and a tree of conditions.
 * Conditions are evaluated against IAppSettings. MultipleCondition combines its children by
 * operation, while MapEntryCondition looks up a done flag in the progress JSON for the active mode
 * and save slot.
 */
using Newtonsoft.Json;
using SQLite;
using System.Collections.ObjectModel;
using System.Linq;
using EoWCompanion.Core.Helpers;
using EoWCompanion.Core.Model.Settings;

namespace EoWCompanion.Core.Model.Data
{
    [Table("maps")]
    public class Map : BaseModel
    {
        #region Properties
        
        [Column("type")]
        public string Type { get; set; }

        [Column("key")]
        public string Key { get; set; }

        [Column("file")]
        public string File { get; set; }

        [Column("level")]
        public int Level { get; set; }
        
        [Column("mode")]
        public string Mode { get; set; }

        [Column("tag")]
        public string Tag { get; set; }

        [Column("start_longitude")]
        public double StartLongitude { get; set; }

        [Column("start_latitude")]
        public double StartLatitude { get; set; }

        [Column("start_resolution")]
        public double StartResolution { get; set; }

        [Column("rotation")]
        public double Rotation { get; set; }

        [Column("level_down")]
        public string LevelDown { get; set; }

        [Column("level_up")]
        public string LevelUp { get; set; }

        [Column("extension")]
        public string ExtensionJson { get; set; }

        [Column("primary")]
        public bool Primary { get; set; }

        #endregion


        
        [Ignore]
        [JsonIgnore]
        public MapExtension Extension
        {
            get
            {
                // A null or empty string gives null. Every access builds a new object, so changes
                // made to a returned extension are not kept.
                return string.IsNullOrEmpty(ExtensionJson) ? null : JsonConvert.DeserializeObject<MapExtension>(ExtensionJson, new MapExtensionJsonConverter());
            }
        }

        
        public string Color { get; set; }
    
          
        #region Nested Types

        public class MapExtension
        {
            public string TargetMap { get; set; }
            public MapSettings.Position TargetPosition { get; set; }
            public MultipleCondition Condition { get; set; }
        }

        public abstract class Condition
        {
            /// <summary>
            /// Returns a fixed string per subclass, such as MultipleCondition or MapEntryCondition.
            /// </summary>
            public abstract string Identifier { get; }
            public abstract bool IsValid(IAppSettings settings);
        }

        public enum ConditionOperation
        {
            None,
            And,
            Or
        }

        public class MultipleCondition : Condition
        {
            public override string Identifier => "MultipleCondition";

            public ConditionOperation Operation { get; set; }
            public Collection<Condition> Children { get; set; }

            public MultipleCondition()
            {
                Children = new Collection<Condition>();
            }

            /// <summary>
            /// And needs every child to be valid and is true when there are no children. Or needs
            /// at least one valid child and is false when there are none.
            /// </summary>
            public override bool IsValid(IAppSettings settings)
            {
                switch (Operation)
                {
                    case ConditionOperation.And:
                        return Children.All(e=>e.IsValid(settings));
                    case ConditionOperation.Or:
                        return Children.Any(e => e.IsValid(settings));
                    default:
                        // With no operation set, a single child decides the result, no children
                        // counts as valid, and two or more children give false.
                        if (Children.Count == 1)
                        {
                            return Children[0].IsValid(settings);
                        }

                        return Children.Count == 0;
                }
            }
        }

        public class MapEntryCondition : Condition
        {
            public override string Identifier => "MapEntryCondition";

            public string EntryKey { get; set; }
            public bool ExpectedDoneValue { get; set; }

            public override bool IsValid(IAppSettings settings)
            {
                if (!string.IsNullOrEmpty(settings.Progress))
                {
                    // The progress JSON nests the mode name, then the save slot number, then the
                    // entry key, which maps to a done flag.
                    var progressData = JsonConvert.DeserializeObject<System.Collections.Generic.IDictionary<string, System.Collections.Generic.IDictionary<int, System.Collections.Generic.IDictionary<string, bool>>>>(settings.Progress);
                    
                    if (progressData != null && progressData.ContainsKey(settings.ActiveMode) && progressData[settings.ActiveMode].ContainsKey(settings.ActiveSaveSlot))
                    {
                        // A missing entry key gives false whatever ExpectedDoneValue is, so
                        // expecting false does not match an entry that was never recorded.
                        return progressData[settings.ActiveMode][settings.ActiveSaveSlot].ContainsKey(EntryKey) && progressData[settings.ActiveMode][settings.ActiveSaveSlot][EntryKey] == ExpectedDoneValue;
                    }
                }
                // Reached when there is no progress text, or when the active mode or slot has no
                // data.
                return false;
            }
        }

        #endregion
    }
}
