/*
 * Holds one line segment on a map as a row of map_lines. A row carries its map, type and mode,
 * start and end coordinates, a bound-to-entry flag and a colour string. Each setter returns early
 * when the value is unchanged. Otherwise it raises a notification for that property alone, since
 * no property here is derived from another. GetFilterRelevantContent overrides the base to return
 * the line's readable fields as text, with fewer fields than a map entry because a line has no
 * description, region or extra data.
 */
using System;
using System.Text;
using EoWCompanion.Core.Resources;
using SQLite;

namespace EoWCompanion.Core.Model.Data
{
    [Table("map_lines")]
    public class MapLine : ProgressBaseModel, IModeFiltered
    {
        private string _map;
        private string _type;
        private double _startLongitude;
        private double _startLatitude;
        private double _endLongitude;
        private double _endLatitude;
        private string _mode;
        private bool _boundToEntry;
        /// <summary>
        /// Backs Color, the only stored property here without a Column attribute, so sqlite-net
        /// names its column after the property.
        /// </summary>
        private string _color;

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

        [Column("type")]
        public string Type
        {
            get { return _type; }
            set
            {
                if (string.Equals(_type, value, StringComparison.Ordinal))
                    return;
                _type = value;
                Notify(nameof(Type));
            }
        }

        [Column("start_long")]
        public double StartLongitude
        {
            get { return _startLongitude; }
            set
            {
                // Coordinates compare exactly, so any change in value, however small, raises a
                // notification.
                if (_startLongitude == value)
                    return;
                _startLongitude = value;
                Notify(nameof(StartLongitude));
            }
        }

        [Column("start_lat")]
        public double StartLatitude
        {
            get { return _startLatitude; }
            set
            {
                if (_startLatitude == value)
                    return;
                _startLatitude = value;
                Notify(nameof(StartLatitude));
            }
        }

        [Column("end_long")]
        public double EndLongitude
        {
            get { return _endLongitude; }
            set
            {
                if (_endLongitude == value)
                    return;
                _endLongitude = value;
                Notify(nameof(EndLongitude));
            }
        }

        [Column("end_lat")]
        public double EndLatitude
        {
            get { return _endLatitude; }
            set
            {
                if (_endLatitude == value)
                    return;
                _endLatitude = value;
                Notify(nameof(EndLatitude));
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

        [Column("bound_to_entry")]
        public bool BoundToEntry
        {
            get { return _boundToEntry; }
            set
            {
                if (_boundToEntry == value)
                    return;
                _boundToEntry = value;
                Notify(nameof(BoundToEntry));
            }
        }

        public string Color
        {
            get { return _color; }
            set
            {
                if (string.Equals(_color, value, StringComparison.Ordinal))
                    return;
                _color = value;
                Notify(nameof(Color));
            }
        }

        /// <summary>
        /// Name comes from the base class, followed by the "MapName_" resource for Map, the
        /// "ActiveMode_&lt;mode&gt;_Name" resource and the type. With repeatName, the name is
        /// appended once more. A missing resource still yields an empty line, since AppendLine with
        /// null writes only the break.
        /// </summary>
        protected override string GetFilterRelevantContent(bool repeatName)
        {
            var builder = new StringBuilder();
            builder.AppendLine(Name);
            builder.AppendLine(AppResources.ResourceManager.GetString("MapName_" + Map));
            builder.AppendLine(AppResources.ResourceManager.GetString("ActiveMode_" + Mode + "_Name"));
            builder.AppendLine(Type);
            if (repeatName)
                builder.AppendLine(Name);
            return builder.ToString();
        }
    }
}
