/*
 * Newtonsoft.Json converter that reads bools from loosely typed JSON values and writes them back
 * as the numbers 1 or 0.
 */
namespace EoWCompanion.Core.Helpers
{
  using System;
  using Newtonsoft.Json;

  public class BooleanJsonConverter : JsonConverter
  {
    public override bool CanConvert(Type objectType)
    {
      return objectType == typeof(bool);
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
      // The raw value is made a lowercase, trimmed string, so "True", " 1" and true all give true,
      // while null, "0" or "yes" give false.
      var value = Convert.ToString(reader.Value)?.ToLower().Trim();
      if (value == "true" || value == "1")
      {
        return true;
      }
      return false;
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
      if (value is bool)
      {
        writer.WriteValue((bool)value ? 1 : 0);
      }
    }
  }
}
