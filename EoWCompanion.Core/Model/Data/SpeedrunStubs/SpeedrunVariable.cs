/*
 * JSON shapes of a speedrun variable: an ID, a name and nested values. The values object wraps a
 * dictionary from value ID to a label and rules text, so the JSON nests values inside values.
 */
namespace EoWCompanion.Core.Model.Data.SpeedrunStubs
{
  using System.Collections.Generic;

  using Newtonsoft.Json;

  public class SpeedrunVariableStub
  {
    [JsonProperty("id")]
    public string ID { get; set; }
    [JsonProperty("name")]
    public string Name { get; set; }
    [JsonProperty("values")]
    public SpeedrunVariableValuesRootStub Values { get; set; }
  }

  public class SpeedrunVariableValuesRootStub
  {
    [JsonProperty("values")]
    public Dictionary<string, SpeedrunVariableValueStub> Values { get; set; }
  }

  public class SpeedrunVariableValueStub
  {
    [JsonProperty("label")]
    public string Label { get; set; }
    [JsonProperty("rules")]
    public string Rules { get; set; }
  }
}
