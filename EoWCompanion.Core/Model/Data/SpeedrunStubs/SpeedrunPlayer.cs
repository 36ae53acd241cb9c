/*
 * JSON shape of one player: an ID, names, a location and link objects for several streaming and
 * social services. Leaderboard conversion takes the international name and the country code from
 * the first player.
 */
namespace EoWCompanion.Core.Model.Data.SpeedrunStubs
{
  using Newtonsoft.Json;

  public class SpeedrunPlayerStub
  {
    [JsonProperty("id")]
    public string ID { get; set; }
    [JsonProperty("names")]
    public SpeedrunNamesStub Names { get; set; }
    [JsonProperty("location")]
    public SpeedrunLocationStub Location { get; set; }
    [JsonProperty("twitch")]
    public SpeedrunLinkStub Twitch { get; set; }
    [JsonProperty("hitbox")]
    public SpeedrunLinkStub Hitbox { get; set; }
    [JsonProperty("youtube")]
    public SpeedrunLinkStub YouTube { get; set; }
    [JsonProperty("twitter")]
    public SpeedrunLinkStub Twitter { get; set; }
    [JsonProperty("speedrunslive")]
    public SpeedrunLinkStub SpeedrunsLive { get; set; }
  }
}
