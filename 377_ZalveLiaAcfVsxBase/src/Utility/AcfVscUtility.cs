namespace ZalveLia.Acf.VsxBase.Utility
{
    using System;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell.Interop;

    /// <summary>
    /// Asks the shell's version control (query edit / query save) before project files are changed
    /// or written. Without the service nothing is under version control and every file may change.
    /// </summary>
    public static class AcfVscUtility
    {
        public static bool QueryEditVscFiles(string file, uint flags, uint[] fileFlags)
        {
            return QueryEditVscFiles(new[] { file }, flags, fileFlags);
        }

        /// <summary>True when the files may be edited (checked out if needed).</summary>
        public static bool QueryEditVscFiles(string[] files, uint flags, uint[] fileFlags)
        {
            if (files == null || files.Length == 0)
            {
                return true;
            }
            IVsQueryEditQuerySave2 queryEdit = Utilities.GetGlobalService(typeof(SVsQueryEditQuerySave)) as IVsQueryEditQuerySave2;
            if (queryEdit == null)
            {
                return true;
            }
            uint verdict;
            uint moreInfo;
            int hr = queryEdit.QueryEditFiles(flags, files.Length, files, fileFlags, null, out verdict, out moreInfo);
            return ErrorHandler.Succeeded(hr) && verdict == (uint)tagVSQueryEditResult.QER_EditOK;
        }

        public static bool QuerySaveVscFile(string file)
        {
            return QuerySaveVscFiles(new[] { file });
        }

        /// <summary>True when the files may be written to disk.</summary>
        public static bool QuerySaveVscFiles(string[] files)
        {
            if (files == null || files.Length == 0)
            {
                return true;
            }
            IVsQueryEditQuerySave2 querySave = Utilities.GetGlobalService(typeof(SVsQueryEditQuerySave)) as IVsQueryEditQuerySave2;
            if (querySave == null)
            {
                return true;
            }
            uint result;
            int hr = querySave.QuerySaveFiles(0, files.Length, files, null, null, out result);
            return ErrorHandler.Succeeded(hr) && result == (uint)tagVSQuerySaveResult.QSR_SaveOK;
        }
    }
}
