/*
 * Reads Map.Condition values from JSON: it loads each object, picks a concrete class from its
 * "Identifier", and lets the serializer fill in the rest. Writing is refused.
 */
namespace EoWCompanion.Core.Helpers
{
  using System;
  using Newtonsoft.Json;
  using Newtonsoft.Json.Linq;
  using EoWCompanion.Core.Model.Data;

  // Reads the conditions of Map.MapExtension: the "Identifier" of each one names its class.
  public class MapExtensionJsonConverter : JsonConverter
  {
    /// <summary>
    /// With CanWrite false, Json.NET serializes conditions with its default writer and never calls
    /// WriteJson.
    /// </summary>
    public override bool CanWrite => false;

    public override bool CanConvert(Type objectType)
    {
      // Matches Map.Condition and every subclass, so properties typed as a subclass also come
      // here.
      return typeof(Map.Condition).IsAssignableFrom(objectType);
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
      if (reader.TokenType == JsonToken.Null)
      {
        return null;
      }

      var json = JObject.Load(reader);
      Map.Condition condition;
      switch (json.Value<string>("Identifier"))
      {
        case "MapEntryCondition":
          condition = new Map.MapEntryCondition();
          break;
        // Any other Identifier, including a missing one, becomes a MultipleCondition.
        default:
          condition = new Map.MultipleCondition();
          break;
      }

      // Populating the new instance, rather than deserializing it again, avoids re-entering this
      // converter for the same object.
      serializer.Populate(json.CreateReader(), condition);
      return condition;
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
      throw new NotSupportedException();
    }
  }
}
