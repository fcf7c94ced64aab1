using System;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio;
using JALROTIX.PVcValidationLibrary;
using JALROTIX.PVcReportViewerLibrary;

namespace JALROTIX.PVcSettingsPackage
{
    /// <summary>
    /// Internal service counterpart used only within the package.
    /// </summary>
    [Guid("50110FBE-B348-472D-93DE-DC530EED40AE")]
    public partial interface ISettingsServicePrivate
    {
    }
}
