// Stand-in for the Microsoft Avro library's NullableSchemaAttribute (Microsoft.Hadoop.Avro), which no
// registry here serves: it marks a data member whose Avro schema is a union with null.
using System;

namespace Microsoft.Hadoop.Avro
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class NullableSchemaAttribute : Attribute
    {
    }
}
