/*
 * Acts as the base for searchable rows whose done state lives only in memory, kept out of both the
 * database and JSON and reported through INotifyPropertyChanged. It re-exposes the base Key under
 * the key column and JSON name.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using SQLite;

namespace EoWCompanion.Core.Model.Data
{
    public abstract class ProgressBaseModel : SearchableDefaultBaseModel, INotifyPropertyChanged
    {
        private bool _isDone;

        public event PropertyChangedEventHandler PropertyChanged;

        // map entries and map lines repeat their keys, so unlike the base this key is not unique
        [Column("key")]
        [JsonProperty("key")]
        public new string Key
        {
            get { return base.Key; }
            set { base.Key = value; }
        }

        [Ignore]
        [JsonIgnore]
        public bool IsDone
        {
            get { return _isDone; }
            set
            {
                // Returning on an unchanged value keeps bound views from getting redundant
                // notifications.
                if (_isDone == value)
                    return;
                _isDone = value;
                Notify(nameof(IsDone));
            }
        }

        protected void Notify(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Derived setters can call this without a name, because the compiler supplies the calling
        /// member's name.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            Notify(propertyName);
        }
    }
}
