/*
 * Base Newtonsoft.Json converter for any type assignable to T. It loads the JSON object, lets the
 * subclass's Create choose a concrete instance from its fields, and then fills that instance from
 * the same JSON. Writing throws NotSupportedException.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Norrivio.Xsb.Utils
{
    /// <summary>
    /// Базовый конвертер для преобразования полиморфных объектов (например из JSON)
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class AbstractJsonConverter<T> : JsonConverter
    {
        abstract protected T Create(Type objectType, JObject jObject);

        public override bool CanConvert(Type objectType)
        {
            return typeof(T).IsAssignableFrom(objectType);
        }

        public override object? ReadJson(JsonReader reader, Type objectType, object? existingValue, JsonSerializer serializer)
        {
            // A JSON null returns null without calling Create.
            if (reader.TokenType == JsonToken.Null)
                return null;
            var jObject = JObject.Load(reader);
            var target = Create(objectType, jObject);
            // The serializer fills the instance Create chose instead of constructing the declared
            // base type itself.
            serializer.Populate(jObject.CreateReader(), target);
            return target;
        }

        public override void WriteJson(JsonWriter writer, object? value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        protected static bool FieldExists(JObject jObject, string name, JTokenType type)
        {
            return jObject.TryGetValue(name, out var token) && token.Type == type;
        }
    }
}
