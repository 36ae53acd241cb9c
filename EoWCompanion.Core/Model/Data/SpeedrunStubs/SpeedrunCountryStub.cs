/*
 * JSON shape of a player's country, holding its code and names.
 */
namespace EoWCompanion.Core.Model.Data.SpeedrunStubs
{
  using Newtonsoft.Json;

  public class SpeedrunCountryStub
  {
    [JsonProperty("code")]
    public string Code { get; set; }
    [JsonProperty("names")]
    public SpeedrunNamesStub Names { get; set; }
  }
}
