/*
 * Holds one map filter's state: its key, order and flags, the allowed values of a special filter,
 * and a current value. Setting the current value raises change notifications for both the value
 * and its index, so controls bound to either stay in step. The display name and the value labels
 * are looked up in app resources under MapFilterEntry_ prefixes, and fall back to the raw key or
 * value.
 */
using System;
using System.Linq;
using EoWCompanion.Core.Resources;
using MvvmCross.ViewModels;

namespace EoWCompanion.Core.Model.Data
{
    public class MapFilterEntry : MvxNotifyPropertyChanged
    {
        private object _currentValue;

        public string Key { get; set; }

        public bool IsSpecial { get; set; }

        public bool IsMapFiltered { get; set; }

        public int EntryOrder { get; set; }

        public string[] PossibleValues { get; set; }

        /// <summary>
        /// bool for a filter that is on or off, one of <see cref="PossibleValues"/> for a special filter
        /// </summary>
        public object CurrentValue
        {
            get => _currentValue;
            set
            {
                if (Equals(_currentValue, value))
                {
                    return;
                }
                _currentValue = value;
                RaisePropertyChanged();
                RaisePropertyChanged(nameof(CurrentValueIndex));
            }
        }

        public int CurrentValueIndex
        {
            // Compares the value's string form with PossibleValues, so text that is not listed, or
            // a null value, gives -1; e.g. values {"a","b"} with current "b" give 1.
            get => PossibleValues == null ? -1 : Array.IndexOf(PossibleValues, CurrentValue?.ToString());
            set
            {
                // Out-of-range indices, such as -1, are ignored, so the current value is left
                // unchanged.
                if (PossibleValues != null && value >= 0 && value < PossibleValues.Length)
                {
                    CurrentValue = PossibleValues[value];
                }
            }
        }

        /// <summary>
        /// If no resource string exists for the key, the key itself is used.
        /// </summary>
        public string Name => AppResources.ResourceManager.GetString("MapFilterEntry_" + Key, AppResources.Culture) ?? Key;

        public string Icon => Key + ".png";

        public string[] TranslatedValues => PossibleValues?
            .Select(v => AppResources.ResourceManager.GetString("MapFilterEntry_" + Key + "_" + v, AppResources.Culture) ?? v)
            .ToArray();
    }
}
