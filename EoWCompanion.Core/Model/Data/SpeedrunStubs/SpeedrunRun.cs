/*
 * JSON shapes of a run and of its placement on a leaderboard. A placement pairs a rank with the
 * run. The run carries videos, players, status, dates, times, system and a dictionary of variable
 * values, and leaderboard conversion copies that dictionary into AdditionalData.
 */
namespace EoWCompanion.Core.Model.Data.SpeedrunStubs
{
  using System;
  using System.Collections.Generic;
  using Newtonsoft.Json;

  public class SpeedrunRunPlacementStub
  {
    [JsonProperty("place")]
    public int Place { get; set; }
    [JsonProperty("run")]
    public SpeedrunRunStub Run { get; set; }
  }

  public class SpeedrunRunStub
  {
    [JsonProperty("id")]
    public string ID { get; set; }
    [JsonProperty("videos")]
    public SpeedrunVideoStub Videos { get; set; }
    [JsonProperty("comment")]
    public string Comment { get; set; }
    [JsonProperty("status")]
    public SpeedrunStatusStub Status { get; set; }
    [JsonProperty("players")]
    public SpeedrunPlayerStub[] Players { get; set; }
    /// <summary>
    /// Nullable, so a missing date deserializes to null and conversion leaves RunDate null.
    /// </summary>
    [JsonProperty("date")]
    public DateTime? Date { get; set; }
    [JsonProperty("submitted")]
    public DateTime? Submitted { get; set; }
    [JsonProperty("times")]
    public SpeedrunTimeStub Times { get; set; }
    [JsonProperty("system")]
    public SpeedrunSystemStub System { get; set; }
    [JsonProperty("values")]
    public Dictionary<string, string> Values { get; set; }
  }
}
