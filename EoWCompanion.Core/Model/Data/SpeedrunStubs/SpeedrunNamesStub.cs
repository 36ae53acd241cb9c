/*
 * JSON shape of a name given in international and Japanese forms.
 */
namespace EoWCompanion.Core.Model.Data.SpeedrunStubs
{
  using Newtonsoft.Json;

  public class SpeedrunNamesStub
  {
    [JsonProperty("international")]
    public string International { get; set; }
    [JsonProperty("japanese")]
    public string Japanese { get; set; }
  }
}
