/*
 * Holds one keyed on/off filter switch that notifies bindings through MvvmCross when it changes.
 * Key and Value serialize under the JSON names "key" and "value", but Header is JsonIgnore, so a
 * restored entry has no header until one is assigned. Each setter returns early on an unchanged
 * value, so no notification is raised in that case.
 */
using Newtonsoft.Json;
using MvvmCross.ViewModels;
using System.Runtime.CompilerServices;

namespace EoWCompanion.Core.Model.Data
{
    public class GroupFilterEntry : MvxNotifyPropertyChanged
    {
        #region Attributes

        private string key;
        private bool value;
        private IGroupHeader header;

        #endregion

        #region Properties

        [JsonProperty("key")]
        public string Key
        {
            get => key;
            set
            {
                if (string.Equals(key, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                key = value;
                RaisePropertyChanged();
            }
        }

        [JsonProperty("value")]
        public bool Value
        {
            get => value;
            set
            {
                if (this.value == value)
                {
                    return;
                }
                this.value = value;
                RaisePropertyChanged();
            }
        }

        [JsonIgnore]
        public IGroupHeader Header
        {
            get => header;
            set
            {
                // Uses object.Equals, which means reference equality unless the header type
                // overrides Equals.
                if (Equals(header, value))
                {
                    return;
                }
                header = value;
                RaisePropertyChanged();
            }
        }

        #endregion
    }
}
