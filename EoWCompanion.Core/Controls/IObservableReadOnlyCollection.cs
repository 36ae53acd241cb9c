/*
 * Read-only, covariant collection contract with an indexer and a count that raises
 * collection-changed notifications for observers.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace EoWCompanion.Core.Controls
{
    public interface IObservableReadOnlyCollection<out T> : IEnumerable<T>, INotifyCollectionChanged
    {
        T this[int i] { get; }
        Int32 Count { get; }
    }
}
