/*
 * Lists tips and tricks from their database repository, sorted ascending by name, and turns off
 * progress dialog generation.
 */
using System.Collections.Generic;
using System.Linq;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Model.Settings;
using EoWCompanion.Core.Repositories;
using EoWCompanion.Core.ViewModels.Base;

namespace EoWCompanion.Core.ViewModels
{
    public class TipsAndTricksViewModel : SearchableRepositoryDataViewModel<TipsAndTricks>
    {
        protected override bool shouldGenerateProgressDialog => false;

        public TipsAndTricksViewModel(IAppSettings appSettings, ITipsAndTricksDatabaseRepository databaseRepository)
            : base(appSettings, databaseRepository)
        {
        }

        protected override IOrderedEnumerable<TipsAndTricks> OrderData(IEnumerable<TipsAndTricks> data)
        {
            return data.OrderBy(d => d.Name);
        }
    }
}
