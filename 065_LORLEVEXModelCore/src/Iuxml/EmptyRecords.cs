/*
 * Supplies placeholder record data: a RecordInfo subclass that carries no state, and a definition
 * adapter that produces such records, saves nothing and refuses data transfer to or from a data
 * manager with NotSupportedException. The adapter is one shared instance, while each request for
 * an empty record builds a new one.
 */
using System;
using System.Xml;

using LORLEVEX.Utilities;

namespace LORLEVEX.Model.Core.Iuxml
{
    internal static class EmptyRecords
    {
        /// <summary>
        /// Builds a new instance on each access, whereas EmptyDefinitionAdapter hands out the
        /// single shared s_defIuxmlAdapter.
        /// </summary>
        public static RecordInfo EmptyRecordInfo
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return new MyRecordInfo(); }
        }

        public static IDefinitionIuxmlAdapter EmptyDefinitionAdapter
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return s_defIuxmlAdapter; }
        }

        private static MyDefinitionIuxmlAdapter s_defIuxmlAdapter = new MyDefinitionIuxmlAdapter();

        private class MyDefinitionIuxmlAdapter : IDefinitionIuxmlAdapter
        {
            #region IDefinitionIuxmlAdapter Members

            public RecordInfo CreateEmptyData()
            {
                return new MyRecordInfo();
            }

            /// <summary>
            /// Both data-manager transfers throw, so this adapter can only create, save and load
            /// empty records.
            /// </summary>
            public void SetData(RecordInfo databaseData, IDataManager target)
            {
                throw new NotSupportedException();
            }

            public RecordInfo GetData(IDataManager target)
            {
                throw new NotSupportedException();
            }

            #endregion IDefinitionIuxmlAdapter Members

            #region IBaseIuxmlAdapter Members

            public Version MaxSupportedVersion
            {
                get { return Math2.Version0; }
            }

            /// <summary>
            /// Writes nothing, so LoadData below has nothing to consume.
            /// </summary>
            public void SaveData(RecordInfo databaseData, XmlWriter writer)
            {
            }

            /// <summary>
            /// Reads nothing from the reader and returns a fresh empty record, the same result as
            /// CreateEmptyData.
            /// </summary>
            public RecordInfo LoadData(XmlReaderEx reader)
            {
                return new MyRecordInfo();
            }

            #endregion IBaseIuxmlAdapter Members
        }

        private class MyRecordInfo : RecordInfo
        {
            /// <summary>
            /// Any two instances are equal whatever the record type, because they carry no state;
            /// the constant hash code of 0 keeps GetHashCode consistent with that equality.
            /// </summary>
            public override bool Equals(RecordInfo obj, RecordTypes recordType)
            {
                return obj is MyRecordInfo;
            }

            public override int GetHashCode()
            {
                return 0;
            }

            /// <summary>
            /// There is no state to copy, so a clone is just a new instance.
            /// </summary>
            protected override RecordInfo CloneUnfrozenOverride()
            {
                return new MyRecordInfo();
            }
        }
    }
}
