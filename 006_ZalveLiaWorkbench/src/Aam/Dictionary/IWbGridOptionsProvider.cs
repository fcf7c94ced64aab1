/*
 * Supplies display options per grid type: filter trees, grouping, cell background colors and
 * filler objects by cell and column, default hidden columns, sort direction per column, selection
 * type and optimization values.
 */
namespace ZalveLia.Workbench.Aam.Dictionary {
    using System.Collections.Generic;
    using System.Drawing;
    using ZalveLia.Acf;


    public interface IWbGridOptionsProvider : IAcfPart {
        bool IsGridOptionsProvider { get; }

        IEnumerable<IWbGridFilterTree> GetGridTypeFilters(WbGridType gridType);

        Color GetGridCellBackgroundColor(WbGridCell gridCell, string columnName, WbGridType gridType);

        object GetGridCellFillerObject(WbGridCell gridCell, string columnName, WbGridType gridType);

        IEnumerable<string> GetGridTypeGroupingFilter(WbGridType gridType);

        IEnumerable<string> GetDefaultHiddenListOfColumns();

        WbGridSortDirection GetSortDirection(string columnName);

        WbGridSelectionType GetGridSelectionType();

        /// <summary>
        /// The result is a plain object, so callers cast it according to the option they asked for.
        /// </summary>
        object GetOptimizationValue(WbGridOptimization optimizationOption);
    }
}
