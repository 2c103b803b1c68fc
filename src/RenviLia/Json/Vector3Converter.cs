using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace RenviLia.Json
{
    public class Vector3Converter : JsonConverter
    {
        /// <summary>
        /// Write-only: with CanRead false, Json.NET reads Vector3 through its default handling.
        /// </summary>
        public override bool CanRead => false;

        public override bool CanConvert(Type objectType)
        {
            return typeof(Vector3) == objectType;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            throw new InvalidOperationException("Unnecessary because CanRead is false.");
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
