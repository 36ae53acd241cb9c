/*
 * Repository contract for ImageEntry records, adding a first-match lookup that takes an Expression
 * rather than a Func.
 */
using EoWCompanion.Core.Model.Data;
using System;
using System.Linq.Expressions;

namespace EoWCompanion.Core.Repositories
{
    public interface IImageDatabaseRepository : IDatabaseRepository<ImageEntry>
    {
        ImageEntry GetFirstMatchingEntry(Expression<Func<ImageEntry, bool>> predExpr);
    }
}
