using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using MiniExcelLibs;

namespace JALROTIX.PVcSettingsPackage
{
    /// <summary>
    /// The language table as a spreadsheet (.xlsx) through MiniExcel: written as one sheet named
    /// after the Languages page, its rows as the table gives them (the first row holds the titles);
    /// read back whole into memory, by column, the first column holding the text ids.
    /// </summary>
    internal class ExcelData : IExcelData
    {
        private string m_FilePath;
        private List<string[]> m_Rows = new List<string[]>();

        private static string SheetName
        {
            get { return PVcSettingsPkgStrRes.Languages; }
        }

        public bool WriteExcelData(DataTable dataTable, string filePath)
        {
            try
            {
                MiniExcel.SaveAs(filePath, dataTable, false, SheetName, ExcelType.XLSX, null, true);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>
        /// False when the file cannot be read or is no spreadsheet.
        /// </summary>
        public bool OpenExcelFile(string filePath)
        {
            m_FilePath = null;
            try
            {
                MiniExcel.GetSheetNames(filePath);
                m_FilePath = filePath;
                return true;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is InvalidDataException || e is InvalidOperationException)
            {
                return false;
            }
        }

        public bool OpenLanguageListSheet()
        {
            return m_FilePath != null && MiniExcel.GetSheetNames(m_FilePath).Contains(SheetName);
        }

        /// <summary>
        /// Reads every row of the language sheet as text; rows shorter than the widest are padded
        /// with null cells.
        /// </summary>
        public bool GetAllExcelData()
        {
            if (m_FilePath == null)
            {
                return false;
            }
            try
            {
                var rows = MiniExcel.Query(m_FilePath, false, SheetName).Cast<IDictionary<string, object>>().ToList();
                int width = rows.Count == 0 ? 0 : rows.Max(r => r.Count);
                m_Rows = rows.Select(r => r.Values.Select(v => v == null ? null : Convert.ToString(v)).Concat(Enumerable.Repeat<string>(null, width - r.Count)).ToArray()).ToList();
                return true;
            }
            catch (Exception e) when (e is IOException || e is InvalidDataException || e is InvalidOperationException)
            {
                return false;
            }
        }

        /// <summary>
        /// Lets go of the file; the rows already read stay for the column reads.
        /// </summary>
        public void Destory()
        {
            m_FilePath = null;
        }

        public IEnumerable<string> GetFirstColumn()
        {
            return m_Rows.Select(r => r.Length > 0 ? r[0] : null);
        }

        public IEnumerable<IEnumerable<string>> GetColumnsData()
        {
            int width = m_Rows.Count == 0 ? 0 : m_Rows[0].Length;
            for (int column = 0; column < width; column++)
            {
                int index = column;
                yield return m_Rows.Select(r => r[index]).ToList();
            }
        }
    }
}
