using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace RenviLia.Json
{
    public class Vector3Converter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return typeof(Vector3) == objectType;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Reads back the x, y and z that WriteJson writes.
            var jo = JObject.Load(reader);
            return new Vector3((float)jo["x"], (float)jo["y"], (float)jo["z"]);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Only the x, y and z fields are written.
            var v = (Vector3)value;
            var item = new JObject
            {
                { "x", v.x },
                { "y", v.y },
                { "z", v.z }
            };
            item.WriteTo(writer);
        }
    }
}
