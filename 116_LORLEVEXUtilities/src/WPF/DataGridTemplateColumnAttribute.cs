using System;
using System.Windows;
using System.Windows.Controls;

namespace LORLEVEX.Utilities.WPF
{
    /// <summary>Data grid template column attribute.</summary>
    public class DataGridTemplateColumnAttribute : DataGridColumnAttribute
    {
        /// <summary>Gets the cell template.</summary>
        ///
        /// <value>The cell template.</value>
        protected DataTemplate CellTemplate { get; private set; }

        /// <summary>Gets the cell editing template.</summary>
        ///
        /// <value>The cell editing template.</value>
        protected DataTemplate CellEditingTemplate { get; private set; }

        /// <summary>Constructor.</summary>
        ///
        /// <param name="cellTemplate">       The cell template.</param>
        /// <param name="cellEditingTemplate">The cell editing template.</param>
        public DataGridTemplateColumnAttribute(object cellTemplate,
                                              object cellEditingTemplate)
            : base(typeof(DataGridShortLongTextColumn))
        {
            // Both keys are resolved right away, so constructing the attribute needs a running
            // Application with the resources loaded.
            if (cellTemplate == null)
                throw new ArgumentNullException("cellTemplate");
            if (cellEditingTemplate == null)
                throw new ArgumentNullException("cellEditingTemplate");

            // A missing key throws from FindResource. A found resource that is not a DataTemplate
            // becomes null here and is rejected below.
            CellTemplate = Application.Current.FindResource(cellTemplate) as DataTemplate;
            CellEditingTemplate = Application.Current.FindResource(cellEditingTemplate) as DataTemplate;
            if (CellTemplate == null)
                throw new ArgumentException("Resource found is not a DataTemplate.", "cellTemplate");
            if (CellEditingTemplate == null)
                throw new ArgumentException("Resource found is not a DataTemplate.", "cellEditingTemplate");
        }

        /// <summary>Constructor.</summary>
        ///
        /// <param name="typeInTargetAssemblyOfCellTemplate">      Type of the type in target assembly of cell template.</param>
        /// <param name="cellTemplate">                            The cell template.</param>
        /// <param name="typeInTargetAssemblyOfCellEditingTemplate">Type of the type in target assembly of cell editing template.</param>
        /// <param name="cellEditingTemplate">                      The cell editing template.</param>
        public DataGridTemplateColumnAttribute(Type typeInTargetAssemblyOfCellTemplate,
                                               string cellTemplate,
                                               Type typeInTargetAssemblyOfCellEditingTemplate,
                                               string cellEditingTemplate)
            : this(new ComponentResourceKey(typeInTargetAssemblyOfCellTemplate, cellTemplate),
                   new ComponentResourceKey(typeInTargetAssemblyOfCellEditingTemplate, cellEditingTemplate))
        { }

        /// <summary>Constructor.</summary>
        ///
        /// <param name="typeInTargetAssembly">Type of the type in target assembly.</param>
        /// <param name="cellTemplate">        The cell template.</param>
        /// <param name="cellEditingTemplate"> The cell editing template.</param>
        public DataGridTemplateColumnAttribute(Type typeInTargetAssembly,
                                               string cellTemplate,
                                               string cellEditingTemplate)
            : this(typeInTargetAssembly, cellTemplate, typeInTargetAssembly, cellEditingTemplate)
        { }

        /// <summary>Gets a new column.</summary>
        ///
        /// <returns>The new column.</returns>
        public override DataGridColumn GetNewColumn()
        {
            // Builds a DataGridTemplateColumn, not the type passed to the base. Each call returns
            // a new column that shares the same two template instances.
            return new DataGridTemplateColumn()
            {
                CellTemplate = CellTemplate,
                CellEditingTemplate = CellEditingTemplate
            };
        }
    }
}
