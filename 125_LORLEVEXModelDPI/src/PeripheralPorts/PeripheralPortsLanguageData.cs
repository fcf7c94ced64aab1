/*
 * Holds the language text for peripheral ports as two string lists, for access level selections
 * and user set selections, filled in place through their getters. Equality compares the lists only
 * for the Database record type. Cloning copies the strings into a fresh unfrozen record, and
 * freezing swaps each list for its AsReadOnly result.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.PeripheralPorts
{
    public class PeripheralPortsLanguageData : RecordInfo
    {
        public IList<string> AccessLevelSelections
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_accessLevelSelections; }
        }
        public IList<string> UserSetSelections
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_userSetSelections; }
        }

        #region RecordInfo Members

        /// <summary>
        /// A null or differently typed obj returns false. For any record type without Database, the
        /// result stays true.
        /// </summary>
        public override bool Equals(RecordInfo obj, RecordTypes recordType)
        {
            var info = obj as PeripheralPortsLanguageData;
            if (info.IsNull())
            {
                return false;
            }
            var result = true;
            if (recordType.HasFlag(RecordTypes.Database))
            {
                // Both lists must match through SequenceEqual2 for the records to be equal.
                result &= (AccessLevelSelections.SequenceEqual2(info.AccessLevelSelections) && UserSetSelections.SequenceEqual2(info.UserSetSelections));
            }
            return result;
        }

        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode(AccessLevelSelections.GetSequenceHash(), UserSetSelections.GetSequenceHash());
        }
        #endregion
        #region ICloneable Members

        protected override RecordInfo CloneUnfrozenOverride()
        {
            // The new record's lists start empty, so AddRange fills them from this record's lists.
            var pLanguageData = new PeripheralPortsLanguageData();

            pLanguageData.AccessLevelSelections.AddRange(AccessLevelSelections);
            pLanguageData.UserSetSelections.AddRange(UserSetSelections);

            return pLanguageData;
        }

        #endregion
        #region RecordInfo Members

        protected override void OnFrozen()
        {
            // base.OnFrozen runs before either list is replaced.
            base.OnFrozen();
            // Update children and self item lists
            m_accessLevelSelections = m_accessLevelSelections.AsReadOnly();
            m_userSetSelections = m_userSetSelections.AsReadOnly();
        }

        #endregion
        private IList<string> m_accessLevelSelections = new List<string>();
        private IList<string> m_userSetSelections = new List<string>();
    }
}
