/*
 * Wraps one FunctionsRow of the ProjectStructure data set and exposes four of its columns as
 * properties, reading a database null as 0 or as an empty string. Reads and writes of the row go
 * through SyncRoot. A row must be attached with SetRow before any property or GetDatabase is used.
 * GetDatabase returns the data set that owns the row's table.
 */
namespace ZalveLia.ObviFen.Control
{
    using System;
    using ZalveLia.Acf;

    [Obsolete("Use Isa5Function")]
    public class Isa5Conversion : AcfElement, IIsa5DatabaseWrapper
    {
        /// <summary>
        /// The row shared by all the properties; it is set under the lock in SetRow.
        /// </summary>
        private ProjectStructure.FunctionsRow _row;

        public Int32 RefPOUs
        {
            get
            {
                lock (this.SyncRoot)
                {
                    // A null column reads as 0, so 0 cannot be told apart from a missing value.
                    return this.GetRow().IsRefPOUsNull() ? 0 : this.GetRow().RefPOUs;
                }
            }
            set
            {
                lock (this.SyncRoot)
                {
                    this.GetRow().RefPOUs = value;
                }
            }
        }

        public String Keyword
        {
            get
            {
                lock (this.SyncRoot)
                {
                    // A null keyword reads as an empty string, not as null.
                    return this.GetRow().IsKeywordNull() ? string.Empty : this.GetRow().Keyword;
                }
            }
            set
            {
                lock (this.SyncRoot)
                {
                    this.GetRow().Keyword = value;
                }
            }
        }

        public Int32 RefDefType
        {
            get
            {
                lock (this.SyncRoot)
                {
                    return this.GetRow().IsRefDefTypeNull() ? 0 : this.GetRow().RefDefType;
                }
            }
            set
            {
                lock (this.SyncRoot)
                {
                    this.GetRow().RefDefType = value;
                }
            }
        }

        public Int32 ConvDirection
        {
            get
            {
                lock (this.SyncRoot)
                {
                    return this.GetRow().IsConvDirectionNull() ? 0 : this.GetRow().ConvDirection;
                }
            }
            set
            {
                lock (this.SyncRoot)
                {
                    this.GetRow().ConvDirection = value;
                }
            }
        }

        public Isa5Conversion()
            : base()
        { }

        internal void SetRow(ProjectStructure.FunctionsRow functionRow)
        {
            lock (this.SyncRoot)
            {
                this._row = functionRow;
            }
        }

        /// <summary>
        /// Returns the attached row, which is null until SetRow is called.
        /// </summary>
        internal ProjectStructure.FunctionsRow GetRow()
        {
            return this._row;
        }

        ProjectStructure IIsa5DatabaseWrapper.GetDatabase()
        {
            ProjectStructure result = null;
            lock (this.SyncRoot)
            {
                // The owning DataSet is cast to ProjectStructure; a row from a table in any other
                // data set would make this cast throw InvalidCastException.
                result = (ProjectStructure)this._row.Table.DataSet;
            }

            return result;
        }
    }
}
