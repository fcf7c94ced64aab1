using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;


namespace LORLEVEX.Utilities.WPF
{
    /// <summary>A data grid content column attribute.</summary>
    public class DataGridContentColumnAttribute : DataGridColumnAttribute
    {
        /// <summary>Gets the binding path.</summary>
        ///
        /// <value>The binding path.</value>
        protected string BindingPath { get; private set; }

        /// <summary>Gets the edit binding path.</summary>
        ///
        /// <value>The edit binding path.</value>
        protected string EditBindingPath { get; private set; }

        /// <summary>Gets or sets the name of the cell template resource.</summary>
        ///
        /// <value>The name of the cell template resource.</value>
        public string CellTemplateResourceString { get; set; }

        /// <summary>Gets or sets the name of the cell edit template resource.</summary>
        ///
        /// <value>The name of the cell edit template resource.</value>
        public string CellEditTemplateResourceString { get; set; }

        /// <summary>Gets or sets the type of the cell template resource.</summary>
        ///
        /// <value>The type of the cell template resource.</value>
        public Type CellTemplateResourceType { get; set; }

        /// <summary>Gets or sets the type of the cell edit template resource.</summary>
        ///
        /// <value>The type of the cell edit template resource.</value>
        public Type CellEditTemplateResourceType { get; set; }

        /// <summary>Constructor.</summary>
        ///
        /// <param name="bindingPath">     The binding path.</param>
        /// <param name="editBindingPath"> The edit binding path.</param>
        public DataGridContentColumnAttribute(string bindingPath,
                                              string editBindingPath)
            : base(null)
        {
            // Base type is null because this class builds the column itself. Only a non-empty edit
            // path produces a separate EditingBinding.
            BindingPath = bindingPath;
            EditBindingPath = editBindingPath;
        }

        /// <summary>Constructor.</summary>
        ///
        /// <param name="bindingPath">               The binding path.</param>
        /// <param name="cellTemplateResource">      The cell template resource.</param>
        /// <param name="cellEditTemplateResource">  The cell edit template resource.</param>
        public DataGridContentColumnAttribute(string bindingPath,
                                              string cellTemplateResource,
                                              string cellEditTemplateResource)
            : base(null)
        {
            // This overload sets no edit path, so the column uses its default editing binding.
            BindingPath = bindingPath;
            CellTemplateResourceString = cellTemplateResource;
            CellEditTemplateResourceString = cellEditTemplateResource;
        }

        /// <summary>Gets a new column.</summary>
        ///
        /// <returns>The new column.</returns>
        public override DataGridColumn GetNewColumn()
        {
            //Simple implementation for DataGridContentColumn
            DataGridContentColumn c = new DataGridContentColumn();

            // A null or empty BindingPath still yields a Binding, which then binds to the whole
            // row item.
            c.Binding = new Binding(BindingPath);

            // Skipped when the edit path is empty, so the column's default editing behaviour is
            // kept.
            if (!string.IsNullOrEmpty(EditBindingPath))
                c.EditingBinding = new Binding(EditBindingPath);

            // An empty string still counts as set here and is looked up as a key. FindResource
            // throws ResourceReferenceKeyNotFoundException when no resource matches.
            if (CellTemplateResourceString.IsNotNull())
            {
                // With a type, the key is a ComponentResourceKey scoped to that type's assembly.
                // Without one, the name is looked up as a plain application resource key.
                if (CellTemplateResourceType.IsNotNull())
                    c.CellTemplate = Application.Current.FindResource(
                                        new ComponentResourceKey(CellTemplateResourceType, CellTemplateResourceString)
                                    ) as DataTemplate;
                else
                    c.CellTemplate = Application.Current.FindResource(CellTemplateResourceString) as DataTemplate;
            }

            // Same lookup rules as the cell template above, applied to the editing template.
            if (CellEditTemplateResourceString.IsNotNull())
            {
                if (CellEditTemplateResourceType.IsNotNull())
                    c.CellEditingTemplate = Application.Current.FindResource(
                                                new ComponentResourceKey(CellEditTemplateResourceType, CellEditTemplateResourceString)
                                           ) as DataTemplate;
                else
                    c.CellEditingTemplate = Application.Current.FindResource(CellEditTemplateResourceString) as DataTemplate;
            }

            return c;
        }
    }
}
