using System;
using System.Windows.Controls;

namespace LORLEVEX.Utilities.WPF
{
    /// <summary>
    /// Base for attributes that produce a DataGridColumn for a model property. Subclasses override
    /// GetNewColumn to build and configure a specific column type.
    /// </summary>
    public class DataGridColumnAttribute : Attribute
    {
        /// <summary>The type of the class to construct (that sould derive from DataGridColumn).</summary>
        protected Type ColumnClassType { get; private set; }

        /// <summary>Constructor.</summary>
        ///
        /// <param name="columnClassType">The column class type.</param>
        public DataGridColumnAttribute(Type columnClassType)
        {
            ColumnClassType = columnClassType;
        }

        /// <summary>Gets a new column.</summary>
        ///
        /// <returns>The new column.</returns>
        public virtual DataGridColumn GetNewColumn()
        {
            // A null type yields no column, so callers must handle null. The true argument lets a
            // non-public parameterless constructor be used.
            if (ColumnClassType.IsNull())
                return null;
            else
                return (DataGridColumn) Activator.CreateInstance(ColumnClassType, true);
        }
    }
}
