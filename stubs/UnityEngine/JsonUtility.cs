// Stand-in for the Unity engine's JsonUtility: Unity's field rules, handed on to Newtonsoft.Json (no engine here).
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new UnityContractResolver(),
            ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        };

        public static string ToJson(object obj)
        {
            return obj == null ? "" : JsonConvert.SerializeObject(obj, settings);
        }

        /// <summary>
        /// Unity refuses to create MonoBehaviour or ScriptableObject types here and needs
        /// FromJsonOverwrite for them, but this stub passes any type to Newtonsoft.Json.
        /// </summary>
        public static T FromJson<T>(string json)
        {
            return string.IsNullOrEmpty(json) ? default(T) : JsonConvert.DeserializeObject<T>(json, settings);
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (!string.IsNullOrEmpty(json)) JsonConvert.PopulateObject(json, objectToOverwrite, settings);
        }

        class UnityContractResolver : DefaultContractResolver
        {
            static readonly HashSet<Type> engineBases = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(ScriptableObject) };
            static readonly JsonConverter assetConverter = new AssetConverter();

            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                var members = new List<MemberInfo>();
                var names = new HashSet<string>();
                var chain = new List<Type>();
                for (Type t = objectType; t != null && t != typeof(object) && !engineBases.Contains(t); t = t.BaseType) chain.Insert(0, t);
                foreach (Type t in chain)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)
                            && Serializable(f.FieldType) && names.Add(f.Name))
                            members.Add(f);
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                Type type = ((FieldInfo)member).FieldType;
                if (typeof(Object).IsAssignableFrom(type)) p.Converter = assetConverter;
                else if (typeof(Object).IsAssignableFrom(ElementType(type) ?? typeof(object))) p.ItemConverter = assetConverter;
                return p;
            }

            static Type ElementType(Type t)
            {
                if (t.IsArray) return t.GetElementType();
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return t.GetGenericArguments()[0];
                return null;
            }

            static bool Serializable(Type t)
            {
                if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
                Type e = ElementType(t);
                if (e != null) return ElementType(e) == null && Serializable(e);
                if (t.IsGenericType || t.IsAbstract || t.IsInterface || (t.Namespace ?? "").StartsWith("System")) return false;
                return t.IsDefined(typeof(SerializableAttribute), false);
            }
        }

        class AssetConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType) { return typeof(Object).IsAssignableFrom(objectType); }

            /// <summary>
            /// Unity writes a reference to an engine object as its instance ID, but this stub
            /// writes an object holding only its name. On reading, this stub builds a new object of
            /// the field's type with that name, or gives null for components and GameObjects.
            /// </summary>
            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                var o = (Object)value;
                if (o == null) writer.WriteNull();
                else new JObject { ["name"] = o.name }.WriteTo(writer);
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                JToken token = JToken.Load(reader);
                if (token.Type != JTokenType.Object || typeof(Component).IsAssignableFrom(objectType) || objectType == typeof(GameObject)) return null;
                var asset = (Object)Activator.CreateInstance(objectType, true);
                asset.name = (string)token["name"] ?? "";
                return asset;
            }
        }
    }
}
