/*
 * JSON shape of a run's times. Each timing method arrives as seconds in a double, and a matching
 * TimeSpan property is computed on every read.
 */
namespace EoWCompanion.Core.Model.Data.SpeedrunStubs
{
  using System;
  using Newtonsoft.Json;

  public class SpeedrunTimeStub
  {
    [JsonProperty("primary_t")]
    public double PrimaryTime { get; set; }
    [JsonIgnore]
    public TimeSpan Primary { get { return TimeSpan.FromTicks(Convert.ToInt64(this.PrimaryTime * TimeSpan.TicksPerSecond)); } }
    [JsonProperty("realtime_t")]
    public double RealtimeTime { get; set; }
    [JsonIgnore]
    public TimeSpan Realtime { get { return TimeSpan.FromTicks(Convert.ToInt64(this.RealtimeTime * TimeSpan.TicksPerSecond)); } }
    [JsonProperty("realtime_noloads_t")]
    public double RealtimeNoLoadsTime { get; set; }
    [JsonIgnore]
    public TimeSpan RealtimeNoLoads { get { return TimeSpan.FromTicks(Convert.ToInt64(this.RealtimeNoLoadsTime * TimeSpan.TicksPerSecond)); } }
    [JsonProperty("ingame_t")]
    public double InGameTime { get; set; }
    [JsonIgnore]
    public TimeSpan InGame { get { return TimeSpan.FromTicks(Convert.ToInt64(this.InGameTime * TimeSpan.TicksPerSecond)); } }
  }
}
