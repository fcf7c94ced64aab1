/*
 * Moves language text tables between the settings package and .xlsx workbooks, and reports
 * progress to an optional output window. The two path pickers check the chosen file: it must not
 * be a network path, must have an .xlsx extension and must not be in use. They return null to tell
 * the caller to stop. ExportToExcel writes a DataTable, OpenFile loads a workbook, and
 * GetLanguages turns its columns into ExcelLanguage objects. All workbook access goes through the
 * ExcelData property, so every step uses one shared instance unless the setter replaces it.
 * Failures found here come back as false or null, together with an output message or warning box.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using JALROTIX.PVcCommonLibrary.Designtime;
using JALROTIX.CommonLibrary.Designtime;
using JALROTIX.CommonLibrary.Utility;
using JALROTIX.CommonLibrary.Designtime.Utility;
using JALROTIX.PVcFileTransferLibrary;

#endregion

namespace JALROTIX.PVcSettingsPackage
{
    #region Interfaces

    #endregion

    #region Classes

    class ExportImportDataToExcel
    {
        #region Fields

        /// <summary>
        /// Supplies the file dialogs, message boxes and file checks. The constructor puts a new
        /// OSFactory here when none is passed, so it is not null after construction.
        /// </summary>
        OSFactory m_osFactory;
        /// <summary>
        /// Backing field for ExcelData; it stays null until the property is first read.
        /// </summary>
        IExcelData excelData;
        /// <summary>
        /// Output window for progress and error text. It may be null, and then ExportToExcel
        /// returns false without writing anything.
        /// </summary>
        IDownloadWindow m_PVcDownloadWindow;

        #endregion

        #region Constructors

        /// <summary>
        /// Both arguments are optional. A null factory is replaced by a new OSFactory, but a null
        /// window is stored as null.
        /// </summary>
        public ExportImportDataToExcel(OSFactory oSFactory = null, IDownloadWindow pVcDownloadWindow=null)
        {
            m_osFactory = oSFactory ?? new OSFactory();
            m_PVcDownloadWindow = pVcDownloadWindow;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Creates an ExcelData on the first read. Assigning a value replaces the instance that
        /// every later call uses, and assigning null makes the next read create a fresh one.
        /// </summary>
        public IExcelData ExcelData
        {
            get { return excelData ?? (excelData = new ExcelData()); }
            set { excelData = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Writes the table to filePath and reports the outcome in the output window. It does not
        /// check the path itself; GetSaveFilePath does those checks before a path reaches here.
        /// </summary>
        public virtual bool ExportToExcel(DataTable dataTable, string filePath)
        {
            if(m_PVcDownloadWindow==null)
            {
                return false;
            }

            m_PVcDownloadWindow.WriteOutput(string.Format(PVcSettingsPkgStrRes.OutputExportFilePath, filePath), MessageType.Information);
            // The blank line separates the path notice from the result message that follows.
            m_PVcDownloadWindow.WriteOutput("\n", MessageType.Information);
        
            if (!ExcelData.WriteExcelData(dataTable, filePath))
            {
                m_PVcDownloadWindow.WriteOutput(PVcSettingsPkgStrRes.OutputFileExportFailed, MessageType.Information);
                return false;
            }
            else
            {
                m_PVcDownloadWindow.WriteOutput(PVcSettingsPkgStrRes.OutputExportFileSuccessfully, MessageType.Information);
                return true;
            }
        }

        /// <summary>
        /// Loads a workbook in three steps: open the file, select the language list sheet, then
        /// read all data. It stops at the first failed step with a message. Destory runs on every
        /// exit after the open is attempted, success included, so the workbook is released either
        /// way. A null or empty path returns false with no message.
        /// </summary>
        public virtual bool OpenFile(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return false;
            }

            bool reflag = ExcelData.OpenExcelFile(filePath);
            if (!reflag)
            {
                m_PVcDownloadWindow.WriteOutput(PVcSettingsPkgStrRes.OutputFileCurruptedFailed, MessageType.Information);
                ExcelData.Destory();
                return false;
            }

            // A readable file that lacks the expected sheet gets its own message, separate from
            // the corruption message used for the other two steps.
            reflag = ExcelData.OpenLanguageListSheet();
            if (!reflag)
            {
                m_PVcDownloadWindow.WriteOutput(PVcSettingsPkgStrRes.OutputImportSheetNameInvalid, MessageType.Information);
                ExcelData.Destory();
                return false;
            }

            reflag = ExcelData.GetAllExcelData();
            if (!reflag)
            {
                m_PVcDownloadWindow.WriteOutput(PVcSettingsPkgStrRes.OutputFileCurruptedFailed, MessageType.Information);
                ExcelData.Destory();
                return false;
            }

            ExcelData.Destory();
            return true;
        }

        /// <summary>
        /// Builds one ExcelLanguage for each qualifying column. The first column supplies text IDs
        /// by row. In each column from GetColumnsData, row 0 is the language name and rows 1 onward
        /// are texts paired with the ID in the same row. This is an iterator, so nothing runs and
        /// no messages appear until the result is enumerated; enumerating twice repeats the
        /// messages.
        /// </summary>
        public virtual IEnumerable<ExcelLanguage> GetLanguages()
        {
            var idColumn = ExcelData.GetFirstColumn().ToArray();
            List<string> importedLanguageNameList = new List<string>();

            foreach (IEnumerable<string> columnData in ExcelData.GetColumnsData())
            {
                var languageData = new ExcelLanguage();
                var data = columnData.ToArray();
                var languageName = data[0];

                // A column counts as a language only if its header contains "(". Columns with an
                // empty header or no parenthesis are skipped without a message; for example
                // "English (en)" qualifies and "Notes" does not.
                if(!string.IsNullOrEmpty(languageName) && languageName.Contains("("))
                {
                    // The first column with a given header wins. A later column with an identical
                    // header, compared case-sensitively, is reported and its texts are ignored.
                    if (!importedLanguageNameList.Contains(languageName))
                    {
                        importedLanguageNameList.Add(languageName);

                        languageData.LanguageName = languageName;
                        // Starts at 1 to skip the header row. For example, with "German (de)" in
                        // data[0], row 1 pairs idColumn[1] "1001" with data[1] "Hallo", giving
                        // Texts[1001] = "Hallo".
                        for (int i = 1; i < data.Length; i++)
                        {
                            int id = 0;
                            // An ID cell that cannot be converted is reported, and only that row
                            // is skipped; the rest of the column is still read.
                            try
                            {
                                id = Convert.ToInt32(idColumn[i]);
                            }
                            catch (Exception)
                            {
                                m_PVcDownloadWindow.WriteOutput(string.Format(PVcSettingsPkgStrRes.OutputTextIDInvalid, idColumn[i], languageName), MessageType.Information);
                                m_PVcDownloadWindow.WriteOutput("\n", MessageType.Information);
                                continue;
                            }

                            // An ID of 0 is also treated as invalid, so a cell reading "0" is
                            // reported and its text dropped.
                            if (id == 0)
                            {
                                m_PVcDownloadWindow.WriteOutput(string.Format(PVcSettingsPkgStrRes.OutputTextIDInvalid, idColumn[i], languageName), MessageType.Information);
                                m_PVcDownloadWindow.WriteOutput("\n", MessageType.Information);
                            }
                            else
                            {
                                // Missing text becomes an empty string, so the ID is still
                                // recorded.
                                string text = data[i] ?? string.Empty;
                                languageData.Texts.Add(id, text);
                            }
                        }
                        yield return languageData;
                    }
                    else
                    {
                        m_PVcDownloadWindow.WriteOutput(string.Format(PVcSettingsPkgStrRes.OutputLanguageExist, languageName), MessageType.Information);
                        m_PVcDownloadWindow.WriteOutput("\n", MessageType.Information);
                    }
                } 
            }
        }

        /// <summary>
        /// Shows an open dialog and returns the chosen path only if it passes every check. Null
        /// means the user cancelled or the path was rejected; a rejection has already shown its
        /// warning box.
        /// </summary>
        internal virtual string GetOpenFilePath()
        {
            var fileName = m_osFactory.GetOpenDialogPath(PVcSettingsPkgStrRes.FileExtension);

            // A blank result is treated as the user cancelling, so no warning is shown.
            if (string.IsNullOrWhiteSpace(fileName))
            {
                return null;
            }

            //check network path
            if (Utility.IsNetworkPath(fileName))
            {
                m_osFactory.MessageBoxShow(string.Format(PVcSettingsPkgStrRes.FileImportPathInvalid, fileName),
                    SystemInfo.CurrentApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }

            //check format
            var extension = Path.GetExtension(fileName);
            // The comparison is case-insensitive through ToLower, so "Texts.XLSX" passes. ".xls"
            // fails, and so does a name with no extension, because GetExtension then returns an
            // empty string.
            if (extension.ToLower() != ".xlsx")
            {
                m_osFactory.MessageBoxShow(string.Format(PVcSettingsPkgStrRes.FileImportFormatIncorrect, fileName), SystemInfo.CurrentApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }

            //check whether importing file has been opened
            if (m_osFactory.IsFileInUse(fileName, FileAccess.Read))
            {
                m_osFactory.MessageBoxShow(string.Format(PVcSettingsPkgStrRes.FileImportAlreadyOpen, fileName), SystemInfo.CurrentApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }

            return fileName;
        }

        /// <summary>
        /// Counterpart of GetOpenFilePath for export, with the same network and extension checks.
        /// An existing file needs the user's consent to be replaced, and only then is it tested for
        /// being in use with read-write access. A new file skips both the prompt and the in-use
        /// test.
        /// </summary>
        internal virtual string GetSaveFilePath()
        {
            var fileName = m_osFactory.GetSaveDialogPath(PVcSettingsPkgStrRes.FileExtension, false);

            if (string.IsNullOrWhiteSpace(fileName))
            {
                return null;
            }

            //check network path
            if (Utility.IsNetworkPath(fileName))
            {
                m_osFactory.MessageBoxShow(string.Format(PVcSettingsPkgStrRes.FileExportPathInvalid, fileName),
                    SystemInfo.CurrentApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }

            //check format
            var extension = Path.GetExtension(fileName);
            if (extension.ToLower() != ".xlsx")
            {
                m_osFactory.MessageBoxShow(string.Format(PVcSettingsPkgStrRes.FileExportFormatIncorrect, fileName), SystemInfo.CurrentApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }

            if (m_osFactory.IsFileExists(fileName))
            {
                var result = m_osFactory.MessageBoxShow(string.Format(PVcSettingsPkgStrRes.FileReplace, fileName),
                    SystemInfo.CurrentApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                // Only an explicit No cancels; the box offers just Yes and No.
                if (result == DialogResult.No)
                {
                    return null;
                }

                //check whether exporting file has been opened
                if (m_osFactory.IsFileInUse(fileName, FileAccess.ReadWrite))
                {
                    m_osFactory.MessageBoxShow(string.Format(PVcSettingsPkgStrRes.FileExportAlreadyOpen, fileName), SystemInfo.CurrentApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return null;
                }
            }
            return fileName;
        }

        #endregion   
    }

    #endregion
}
