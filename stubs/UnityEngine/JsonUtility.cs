// Stand-in for UnityEngine (the Unity engine): JSON of an object's public and [SerializeField] fields (no properties).
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    /// <summary>
    /// ToJson writes public fields through System.Text.Json and drops properties; unlike Unity, it
    /// leaves out private [SerializeField] fields, while FromJsonOverwrite sets any named field,
    /// private or not.
    /// </summary>
    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            return obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), s_options);
        }

        /// <summary>Sets the fields named in the JSON; fields it does not name keep their values.</summary>
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            using (JsonDocument document = JsonDocument.Parse(json))
            {
                foreach (JsonProperty property in document.RootElement.EnumerateObject())
                {
                    FieldInfo field = objectToOverwrite.GetType().GetField(property.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    if (field != null)
                    {
                        field.SetValue(objectToOverwrite, property.Value.Deserialize(field.FieldType, s_options));
                    }
                }
            }
        }

        private static readonly JsonSerializerOptions s_options = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { FieldsOnly } },
        };

        private static void FieldsOnly(JsonTypeInfo info)
        {
            if (info.Kind == JsonTypeInfoKind.Object)
            {
                for (int i = info.Properties.Count - 1; i >= 0; i--)
                {
                    if (info.Properties[i].AttributeProvider is PropertyInfo)
                    {
                        info.Properties.RemoveAt(i);
                    }
                }
            }
        }
    }
}
