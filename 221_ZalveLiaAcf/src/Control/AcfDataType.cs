/*
 * Base class for data types. Each derived type reports its standard type and memory length, and
 * the public properties forward to overridable Core methods; AccessRights and InitialValue call
 * them under the SyncRoot lock. By default a type is complex when its standard type is Structure,
 * Union, Dictionary, List or Array, has read-write access, and gets a new initial value wrapping
 * 0. A private nested type backs the static Unknown placeholder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using ZalveLia.Acf.Core.Authoring;
using log4net;

namespace ZalveLia.Acf.Control
{
    /// <summary>
    ///   Defines the base class for all IEC user types.
    /// </summary>
    public abstract class AcfDataType : AcfSymbolicElement, IAcfDataType
    {
        /// <summary>
        /// Placeholder behind the static Unknown field; it keeps no data except the name passed to
        /// SetNameCore.
        /// </summary>
        private class UnknownDataType : AcfDataType
        {
            private string name;

            /// <summary>
            /// Reads as Unknown whatever is assigned, because the setter discards the value.
            /// </summary>
            public override AcfStandardDataType StandardDataType
            {
                get
                {
                    return AcfStandardDataType.Unknown;
                }
                set
                {
                }
            }

            /// <summary>
            /// The placeholder reports zero memory length.
            /// </summary>
            public override Int32 MemoryLength
            {
                get { return 0; }
            }

            protected override String GetNameCore()
            {
                return name;
            }

            protected override void SetNameCore(String newName)
            {
                this.name = newName;
            }
        }

        /// <summary>
        /// Creates an <see cref="AcfDataType"/>.
        /// </summary>
        protected AcfDataType()
            : base(AcfControlFeatures.EditDataType)
        {
        }

        /// <summary>
        /// An instance of <see cref="AcfDataType"/> that represents a user type that is not
        /// defined in the project.
        /// </summary>
        public static AcfDataType Unknown = new UnknownDataType();

        public abstract AcfStandardDataType StandardDataType { [DebuggerStepThrough] get; [DebuggerStepThrough] set; }

        public abstract Int32 MemoryLength { get; }

        /// <summary>
        /// This is not called under SyncRoot, because IsComplexType calls it directly, unlike
        /// AccessRights and InitialValue.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected virtual Boolean GetIsComplexTypeCore()
        {
            return StandardDataType == AcfStandardDataType.Structure ||
                   StandardDataType == AcfStandardDataType.Union ||
                   StandardDataType == AcfStandardDataType.Dictionary ||
                   StandardDataType == AcfStandardDataType.List ||
                   StandardDataType == AcfStandardDataType.Array;
        }

        [ExcludeFromCodeCoverage]
        protected virtual AcfReadWriteAccess GetAccessRightsCore()
        {
            return AcfReadWriteAccess.ReadWrite;
        }

        /// <summary>
        /// Each call returns a new AcfValue wrapping the boxed int 0, with no data type attached.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected virtual IAcfValue GetInitialValueCore()
        {
            return new AcfValue(0);
        }

        [ExcludeFromCodeCoverage]
        protected virtual void SetInitialValueCore()
        {
        }

        /// <summary>
        /// Null yields false. Otherwise it returns true only for Bit, Bool, IBool and BitIndicator,
        /// and false for every other standard type, including Unknown.
        /// </summary>
        public static Boolean IsBoolDataType(IAcfElementaryType dataType)
        {
            if (dataType == null) return false;
            switch (dataType.StandardDataType)
            {
                case AcfStandardDataType.Bit:
                case AcfStandardDataType.Bool:
                case AcfStandardDataType.IBool:
                case AcfStandardDataType.BitIndicator:
                    return true;
                default:
                    return false;
            }
        }

        public Boolean IsComplexType { get { return GetIsComplexTypeCore(); } }

        public virtual AcfReadWriteAccess AccessRights
        {
            get
            {
                // The lock is held while the overridable Core method runs, so overrides execute
                // under SyncRoot.
                lock (SyncRoot)
                {
                    return GetAccessRightsCore();
                }
            }
        }

        public IAcfValue InitialValue
        {
            get
            {
                lock (SyncRoot)
                {
                    return GetInitialValueCore();
                }
            }
            set
            {
                lock (SyncRoot)
                {
                    SetInitialValueCore();
                }
            }
        }
    }
}
