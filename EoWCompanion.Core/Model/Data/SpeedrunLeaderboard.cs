/*
 * Converts a deserialized leaderboard stub into the flat leaderboard model, making one
 * SpeedrunEntry per placement in Runs and keeping their order.
 */
namespace EoWCompanion.Core.Model.Data
{
  using System;
  using System.Collections.Generic;
  using System.Linq;

  using EoWCompanion.Core.Model.Data.SpeedrunStubs;

  public class SpeedrunLeaderboard
  {
    public string Name { get; set; }
    public SpeedrunEntry[] Entries { get; set; }

    internal static SpeedrunLeaderboard LoadFromLeaderboardStub(SpeedrunLeaderboardStub stub)
    {
      var result = new SpeedrunLeaderboard();
      result.Name = stub.Name;
      var list = new List<SpeedrunEntry>();
      foreach (var run in stub.Runs)
      {
        var entry = new SpeedrunEntry();
        entry.ID = run.Run.ID;
        // A place of zero or below is shown as "-", otherwise the number as text.
        entry.Place = run.Place <= 0 ? "-" : run.Place.ToString();
        entry.PlayerName = run.Run.Players?.FirstOrDefault()?.Names?.International;
        // Only the first player is read; the country code is cut at the first '/', '\\', space or
        // ':', so "us/ca" becomes "us".
        entry.PlayerRegion = run.Run.Players?.FirstOrDefault()?.Location?.Country?.Code?.Split(new[] { '/', '\\', ' ', ':' }, StringSplitOptions.RemoveEmptyEntries).First();
        entry.RunDate = run.Run.Date?.ToShortDateString();
        entry.Submitted = run.Run.Submitted;
        // PrimaryTime is in seconds: 90.5 s times 10,000,000 ticks per second gives 905,000,000
        // ticks, which is 1:30.5.
        entry.Time = TimeSpan.FromTicks(Convert.ToInt64(run.Run.Times.PrimaryTime * TimeSpan.TicksPerSecond));
        entry.Platform = run.Run.System?.Platform?.Name;
        entry.Emulated = run.Run.System?.Emulated ?? false;
        // The three region names map to short codes; an unknown or missing region leaves
        // PlatformRegion unset.
        switch (run.Run.System?.Region?.Name)
        {
          case "EUR / PAL":
            entry.PlatformRegion = "eu";
            break;
          case "USA / NTSC":
            entry.PlatformRegion = "us";
            break;
          case "JPN / NTSC":
            entry.PlatformRegion = "jp";
            break;
        }
        entry.Video = run.Run.Videos?.Links?.FirstOrDefault()?.Uri;
        entry.AdditionalData = run.Run.Values.ToArray();
        list.Add(entry);
      }
      result.Entries = list.ToArray();
      return result;
    }
  }
}
