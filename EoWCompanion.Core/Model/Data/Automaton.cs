/*
 * Models one automaton row of the automatons table as a progress item with change-notifying
 * properties. The quest, echoes and items are persisted only as key strings. The matching Quest,
 * Echoes and Items objects are not columns and stay null until something assigns them.
 * AutomatonParts merges Echoes and Items into one array on every read. GetFilterRelevantContent
 * gathers the automaton's own text plus the filter text of whichever linked objects are set.
 */
using SQLite;
using System;
using System.Linq;
using System.Text;

namespace EoWCompanion.Core.Model.Data
{
    [Table("automatons")]
    public class Automaton : ProgressBaseModel
    {
        private string _image;
        private string _description;
        private string _questKey;
        private MapEntry _quest;
        private string _echoesRequiredKeys;
        private EchoEntry[] _echoes;
        private string _itemsRequiredKeys;
        private ItemEntry[] _items;
        private int _repairCostRupee;
        private int _repairCostMonsterStone;
        private int _health;
        private int _attack;

        [Column("image")]
        public string Image
        {
            get => _image;
            set
            {
                if (string.Equals(_image, value, StringComparison.Ordinal)) return;
                _image = value;

                OnPropertyChanged(nameof(Image));
            }
        }

        [Column("description")]
        public string Description
        {
            // Stored raw and returned through GetResourceText; the setter compares against the raw
            // field.
            get => GetResourceText(_description);
            set
            {
                if (string.Equals(_description, value, StringComparison.Ordinal)) return;
                _description = value;

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// QuestKey is the persisted link and Quest its in-memory counterpart; setting one does not
        /// touch the other.
        /// </summary>
        [Column("quest")]
        public string QuestKey
        {
            get => _questKey;
            set
            {
                if (string.Equals(_questKey, value, StringComparison.Ordinal)) return;
                _questKey = value;

                OnPropertyChanged();
            }
        }

        [Ignore]
        public MapEntry Quest 
        { 
            get => _quest;
            set
            {
                if (Equals(_quest, value)) return;
                _quest = value;

                OnPropertyChanged();
            }
        }

        [Column("echoes_required")]
        public string EchoesRequiredKeys
        {
            get => _echoesRequiredKeys;
            set
            {
                if (string.Equals(_echoesRequiredKeys, value, StringComparison.Ordinal)) return;
                _echoesRequiredKeys = value;

                OnPropertyChanged();
            }
        }

        [Ignore]
        public EchoEntry[] Echoes 
        { 
            get => _echoes;
            set
            {
                // For arrays, Equals is reference equality, so a new array with identical entries
                // still counts as a change and raises notifications.
                if (Equals(_echoes, value)) return;
                _echoes = value;

                // AutomatonParts is derived from both arrays, so it is notified when either is
                // replaced. Changing elements inside an existing array raises nothing.
                OnPropertyChanged(nameof(AutomatonParts));
                OnPropertyChanged();
            }
        }

        [Column("items_required")]
        public string ItemsRequiredKeys
        {
            get => _itemsRequiredKeys;
            set
            {
                if (string.Equals(_itemsRequiredKeys, value, StringComparison.Ordinal)) return;
                _itemsRequiredKeys = value;

                OnPropertyChanged();
            }
        }

        [Ignore]
        public ItemEntry[] Items 
        {
            get => _items;
            set
            {
                if (Equals(_items, value)) return;
                _items = value;

                OnPropertyChanged(nameof(AutomatonParts));
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Never null. With both arrays set, Union joins them and drops duplicates by default
        /// equality. With one set, that array is copied, and with neither, an empty array results.
        /// For example, two echoes and three items give five parts unless some compare equal. A new
        /// array is built on each read.
        /// </summary>
        [Ignore]
        public IAutomatonPart[] AutomatonParts => Echoes != null && Items != null ? Echoes.Cast<IAutomatonPart>().Union(Items).ToArray() :
            Echoes != null ? Echoes.Cast<IAutomatonPart>().ToArray() :
            Items != null ? Items.Cast<IAutomatonPart>().ToArray() : Array.Empty<IAutomatonPart>();


        [Column("repair_cost_rupee")]
        public int RepairCostRupee 
        { 
            get => _repairCostRupee;
            set
            {
                // Plain value comparison, so assigning the same cost again raises no notification.
                if (_repairCostRupee == value) return;
                _repairCostRupee = value;

                OnPropertyChanged();
            }
        }

        [Column("repair_cost_monster_stone")]
        public int RepairCostMonsterStone 
        {
            get => _repairCostMonsterStone;
            set
            {
                if (_repairCostMonsterStone == value) return;
                _repairCostMonsterStone = value;

                OnPropertyChanged();
            }
        }

        [Column("health")]
        public int Health 
        {
            get => _health;
            set
            {
                if (_health == value) return;
                _health = value;

                OnPropertyChanged();
            }
        }

        [Column("attack")]
        public int Attack 
        {
            get => _attack;
            set
            {
                if (_attack == value) return;
                _attack = value;

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Starts with Name and Description, then adds the quest, each echo and each item via
        /// AccessFilterRelevantContent(false). Null links are skipped rather than written as empty
        /// lines. Only this method's own repeatName adds the trailing Name line.
        /// </summary>
        protected override string GetFilterRelevantContent(bool repeatName)
        {
            var content = new StringBuilder();
            content.AppendLine(Name);
            content.AppendLine(Description);

            if (Quest != null)
            {
                content.AppendLine(Quest.AccessFilterRelevantContent(false));
            }

            if(Echoes != null)
            {
                foreach (var echo in Echoes)
                {
                    content.AppendLine(echo.AccessFilterRelevantContent(false));
                }
            }

            if (Items != null)
            {
                foreach (var item in Items)
                {
                    content.AppendLine(item.AccessFilterRelevantContent(false));
                }
            }

            if (repeatName) content.AppendLine(Name);

            return content.ToString();
        }
    }
}
