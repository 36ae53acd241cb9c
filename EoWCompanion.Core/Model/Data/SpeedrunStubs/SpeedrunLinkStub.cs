/*
 * JSON shape of a single link, holding only its URI.
 */
namespace EoWCompanion.Core.Model.Data.SpeedrunStubs
{
  using Newtonsoft.Json;

  public class SpeedrunLinkStub
  {
    [JsonProperty("uri")]
    public string Uri { get; set; }
  }
}
