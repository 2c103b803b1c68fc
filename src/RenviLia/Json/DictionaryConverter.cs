/*
 * Json.NET converter that stores generic dictionaries as a JSON array of entries instead of an
 * object, so keys of any type survive. ReadJson expects each element to be an object with Key and
 * Value members and converts both to the dictionary's generic argument types through the
 * serializer. Both Dictionary<,> and IDictionary<,> are handled.
 */
using System;
using System.Linq;
using System.Collections;
using UnityEngine;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace RenviLia.Json
{
    public class DictionaryConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            if (!objectType.IsGenericType)
                return false;

            var t = objectType.GetGenericTypeDefinition();
            return typeof(System.Collections.Generic.Dictionary<,>) == t ||
                typeof(System.Collections.Generic.IDictionary<,>) == t;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // A JSON null yields a null dictionary rather than an empty one.
            if (reader.TokenType == JsonToken.Null)
                return null;

            // An IDictionary<,> member gets a Dictionary<,> of the same arguments.
            var dict = Activator.CreateInstance(objectType.IsInterface ? typeof(System.Collections.Generic.Dictionary<,>).MakeGenericType(objectType.GetGenericArguments()) : objectType) as IDictionary;

            var arg_types = objectType.GetGenericArguments();
            var array = Newtonsoft.Json.Linq.JArray.Load(reader);
            foreach (JObject jo in array)
            {
                var key = jo["Key"].ToObject(arg_types[0], serializer);
                // On a repeated key the first value wins and the later pair is only logged.
                if (!dict.Contains(key))
                {
                    dict.Add(key, jo["Value"].ToObject(arg_types[1], serializer));
                }
                else
                {
                    Debug.LogWarningFormat("Ignore pair with repeat key: {0}", jo.ToString(Formatting.None));
                }
            }

            return dict;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var dict = value as IDictionary;
            // Passing the entries as a plain sequence makes the serializer write an array instead
            // of a JSON object.
            var array = dict.Cast<object>();
            serializer.Serialize(writer, array);
        }
    }
}
