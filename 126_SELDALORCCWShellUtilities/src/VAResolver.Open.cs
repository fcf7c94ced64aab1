using System;
using System.IO;
using ZalveLia.Acf.Control;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using HabProImport;

namespace SELDALOR.CCWShellUtilities
{
    partial class VAResolver
    {
        /// <summary>
        /// Opens the project database (PrjLibrary.mdb) in the project folder and walks its
        /// resources to the one named like resource, ignoring case. errorFlag tells which step
        /// failed: the database could not be opened, or it has no such resource.
        /// </summary>
        internal VAResolver(string projectPath, IAcfResource resource, out VAResolverErrorFlag errorFlag)
        {
            errorFlag = VAResolverErrorFlag.NO_ERROR;

            prjHandle = new SafePrjHandle(HabProInvoke.hplcOpen(Path.Combine(projectPath ?? string.Empty, PROJECTDB)));
            if (prjHandle.IsInvalid)
            {
                errorFlag = VAResolverErrorFlag.CANNOT_GET_HANDLE;
                return;
            }

            resHandle = new SafeResHandle(HabProInvoke.hplcGetFirstRes(prjHandle.Handle));
            HabProInvoke.str_AsPlcRD rd = new HabProInvoke.str_AsPlcRD();
            while (!resHandle.IsInvalid && HabProInvoke.asGetResDescription(resHandle.Handle, ref rd))
            {
                if (string.Equals(rd.szResourceName, resource.Name, StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }

                resHandle = new SafeResHandle(HabProInvoke.hplcGetNextRes(resHandle.Handle));
            }

            errorFlag = VAResolverErrorFlag.CANNOT_GET_RESOURCE_FROM_HABPRO;
        }
    }
}
