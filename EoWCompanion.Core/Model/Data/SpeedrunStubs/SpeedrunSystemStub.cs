/*
 * JSON shape of a run's system. Platform and region arrive as IDs; the serializer skips the
 * Platform and Region objects, so they stay null unless assigned.
 */
namespace EoWCompanion.Core.Model.Data.SpeedrunStubs
{
  using Newtonsoft.Json;

  public class SpeedrunSystemStub
  {
    [JsonProperty("platform")]
    public string PlatformID { get; set; }
    [JsonIgnore]
    public SpeedrunPlatformStub Platform { get; set; }
    [JsonProperty("emulated")]
    public bool Emulated { get; set; }
    [JsonProperty("region")]
    public string RegionID { get; set; }
    [JsonIgnore]
    public SpeedrunRegionStub Region { get; set; }
  }
}
