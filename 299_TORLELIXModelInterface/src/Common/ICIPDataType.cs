/*
 * A CIP element that holds a typed value: the value and default are strings, RealValue gives an
 * object, ValueType the .NET type, and Validate returns a string.
 */
using System;

namespace TORLELIX.ModelInterface.Common
{
    public interface ICIPDataType : ICIPElement
    {
        string TypeName { get; set; }

        string DefaultValue { get; set; }
        string Value { get; set; }

        object RealValue { get; }

        Type ValueType { get; set; }

        bool IsComposeType { get; set; }

        string Validate();

        string ExternalValidator { get; set; }

        void SetDefaultValue();
    }
}
