/*
 * Defines a value key for a row: the table's index in its DataSet plus the row's primary key
 * values. It keys the import session's dictionary and set, so equality and hashing compare the key
 * values element by element. FindDataRow turns an identifier back into a row of a given DataSet.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ZalveLia.Acf.DataImport
{
    [Serializable]
    public struct AcfDataTableRowIdentifier : IEquatable<AcfDataTableRowIdentifier>, IEqualityComparer<AcfDataTableRowIdentifier>
    {
        private readonly int _tableIndex;
        private readonly object[] _rowIdentifier;

        public AcfDataTableRowIdentifier(int tableIndex, object[] rowIdentifier)
        {
            _tableIndex = tableIndex;
            _rowIdentifier = rowIdentifier;
        }

        public int TableIndex
        {
            get { return _tableIndex; }
        }

        public object[] RowIdentifier
        {
            get { return _rowIdentifier; }
        }

        public override int GetHashCode()
        {
            // Table index plus the sum of the element hashes, so equal identifiers hash alike; the
            // order of the values does not change the sum.
            return _tableIndex + GetIdentityArrayHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj is AcfDataTableRowIdentifier)
            {
                return this.Equals((AcfDataTableRowIdentifier)obj);
            }

            // Anything that is not an identifier falls back to ValueType.Equals, which returns
            // false for other types.
            return base.Equals(obj);
        }

        public override string ToString()
        {
            string identityValue = string.Empty;
            // Example: table 2 with key values 7 and A gives "Table index: 2, Row identifier: 7,
            // A".
            foreach (var value in RowIdentifier)
            {
                if (identityValue != string.Empty)
                {
                    identityValue += ", ";
                }

                identityValue += value.ToString();
            }

            return string.Format("Table index: {0}, Row identifier: {1}", TableIndex, identityValue);
        }

        /// <summary>
        /// Finds the row by primary key in the table at TableIndex of dataSet and returns the first
        /// match. It returns null when the filter is empty or nothing matches; with an identity
        /// key, a single 0 value gives null.
        /// </summary>
        public DataRow FindDataRow(DataSet dataSet)
        {
            if (dataSet == null)
            {
                throw new ArgumentNullException("dataSet");
            }

            var constraintSource = dataSet.Tables[TableIndex] as IAcfDataConstraintSource;
            if (constraintSource == null)
            {
                throw new ArgumentException("The specified dataset is missing constraint source.", "dataSet");
            }

            string selection = AcfDataLocalization.MakeSelectByColumns(constraintSource.PrimaryKeyConstraint.Columns,
                RowIdentifier, constraintSource.PrimaryKeyConstraint.IsIdentity);

            if (selection == string.Empty)
            {
                return null;
            }

            DataRow[] results = dataSet.Tables[TableIndex].Select(selection);
            if (results.Length == 0)
            {
                return null;
            }

            return results[0];
        }

        #region IEquatable<AcfDataTableRowIdentifier> Members

        /// <summary>
        /// Equal when the table indexes, key lengths and every element match under object.Equals,
        /// so boxed values of different types, such as an int 5 and a long 5, differ.
        /// </summary>
        public bool Equals(AcfDataTableRowIdentifier other)
        {
            if (TableIndex != other._tableIndex)
            {
                return false;
            }

            if (RowIdentifier.Length != other.RowIdentifier.Length)
            {
                return false;
            }

            var i = RowIdentifier.Length;

            while (i-- > 0)
            {
                if (!object.Equals(_rowIdentifier[i], other.RowIdentifier[i]))
                {
                    return false;
                }
            }

            return true;
        }

        #endregion

        private int GetIdentityArrayHashCode()
        {
            var hash = 0;
            Array.ForEach(RowIdentifier, obj => hash += obj.GetHashCode());
            return hash;
        }

        #region IEqualityComparer<AcfDataTableRowIdentifier> Members

        public bool Equals(AcfDataTableRowIdentifier x, AcfDataTableRowIdentifier y)
        { return x.Equals(y); }

        /// <summary>
        /// Hashes by table index only, which is coarser than GetHashCode() but still consistent
        /// with Equals.
        /// </summary>
        public int GetHashCode(AcfDataTableRowIdentifier obj)
        { return obj._tableIndex; }

        #endregion
    }
}
