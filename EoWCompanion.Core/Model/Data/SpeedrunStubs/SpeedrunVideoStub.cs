/*
 * JSON shape of a run's videos; the leaderboard keeps the first link.
 */
namespace EoWCompanion.Core.Model.Data.SpeedrunStubs
{
  using Newtonsoft.Json;

  public class SpeedrunVideoStub
  {
    [JsonProperty("links")]
    public SpeedrunLinkStub[] Links { get; set; }
  }
}
