// Part of the stand-in for the Microsoft Avro library (Microsoft.Hadoop.Avro), which no registry here
// serves: the Avro record schema of a [DataContract] type, built from its [DataMember] properties, and
// the conversion of its objects to and from Apache.Avro's generic records.
// Guid is stored as a string, DateTime as a long of ticks, a Nullable<> or [NullableSchema] member as
// a union with null.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Avro;
using Avro.Generic;
using Newtonsoft.Json.Linq;

namespace Microsoft.Hadoop.Avro.Container
{
    internal sealed class DataContractSchema
    {
        private static readonly ConcurrentDictionary<Type, DataContractSchema> Schemas = new ConcurrentDictionary<Type, DataContractSchema>();

        private static readonly Dictionary<Type, string> PrimitiveTypes = new Dictionary<Type, string>
        {
            { typeof(bool), "boolean" },
            { typeof(int), "int" },
            { typeof(long), "long" },
            { typeof(float), "float" },
            { typeof(double), "double" },
            { typeof(string), "string" },
            { typeof(byte[]), "bytes" },
            { typeof(Guid), "string" },
            { typeof(DateTime), "long" },
        };

        private readonly Type type;
        private readonly List<KeyValuePair<string, PropertyInfo>> members;

        private DataContractSchema(Type type)
        {
            DataContractAttribute contract = type.GetCustomAttribute<DataContractAttribute>();
            if (contract == null)
            {
                throw new SerializationException($"Type '{type}' is not a [DataContract].");
            }

            this.type = type;
            this.members = type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Select(p => new { Property = p, Member = p.GetCustomAttribute<DataMemberAttribute>() })
                .Where(m => m.Member != null)
                .OrderBy(m => m.Member.Order)
                .Select(m => new KeyValuePair<string, PropertyInfo>(m.Member.Name ?? m.Property.Name, m.Property))
                .ToList();

            JArray fields = new JArray(this.members.Select(m => new JObject
            {
                { "name", m.Key },
                { "type", FieldType(m.Value) },
            }));
            JObject record = new JObject
            {
                { "type", "record" },
                { "name", contract.Name ?? type.Name },
                { "namespace", type.Namespace },
                { "fields", fields },
            };
            this.Schema = (RecordSchema)global::Avro.Schema.Parse(record.ToString());
        }

        public RecordSchema Schema { get; }

        public static DataContractSchema For(Type type)
        {
            return Schemas.GetOrAdd(type, t => new DataContractSchema(t));
        }

        private static JToken FieldType(PropertyInfo property)
        {
            Type underlying = Nullable.GetUnderlyingType(property.PropertyType);
            Type valueType = underlying ?? property.PropertyType;
            if (!PrimitiveTypes.TryGetValue(valueType, out string avroType))
            {
                throw new SerializationException($"Data member '{property.Name}' has type '{valueType}', which has no Avro mapping.");
            }

            bool nullable = underlying != null || property.GetCustomAttribute<NullableSchemaAttribute>() != null;
            return nullable ? (JToken)new JArray("null", avroType) : avroType;
        }

        public GenericRecord ToRecord(object item)
        {
            GenericRecord record = new GenericRecord(this.Schema);
            foreach (KeyValuePair<string, PropertyInfo> member in this.members)
            {
                object value = member.Value.GetValue(item);
                if (value is Guid guid)
                {
                    value = guid.ToString();
                }
                else if (value is DateTime time)
                {
                    value = time.Ticks;
                }

                record.Add(member.Key, value);
            }

            return record;
        }

        public object FromRecord(GenericRecord record)
        {
            object item = Activator.CreateInstance(this.type, true);
            foreach (KeyValuePair<string, PropertyInfo> member in this.members)
            {
                if (!record.TryGetValue(member.Key, out object value))
                {
                    continue;
                }

                Type valueType = Nullable.GetUnderlyingType(member.Value.PropertyType) ?? member.Value.PropertyType;
                if (value != null && valueType == typeof(Guid))
                {
                    value = Guid.Parse((string)value);
                }
                else if (value != null && valueType == typeof(DateTime))
                {
                    value = new DateTime((long)value);
                }

                member.Value.SetValue(item, value);
            }

            return item;
        }
    }
}
