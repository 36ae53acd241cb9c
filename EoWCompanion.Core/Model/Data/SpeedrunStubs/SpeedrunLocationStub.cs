/*
 * JSON shape of a player's location, which wraps only the country.
 */
namespace EoWCompanion.Core.Model.Data.SpeedrunStubs
{
  using Newtonsoft.Json;

  public class SpeedrunLocationStub
  {
    [JsonProperty("country")]
    public SpeedrunCountryStub Country { get; set; }
  }
}
