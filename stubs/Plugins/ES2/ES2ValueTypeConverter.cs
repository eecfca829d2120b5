// Stand-in for Easy Save 2's typed values: a number, enum or date held in an object-typed member
// (object, object[], List<object>, a dictionary of objects) is written with its type, so it reads
// back as the same type rather than as JSON's long, double or string.
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

internal class ES2ValueTypeConverter : JsonConverter
{
    internal static readonly ES2ValueTypeConverter Instance = new ES2ValueTypeConverter();

    public override bool CanConvert(Type objectType)
    {
        return objectType == typeof(object);
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
        if (value == null || !IsTypedValue(value.GetType()))
        {
            serializer.Serialize(writer, value, typeof(object));
            return;
        }
        writer.WriteStartObject();
        writer.WritePropertyName("$valuetype");
        writer.WriteValue(value.GetType().AssemblyQualifiedName);
        writer.WritePropertyName("value");
        serializer.Serialize(writer, value);
        writer.WriteEndObject();
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        JToken token = JToken.Load(reader);
        JObject typed = token as JObject;
        if (typed != null && typed["$valuetype"] != null)
        {
            return typed["value"].ToObject(ES2Data.FindType((string)typed["$valuetype"]), serializer);
        }
        return token.ToObject(typeof(object), serializer);
    }

    private static bool IsTypedValue(Type t)
    {
        return t != typeof(string) && (t.IsPrimitive || t.IsEnum || t == typeof(decimal) || t == typeof(DateTime) || t == typeof(TimeSpan));
    }
}
