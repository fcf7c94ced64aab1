/*
 * Orders OEM parameter view models by the column named in SortBy using ordinal-culture
 * String.Compare. Any unrecognized key sorts by name. Unlike ChannelSorter, there is no tie-break,
 * so equal keys compare as 0.
 */
using System;
using ZalveLia.Acf;
using ZalveLia.Workbench.IoWiringTool.ViewModel;
using ZalveLia.Workbench.Wpf.Core;

namespace ZalveLia.Workbench.IoWiringTool.Util
{
    public class OemParameterSorter : CustomSorter<IOemParameterViewModel>
    {
        public static OemParameterSorter Instance = new OemParameterSorter();

        private OemParameterSorter()
        {
            
        }

        public override int Compare(IOemParameterViewModel a, IOemParameterViewModel b)
        {
            int result;
            switch (this.SortBy)
            {
                case "Comment":
                    // String.Compare treats null as less than any string, so parameters without a
                    // comment sort first when ascending.
                    result = String.Compare(a.Comment, b.Comment);
                    break;
                case "InitialValue":
                    result = String.Compare(a.InitialValueString, b.InitialValueString);
                    break;
                case "DataType":
                    result = String.Compare(a.DataType.ToString(), b.DataType.ToString());
                    break;
                default:
                    result = String.Compare(a.Name, b.Name);
                    break;
            }

            // Descending order is produced by negating the comparison result.
            int orderSign = SortDirection == System.ComponentModel.ListSortDirection.Ascending ? 1 : -1;
            return result * orderSign;
        }
    }
}
