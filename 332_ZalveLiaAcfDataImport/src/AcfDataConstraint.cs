/*
 * Describes table constraints over DataColumns: primary keys, foreign keys pointing at another
 * constraint, and relevant keys with a duplicate handler. The abstract base stores the type, table
 * and columns and defines equality over them. AcfDataBox.AddRow reads primary key columns and
 * identity flags. It also uses each foreign key's Foreign table and columns and its Condition to
 * find parent rows.
 */
using System;
using System.Data;
using System.Linq;

namespace ZalveLia.Acf.DataImport
{
    public abstract class AcfDataConstraint : IEquatable<AcfDataConstraint>
	{
        protected AcfDataConstraint(AcfDataConstraintType type, DataTable table, DataColumn[] columns)
		{
            if (table == null)
            {
                // Both checks throw without a parameter name.
                throw new ArgumentNullException();
            }

            if (columns == null)
            {
                throw new ArgumentNullException();
            }

			this.Type = type;
			this.Table = table;
			this.Columns = columns;
        }

        public AcfDataConstraintType Type { get; protected set; }

        public DataTable Table { get; protected set; }

        public DataColumn[] Columns { get; protected set; }

        public override bool Equals(object obj)
        {
            if (obj is AcfDataConstraint)
                return Equals((AcfDataConstraint)obj);

            // For any object that is not a constraint, this falls back to reference equality and
            // so returns false.
            return base.Equals(obj);
        }
        
        public override int GetHashCode()
        {
            // XOR ignores column order and cancels repeats, so columns (A, A) hash the same as no
            // columns, while Equals still compares columns by position.
            var rawHash = (Type.GetHashCode() ^ Table.GetHashCode());

            return Columns.Aggregate(rawHash, (hash, column) => hash ^ column.GetHashCode());
        }

        public bool Equals(AcfDataConstraint other)
        {
            if (object.ReferenceEquals(this, other))
                return true;

            if (other == null)
                return false;
            
            // Unequal hashes settle inequality early, and equal hashes still need the full
            // comparison below.
            if (this.GetHashCode() != other.GetHashCode())
                return false;
            
            if (!other.Type.Equals(this.Type) || !other.Table.Equals(this.Table))
                return false;

            if (this.Columns.Length != other.Columns.Length)
                return false;

            // Walks from the last column down to the first, since the lengths already match here.
            for (int i = this.Columns.Length; i-- > 0; )
            {
                if (!other.Columns[i].Equals(this.Columns[i]))
                    return false;
            }

            return true;
        }
    }

    public class AcfDataRelevantKeyConstraint : AcfDataConstraint
    {
        public AcfDataRelevantKeyConstraint(DataTable table, params DataColumn[] columns)
            : this(table, NoTransformation, columns)
        { }

        public AcfDataRelevantKeyConstraint(DataTable table, Action<object[]> transformation,
            params DataColumn[] columns)
            : base(AcfDataConstraintType.RelevantKey, table, columns)
        {
            this.Transformation = transformation;
        }

        public Action<object[]> Transformation { get; protected set; }

        /// <summary>
        /// Default used when no transformation is passed. It always throws DuplicateNameException,
        /// so such a constraint cannot resolve a duplicate key.
        /// </summary>
        private static void NoTransformation(object[] rowValues)
        {
            throw new DuplicateNameException("No transformation function defined when a duplicate key is found.");
        }
    }

    public class AcfDataPrimaryKeyConstraint : AcfDataConstraint
    {
        private readonly bool _isIdentity;

        public AcfDataPrimaryKeyConstraint(DataTable table, bool isIdentity, params DataColumn[] columns) :
            base(AcfDataConstraintType.PrimaryKey, table, columns)
        {
            _isIdentity = isIdentity;
        }

        /// <summary>
        /// AddRow passes this flag to MakeSelectByColumns when it builds the filter for this
        /// table's key and for foreign keys that reference it.
        /// </summary>
        public bool IsIdentity { get { return _isIdentity; } }
    }

    public class AcfDataForeignKeyConstraint : AcfDataConstraint, IEquatable<AcfDataForeignKeyConstraint>
    {
        public readonly AcfDataForeignKeyConstraintAttribute ConstraintAttribute;

        /// <summary>
        /// The short form applies to every row, through Unconditional, with the Normal attribute.
        /// </summary>
        public AcfDataForeignKeyConstraint(DataTable table, AcfDataConstraint foreign, params DataColumn[] columns) :
            this(table, foreign, Unconditional, AcfDataForeignKeyConstraintAttribute.Normal, columns)
        { }

        public AcfDataForeignKeyConstraint(DataTable table, AcfDataConstraint foreign, Predicate<object[]> condition,
            AcfDataForeignKeyConstraintAttribute constraintAttribute, params DataColumn[] columns)
            : base(AcfDataConstraintType.ForeignKey, table, columns)
        {
            this.Foreign = foreign;
            this.Condition = condition;
            this.ConstraintAttribute = constraintAttribute;
        }

        public AcfDataConstraint Foreign { get; protected set; }

        /// <summary>
        /// Receives a child row's ItemArray. When it returns false, AddRow looks up no parent
        /// through this key.
        /// </summary>
        public Predicate<object[]> Condition { get; protected set; }

        public static bool Unconditional(object[] rowValues)
        {
            return true;
        }
        
        /// <summary>
        /// Also requires equal Foreign constraints. A null other fails in base.Equals before
        /// Foreign is read.
        /// </summary>
        public bool Equals(AcfDataForeignKeyConstraint other)
        {
            return base.Equals(other) && this.Foreign.Equals(other.Foreign);
        }
    }
}
