/*
 * Holds one point on a map as a row of the map_entries table. A row carries its map, type, mode
 * and coordinates, plus keys for the name, description, region and extra text. Those keys become
 * display text through GetResourceText unless the entry is user generated, in which case they are
 * shown as stored. Each setter returns early when the new value equals the current one. Otherwise
 * it raises change notifications for its own property and for the derived properties that read it.
 * Edits to the name or description also set IsDirty until ClearIsDirty is called, and
 * GetFilterRelevantContent joins the readable fields into one block of text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using EoWCompanion.Core.Resources;
using Newtonsoft.Json;
using SQLite;

namespace EoWCompanion.Core.Model.Data
{
    [Table("map_entries")]
    public class MapEntry : ProgressBaseModel, IModeFiltered
    {
        /// <summary>
        /// Raw key; the Region getter returns its looked-up text, while the setter compares and
        /// stores the key itself.
        /// </summary>
        private string _region;
        /// <summary>
        /// Raw key behind ExtraData, which is passed through GetResourceText on read.
        /// </summary>
        private string _extraData;
        private string _descriptionKey;
        private string _map;
        private string _mapGroup;
        private string _type;
        private string _mode;
        private string _image;
        private double _longitude;
        private double _latitude;
        /// <summary>
        /// JSON object of string pairs that AdditionalData renders as HTML on every read.
        /// </summary>
        private string _additionalDataJson;
        private string _mapFilterRule;
        private string _guide;
        private bool _isUserGenerated;
        /// <summary>
        /// Backs IsActive, which is excluded from both the table and JSON, so it lives only in
        /// memory.
        /// </summary>
        private bool _isActive;

        /// <summary>
        /// Stored description value: a resource key for built-in entries or the literal text for
        /// user-generated ones. Changing it also raises Description and ShortDescription, because
        /// both getters read it.
        /// </summary>
        [JsonIgnore]
        public string DescriptionKey
        {
            get { return _descriptionKey; }
            protected set {
                if (string.Equals(_descriptionKey, value, StringComparison.Ordinal))
                    return;
                _descriptionKey = value;
                Notify(nameof(Description));
                Notify(nameof(ShortDescription));
                Notify(nameof(DescriptionKey));
            }
        }

        [Column("map")]
        public string Map
        {
            get { return _map; }
            set
            {
                if (string.Equals(_map, value, StringComparison.Ordinal))
                    return;
                _map = value;
                Notify(nameof(Map));
            }
        }

        [Column("map_group")]
        [JsonIgnore]
        public string MapGroup
        {
            get { return _mapGroup; }
            set
            {
                if (string.Equals(_mapGroup, value, StringComparison.Ordinal))
                    return;
                _mapGroup = value;
                Notify(nameof(MapGroup));
            }
        }

        [Column("type")]
        public string Type
        {
            get { return _type; }
            set
            {
                if (string.Equals(_type, value, StringComparison.Ordinal))
                    return;
                _type = value;
                // MapIcon is built from Type, so it is raised here as well.
                Notify(nameof(MapIcon));
                Notify(nameof(Type));
            }
        }

        [Column("mode")]
        public string Mode
        {
            get { return _mode; }
            set
            {
                if (string.Equals(_mode, value, StringComparison.Ordinal))
                    return;
                _mode = value;
                Notify(nameof(Mode));
            }
        }

        /// <summary>
        /// Icon key gets "_done" appended once IsDone is true, so type "shrine" becomes
        /// "shrine_done".
        /// </summary>
        [Ignore]
        [JsonIgnore]
        public string MapIcon => IsDone ? Type + "_done" : Type;

        [Column("name")]
        public string Name
        {
            // User-generated entries show NameKey as typed; others pass it through
            // GetResourceText.
            get { return IsUserGenerated ? NameKey : GetResourceText(NameKey); }
            set
            {
                // Compares against the displayed name rather than NameKey, so assigning the text
                // already shown does nothing. Any other value is written straight into NameKey and
                // marks the entry dirty.
                if (string.Equals(Name, value, StringComparison.Ordinal))
                    return;
                NameKey = value;
                IsDirty = true;
                Notify(nameof(DisplayName));
                Notify(nameof(ShortName));
                Notify(nameof(Name));
            }
        }

        [JsonIgnore]
        public string DisplayName
        {
            // Keys starting with "DB_" resolve through Name. Any other key is looked up as
            // "MapName_" plus the key, so key "Forge" reads resource "MapName_Forge", which is
            // null when that resource is missing.
            get { return NameKey.StartsWith("DB_") ? Name : AppResources.ResourceManager.GetString("MapName_" + NameKey); }
        }

        [Column("region")]
        [JsonIgnore]
        public string Region
        {
            get { return GetResourceText(_region); }
            set
            {
                if (string.Equals(_region, value, StringComparison.Ordinal))
                    return;
                _region = value;
                Notify(nameof(HasRegion));
                Notify(nameof(Region));
            }
        }

        [Column("description")]
        public string Description
        {
            get { return IsUserGenerated ? DescriptionKey : GetResourceText(DescriptionKey); }
            set
            {
                // Same pattern as Name: compared against the displayed text and stored directly as
                // DescriptionKey, which also sets IsDirty.
                if (string.Equals(Description, value, StringComparison.Ordinal))
                    return;

                DescriptionKey = value;
                IsDirty = true;
                Notify(nameof(ShortDescription));
                Notify(nameof(Description));
            }
        }

        [JsonIgnore]
        public string ShortName
        {
            get
            {
                // Caps the name at 32 characters, so a 40-character name yields its first 32;
                // null, empty or shorter names come back unchanged.
                return string.IsNullOrEmpty(Name) || Name.Length <= 32
                    ? Name
                    : Name.Substring(0, 32);
            }
            set
            {
                // Writes go through Name, so a new short name replaces the whole name and marks
                // the entry dirty.
                if (string.Equals(ShortName, value, StringComparison.Ordinal))
                    return;

                Name = value;
                Notify(nameof(ShortName));
            }
        }

        [JsonIgnore]
        public string ShortDescription
        {
            get
            {
                // Caps the description at 192 characters; a 300-character text yields its first
                // 192.
                return string.IsNullOrEmpty(Description) || Description.Length <= 192
                    ? Description
                    : Description.Substring(0, 192);
            }
            set
            {
                // Writes go through Description, so the full description is replaced and the entry
                // is marked dirty.
                if (string.Equals(ShortDescription, value, StringComparison.Ordinal))
                    return;

                Description = value;
                Notify(nameof(ShortDescription));
            }
        }

        [Column("image")]
        [JsonIgnore]
        public string Image
        {
            get { return _image; }
            set
            {
                if (string.Equals(_image, value, StringComparison.Ordinal))
                    return;
                _image = value;
                Notify(nameof(Image));
            }
        }

        [Column("longitude")]
        public double Longitude
        {
            get { return _longitude; }
            set
            {
                // Exact comparison, so any change in value, however small, raises a notification.
                if (_longitude == value)
                    return;
                _longitude = value;
                Notify(nameof(Longitude));
            }
        }

        [Column("latitude")]
        public double Latitude
        {
            get { return _latitude; }
            set
            {
                if (_latitude == value)
                    return;
                _latitude = value;
                Notify(nameof(Latitude));
            }
        }

        [Column("additional_data")]
        public string AdditionalDataJson
        {
            get { return _additionalDataJson; }
            set
            {
                if (string.Equals(_additionalDataJson, value, StringComparison.Ordinal))
                    return;
                _additionalDataJson = value;
                // HasAdditionalData and AdditionalData are both derived from this JSON text, so
                // both are raised.
                Notify(nameof(HasAdditionalData));
                Notify(nameof(AdditionalData));
                Notify(nameof(AdditionalDataJson));
            }
        }

        [JsonIgnore]
        public bool HasAdditionalData
        {
            get { return !string.IsNullOrEmpty(AdditionalDataJson); }
        }

        [JsonIgnore]
        public string ExtraData
        {
            get { return GetResourceText(_extraData); }
            set
            {
                if (string.Equals(_extraData, value, StringComparison.Ordinal))
                    return;
                _extraData = value;
                Notify(nameof(ExtraData));
            }
        }

        [JsonIgnore]
        public string AdditionalData
        {
            get {
                // Null or empty JSON is returned as it is, without parsing.
                if (string.IsNullOrEmpty(AdditionalDataJson))
                    return AdditionalDataJson;

                // The JSON is parsed again on every read, as a flat object whose keys and values
                // are strings.
                var dict = JsonConvert.DeserializeObject<Dictionary<string, string>>(AdditionalDataJson);
                return string.Join("<br />", dict.Select(p =>
                {
                    // Each key and value is translated, falling back to the raw text when the
                    // lookup is blank. Pairs are joined by "<br />", so {"a":"b"} with no
                    // translations gives "<b>a:</b> b".
                    var key = GetResourceText(p.Key);
                    var value = GetResourceText(p.Value);
                    if (string.IsNullOrWhiteSpace(key)) key = p.Key;
                    if (string.IsNullOrWhiteSpace(value)) value = p.Value;
                    return "<b>" + key + ":</b> " + value;
                }
                ));
            }
        }

        [Column("map_filter_rule")]
        [JsonIgnore]
        public string MapFilterRule
        {
            get { return _mapFilterRule; }
            set
            {
                if (string.Equals(_mapFilterRule, value, StringComparison.Ordinal))
                    return;
                _mapFilterRule = value;
                Notify(nameof(MapFilterRule));
            }
        }

        [Column("guide")]
        [JsonIgnore]
        public string Guide
        {
            get { return _guide; }
            set
            {
                if (string.Equals(_guide, value, StringComparison.Ordinal))
                    return;
                _guide = value;
                Notify(nameof(Guide));
            }
        }

        /// <summary>
        /// Tested on the translated region, so a key whose lookup gives null or empty counts as no
        /// region.
        /// </summary>
        [JsonIgnore]
        public bool HasRegion => !string.IsNullOrEmpty(Region);

        public bool IsUserGenerated
        {
            get { return _isUserGenerated; }
            set
            {
                if (_isUserGenerated == value)
                    return;
                // Switching this flag changes whether Name and Description show raw or translated
                // text, so they and every form derived from them are raised.
                _isUserGenerated = value;
                Notify(nameof(Name));
                Notify(nameof(DisplayName));
                Notify(nameof(ShortName));
                Notify(nameof(Description));
                Notify(nameof(ShortDescription));
                Notify(nameof(IsUserGenerated));
            }
        }

        /// <summary>
        /// Not stored or serialized. The Name and Description setters set it, and so do ShortName
        /// and ShortDescription, which write through them; within this class only ClearIsDirty
        /// resets it.
        /// </summary>
        [JsonIgnore]
        [Ignore] public bool IsDirty { get; private set; }

        [JsonIgnore]
        [Ignore]
        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                if (_isActive == value)
                    return;
                _isActive = value;
                Notify(nameof(IsActive));
            }
        }

        public void ClearIsDirty()
        {
            if(IsDirty)
                IsDirty = false;
        }

        /// <summary>
        /// Writes one line per field in a fixed order, including the rendered additional data with
        /// its HTML tags. A missing resource or null field still yields an empty line, because
        /// AppendLine with null writes only the break. With repeatName, the name is appended a
        /// second time at the end.
        /// </summary>
        protected override string GetFilterRelevantContent(bool repeatName)
        {
            var builder = new StringBuilder();
            builder.AppendLine(Name);
            builder.AppendLine(AppResources.ResourceManager.GetString("MapName_" + Map));
            builder.AppendLine(AppResources.ResourceManager.GetString("ActiveMode_" + Mode + "_Name"));
            builder.AppendLine(Type);
            builder.AppendLine(Region);
            builder.AppendLine(Description);
            builder.AppendLine(AdditionalData);
            builder.AppendLine(ExtraData);
            if(repeatName)
                builder.AppendLine(Name);
            return builder.ToString();
        }
    }
}
