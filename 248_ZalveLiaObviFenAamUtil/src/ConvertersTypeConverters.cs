using System;
using ZalveLia.ObviFen.ComponentModel.TypeConverters;

namespace ZalveLia.ObviFen.Aam.Util
{
    public static partial class Converters
    {
        /// <summary>
        /// Property-grid converter of a read/write access attribute: offers the values that the
        /// element's type-value provider allows.
        /// </summary>
        public class AcfReadWriteAccessConverter : ContextualEnumConverter
        {
            public AcfReadWriteAccessConverter(Type type)
                : base(type)
            {
            }
        }

        /// <summary>
        /// Property-grid converter of a variable kind (direction): offers the kinds that the
        /// element's type-value provider allows.
        /// </summary>
        public class AcfVariableKindConverter : ContextualEnumConverter
        {
            public AcfVariableKindConverter(Type type)
                : base(type)
            {
            }
        }
    }
}
