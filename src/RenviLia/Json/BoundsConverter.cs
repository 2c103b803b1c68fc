/*
 * Write-only Json.NET converter that emits a Bounds as an object with its center and its extents,
 * which are half the size. Because CanRead is false, Json.NET never calls ReadJson for this type.
 */
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace RenviLia.Json
{
    public class BoundsConverter : JsonConverter
    {
        public override bool CanRead => false;

        public override bool CanConvert(Type objectType)
        {
            return typeof(Bounds) == objectType;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            throw new InvalidOperationException("Unnecessary because CanRead is false.");
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // A separate serializer holding only Vector3Converter writes both vectors, so the
            // caller's serializer settings and converters do not apply to them.
            var vectorSerializer = new JsonSerializer();
            vectorSerializer.Converters.Add(new Vector3Converter());
            var v = (Bounds)value;
            var item = new JObject
            {
                { "center", JToken.FromObject(v.center, vectorSerializer) },
                { "extents", JToken.FromObject(v.extents, vectorSerializer) }
            };
            item.WriteTo(writer);
        }
    }
}
