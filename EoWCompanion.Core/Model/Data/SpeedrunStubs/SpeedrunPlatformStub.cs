/*
 * JSON shape of a platform with its ID, display name and release value, kept as a string.
 */
namespace EoWCompanion.Core.Model.Data.SpeedrunStubs
{
  using Newtonsoft.Json;

  public class SpeedrunPlatformStub
  {
    [JsonProperty("id")]
    public string ID { get; set; }
    [JsonProperty("name")]
    public string Name { get; set; }
    [JsonProperty("released")]
    public string Released { get; set; }
  }
}
