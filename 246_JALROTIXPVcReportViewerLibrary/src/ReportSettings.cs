/*
 * Serializable description of one report table. It holds the dataset name, parallel per-column
 * lists of field names, header texts, column widths and text alignments, and the message shown
 * when there are no rows.
 */
using System.Collections.Generic;

namespace JALROTIX.PVcReportViewerLibrary
{
    #region "Local DataClasses"
    [System.Serializable]
    public class ReportSettings
    {
        public string DataSetName = string.Empty;
        /// <summary>
        /// These lists are read together by index, so entry n in each one must describe the same
        /// column.
        /// </summary>
        public List<string> Fields = new List<string>();
        public List<string> HeaderText = new List<string>();
        public List<string> ColumnWidths = new List<string>();
        public List<string> TextAlign = new List<string>();
        public string NoRowsMessage = string.Empty;
    }
    #endregion
}
