/*
 * Markup extension that turns a named RowDefinition or ColumnDefinition into its index within its
 * parent Grid, so XAML can give a row or column number by name.
 */
using System;
using System.Windows.Controls;
using System.Windows.Markup;

namespace LORLEVEX.Utilities.WPF {
    public class GridRowColExtension : MarkupExtension {
        [ConstructorArgument("name")] public string Name { get; set; }

        public GridRowColExtension(string name) {
            Name = name;
        }

        public override object ProvideValue(IServiceProvider serviceProvider) {
            // Resolves the name through the standard Reference extension; anything that is not a
            // DefinitionBase becomes null and fails the next check.
            var element = new Reference(Name).ProvideValue(serviceProvider) as DefinitionBase;

            if (element.IsNull()) throw new Exception("Referenced object is neither a RowDefinition nor a ColumnDefinition");

            var grid = element.Parent as Grid;
            if (grid.IsNull()) throw new Exception("Referenced object not under a grid");

            var rowDef = element as RowDefinition;
            if (rowDef.IsNotNull()) return grid.RowDefinitions.IndexOf(rowDef);

            var colDef = element as ColumnDefinition;
            if (colDef.IsNotNull()) return grid.ColumnDefinitions.IndexOf(colDef);

            throw new Exception("Referenced object is neither a RowDefinition nor a ColumnDefinition");
        }
    }
}
