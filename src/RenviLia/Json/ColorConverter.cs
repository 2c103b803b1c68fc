/*
 * Write-only Json.NET converter that emits a Color as an object with its four float channels r, g,
 * b and a. Because CanRead is false, Json.NET never calls ReadJson, so such JSON has to be read by
 * other means.
 */
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace RenviLia.Json
{
    public class ColorConverter : JsonConverter
    {
        public override bool CanRead => false;

        public override bool CanConvert(Type objectType)
        {
            return typeof(Color) == objectType;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            throw new InvalidOperationException("Unnecessary because CanRead is false.");
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var v = (Color)value;
            var item = new JObject
            {
                { "r", v.r },
                { "g", v.g },
                { "b", v.b },
                { "a", v.a }
            };
            item.WriteTo(writer);
        }
    }
}
