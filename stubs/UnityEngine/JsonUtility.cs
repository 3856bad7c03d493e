// Stand-in for Unity's JsonUtility: Unity's rules (public and [SerializeField] fields of
// [Serializable] types, no properties, no dictionaries), with the JSON work handed to Newtonsoft.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        class UnityRules : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                return SerializationRules.Fields(objectType).Where(f => !typeof(Object).IsAssignableFrom(f.FieldType)).Cast<MemberInfo>().ToList();
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                property.Readable = property.Writable = true;
                return property;
            }

            protected override JsonContract CreateContract(Type objectType)
            {
                if (objectType.IsPrimitive || objectType == typeof(string) || objectType.IsEnum || objectType.IsArray
                    || (objectType.IsGenericType && objectType.GetGenericTypeDefinition() == typeof(List<>)))
                    return base.CreateContract(objectType);
                return CreateObjectContract(objectType);
            }
        }

        /// <summary>A value that does not fit its field's type leaves the field as it was.</summary>
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new UnityRules(),
            ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
            Error = (sender, args) => args.ErrorContext.Handled = true,
        };

        /// <summary>Malformed JSON throws, as Unity's does.</summary>
        public static T FromJson<T>(string json) { return JToken.Parse(json).ToObject<T>(JsonSerializer.Create(settings)); }

        public static string ToJson(object obj) { return JsonConvert.SerializeObject(obj, settings); }
    }
}
