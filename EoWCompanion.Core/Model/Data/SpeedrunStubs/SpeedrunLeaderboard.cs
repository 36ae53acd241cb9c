/*
 * JSON shape of a leaderboard's category and placed runs; the serializer skips Name.
 */
namespace EoWCompanion.Core.Model.Data.SpeedrunStubs
{
  using Newtonsoft.Json;

  public class SpeedrunLeaderboardStub
  {
    [JsonProperty("category")]
    public string ID { get; set; }
    [JsonIgnore]
    public string Name { get; set; }
    [JsonProperty("runs")]
    public SpeedrunRunPlacementStub[] Runs { get; set; }
  }
}
