/*
 * Groups enemies that share a category and derives a numeric sort key from that category. Category
 * and Mode come from the first member, so reading them on an empty group throws.
 */
using System;
using System.Collections.ObjectModel;
using EoWCompanion.Core.Extensions;
using EoWCompanion.Core.Resources;
using System.Linq;
using System.Text;

namespace EoWCompanion.Core.Model.Data
{
    public class EnemyGroup : ObservableCollection<Enemy>
    {
        public string Category => this.First().Category;

        public uint CategoryOrder
        {
            get
            {
                if (Category == AppResources.DB_ENEMIES_OTHER_CATEGORY)
                {
                    return uint.MaxValue;
                }

                // On a little-endian machine, reversing the first four UTF-8 bytes makes the
                // number follow their order, so a category starting "Be" gets a smaller value than
                // one starting "Bo". The other-category resource text maps to uint.MaxValue so it
                // sorts last.
                var categoryBytes = Encoding.UTF8.GetBytes(Category).SubArray(0, 4).Reverse().ToArray();
                return BitConverter.ToUInt32(categoryBytes, 0);
            }
        }

        public string Mode => this.First().Mode;
    }
}
