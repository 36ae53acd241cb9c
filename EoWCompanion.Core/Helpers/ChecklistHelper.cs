/*
 * Builds checklist content once the settings report they are initialized. It loads map entries,
 * display groups and collectable groups, then maps each display group to a list of entries. Each
 * list gathers entries from every collectable group with the same GroupKey, in TypeOrder. A map or
 * type filter can narrow these entries, and they are reduced to one per Key when the group
 * combines keys.
 */
namespace EoWCompanion.Core.Helpers
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Threading.Tasks;
  using EoWCompanion.Core.Model.Data;
  using EoWCompanion.Core.Model.Settings;
  using EoWCompanion.Core.Repositories;

  public static class ChecklistHelper
  {
    public static async Task<(MapEntry[] data, Dictionary<CollectableGroupsDisplay, List<MapEntry>>  entriesInGroupsDict)> PrepareChecklistContent(IAppSettings settings, IMapEntryDatabaseRepository mapEntryDatabaseRepository, ICollectableGroupsDisplayDatabaseRepository collectableGroupsDisplayDatabaseRepository, ICollectableGroupsDatabaseRepository collectableGroupsDatabaseRepository)
    {
      // Polls every 100 ms with no timeout, so the method does not return while initialization is
      // unfinished.
      while (!settings.AppSettingsFullyInitialized)
      {
        await Task.Delay(100);
      }

      // Sorted once by DisplayName; this array is also returned as the first tuple item.
      var entries = (await mapEntryDatabaseRepository.GetAllAsync().ConfigureAwait(false)).OrderBy(e => e.DisplayName).ToArray();
      var collectableDisplayGroups = await collectableGroupsDisplayDatabaseRepository.GetAllAsync().ConfigureAwait(false);
      var collGroups = (await collectableGroupsDatabaseRepository.GetAllAsync().ConfigureAwait(false)).ToArray();
      var displayContent = new Dictionary<CollectableGroupsDisplay, List<MapEntry>>();
      // Display groups are added in GroupOrder, then GroupKey order, each starting with an empty
      // list.
      foreach (var displayGroup in collectableDisplayGroups.OrderBy(g => g.GroupOrder).ThenBy(g => g.GroupKey))
      {
        displayContent.Add(displayGroup, new List<MapEntry>());
      }

      foreach (var groupDisplay in displayContent)
      {
        var filterValues = new List<string>();
        if (!string.IsNullOrEmpty(groupDisplay.Key.FilterValue))
        {
          // FilterValue holds alternatives separated by '|', so "A|B" gives ["A", "B"]; empty
          // pieces are dropped.
          filterValues.AddRange(groupDisplay.Key.FilterValue.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries));
        }
        foreach (var group in collGroups.Where(g => g.GroupKey == groupDisplay.Key.GroupKey).OrderBy(g => g.TypeOrder))
        {
          // By default an entry matches on type alone. A FilterBy of "map" or "type", in any case,
          // also requires the entry's Map or Type to be in filterValues. Any other FilterBy value
          // keeps the type-only match.
          Func<MapEntry, bool> shorter = (MapEntry e) => e.Type == group.Type;
          if (!string.IsNullOrEmpty(groupDisplay.Key.FilterBy))
          {
            switch(groupDisplay.Key.FilterBy?.ToLower())
            {
              case "map": shorter = (MapEntry e) => e.Type == group.Type && filterValues.Contains(e.Map); break;
              case "type": shorter = (MapEntry e) => e.Type == group.Type && filterValues.Contains(e.Type); break;
            }
          }

          if (!group.CombineKeys)
          {
            groupDisplay.Value.AddRange(entries.Where(shorter).OrderBy(e => e.Name));
          }
          else
          {
            // With combined keys only the first entry per Key in Name order is kept; two entries
            // with Key k named B and A yield just A.
            var typedEntries = entries.Where(shorter).OrderBy(e => e.Name).ToArray();
            groupDisplay.Value.AddRange(typedEntries.Select(e => e.Key).Distinct().Select(entryKey => typedEntries.First(e => e.Key == entryKey)).ToList());
          }
        }
      }

      return (entries, displayContent);
    }
  }
}
