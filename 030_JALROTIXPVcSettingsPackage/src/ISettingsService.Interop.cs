/*
 * Declares interop pieces for the settings package: an Excel data contract, the GUID-tagged
 * settings service interface, a gdi32 import and the package command ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio;
using JALROTIX.PVcValidationLibrary;
using JALROTIX.PVcReportViewerLibrary;

namespace JALROTIX.PVcSettingsPackage
{
    public interface IExcelData
    {
        IEnumerable<string> GetFirstColumn();
        bool WriteExcelData(DataTable dataTable,string filePath);
        bool OpenExcelFile(string filePath);
        void Destory();
        IEnumerable<IEnumerable<string>> GetColumnsData();
        bool OpenLanguageListSheet();
        bool GetAllExcelData();        
        
    }

    [Guid("D90101AB-F1CF-467d-8738-6120AAFB9B0A")]
    public partial interface ISettingsService
    {
    }

    internal static class NativeMethods
    {
        /// <summary>
        /// The Win32 DeleteObject call frees a GDI object handle. It returns false if the handle is
        /// not valid or is still selected into a device context.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);
    }

    internal static class PkgCmdIDList
    {
        public const uint cmdidPVcSettings = 0x101;
    }
}
