/*
 * Keeps a list of PushData as a JSON array in a single storage file. It has no in-memory copy:
 * every method resolves the path through ICoreService and reads the whole file again. Add, remove
 * and modify each deserialize the array, change a list copy and rewrite the full file. They
 * publish a PushDataChanged AppEvent through the MvvmCross messenger only when they actually
 * write.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Model.Messages;
using MvvmCross.Plugin.Messenger;
using Newtonsoft.Json;

namespace EoWCompanion.Core.Repositories
{
  public class PushDataFileRepository : IPushDataFileRepository
  {
    private const string FILE_NAME = "push_data.json";

    private readonly ICoreService _coreService;
    private readonly IMvxMessenger _messenger;

    public PushDataFileRepository(ICoreService coreService, IMvxMessenger messenger)
    {
      _coreService = coreService;
      _messenger = messenger;
    }

    /// <summary>
    /// A missing file counts as an empty list rather than an error.
    /// </summary>
    public PushData[] GetAll()
    {
      if (File.Exists(_coreService.GetStorageFilePath(FILE_NAME)))
      {
        return JsonConvert.DeserializeObject<PushData[]>(File.ReadAllText(_coreService.GetStorageFilePath(FILE_NAME)));
      }

      return new PushData[0];
    }

    /// <summary>
    /// Deserializes the entire file just to count it, so it costs as much as GetAll.
    /// </summary>
    public int Count()
      => GetAll().Length;

    /// <summary>
    /// Creates the file on first use; duplicates are not checked, so adding an item whose UniqueID
    /// already exists stores it twice.
    /// </summary>
    public void AddData(PushData data)
    {
      var list = new List<PushData>();

      if (File.Exists(_coreService.GetStorageFilePath(FILE_NAME)))
      {
        var data_json = File.ReadAllText(_coreService.GetStorageFilePath(FILE_NAME));
        var obj = JsonConvert.DeserializeObject<PushData[]>(data_json);
        list.AddRange(obj);
      }

      list.Add(data);
      var content = JsonConvert.SerializeObject(list.ToArray());
      File.WriteAllText(_coreService.GetStorageFilePath(FILE_NAME), content);

      _messenger.Publish(new AppEvent(this, AppEvent.OccuredEvent.PushDataChanged));
    }

    /// <summary>
    /// Matches on UniqueID, not reference, and removes only the first match; if the file is missing
    /// or nothing matches, nothing is written and no event is sent.
    /// </summary>
    public void RemoveData(PushData data)
    {
      if (File.Exists(_coreService.GetStorageFilePath(FILE_NAME)))
      {
        var list = new List<PushData>();
        var data_json = File.ReadAllText(_coreService.GetStorageFilePath(FILE_NAME));
        var obj = JsonConvert.DeserializeObject<PushData[]>(data_json);
        list.AddRange(obj);

        var existing = list.FirstOrDefault(d => d.UniqueID == data.UniqueID);

        if (existing != null && list.Remove(existing))
        {
          var content = JsonConvert.SerializeObject(list.ToArray());
          File.WriteAllText(_coreService.GetStorageFilePath(FILE_NAME), content);

          _messenger.Publish(new AppEvent(this, AppEvent.OccuredEvent.PushDataChanged));
        }
      }
    }

    /// <summary>
    /// Replaces by removing the old entry and appending the new one, so the modified item moves to
    /// the end of the array.
    /// </summary>
    public void ModifyData(PushData data)
    {
      if (File.Exists(_coreService.GetStorageFilePath(FILE_NAME)))
      {
        var list = new List<PushData>();
        var data_json = File.ReadAllText(_coreService.GetStorageFilePath(FILE_NAME));
        var obj = JsonConvert.DeserializeObject<PushData[]>(data_json);
        list.AddRange(obj);

        var existing = list.FirstOrDefault(d => d.UniqueID == data.UniqueID);

        // If no entry has this UniqueID the data is not added, so ModifyData never creates new
        // entries.
        if (existing != null && list.Remove(existing))
        {
          list.Add(data);
          var content = JsonConvert.SerializeObject(list.ToArray());
          File.WriteAllText(_coreService.GetStorageFilePath(FILE_NAME), content);

          _messenger.Publish(new AppEvent(this, AppEvent.OccuredEvent.PushDataChanged));
        }
      }
    }
  }
}
