/*
 * Describes one graphic terminal catalog entry. It derives the series and subcategory from the
 * prefix of the catalog identifier, and holds the extra attributes and keywords that the catalog
 * provider fills in.
 */
using System;
using System.Collections.Generic;
using SELDALOR.AutomationInterface.GraphicTerminal.Types.DeviceInfo;
using SELDALOR.AutomationInterface.Types.DeviceInfo;

namespace SELDALOR.AutomationInterface.GraphicTerminal.Catalog
{
    public class GraphicTerminalData : DeviceData, IGraphicTerminalData
    {
        private const string CategoryName = "Graphic Terminals";
        private const string Pv800SubCategoryName = "PanelView 800";
        private const string PvcSubCategoryName = "PanelView Component";

		public GraphicTerminalData(string catalogId) : base(CategoryName, catalogId)
        {
        }
        public GraphicTerminalSeries Series
        {
            get
            {
                // The prefix match ignores case, so "2711r-..." still yields Series_2711R; an
                // identifier starting with neither prefix falls through to NonPvc.
                if (CatalogId.StartsWith("2711R", StringComparison.OrdinalIgnoreCase))
                    return GraphicTerminalSeries.Series_2711R;
                else if (CatalogId.StartsWith("2711C", StringComparison.OrdinalIgnoreCase))
                    return GraphicTerminalSeries.Series_2711C;
                else
                    return GraphicTerminalSeries.NonPvc;
            }
        }

        public override string SubCategory
        {
            get
            {
                // Uses the same prefixes in the same order as Series, so the two properties agree;
                // for example "2711C..." reports PanelView Component, and an unmatched identifier
                // gives an empty string rather than null.
                if (CatalogId.StartsWith("2711R", StringComparison.OrdinalIgnoreCase))
                    return Pv800SubCategoryName;
                else if (CatalogId.StartsWith("2711C", StringComparison.OrdinalIgnoreCase))
                    return PvcSubCategoryName;
                else
                    return string.Empty;
            }
        }

        public Dictionary<string, object> PropertyList { get; internal set; }
        public string Keywords { get; internal set; } 
    }
}
