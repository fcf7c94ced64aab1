namespace ZalveLia.Acf.VsxBase.Utility
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Runtime.InteropServices;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Shell.Interop;

    /// <summary>
    /// Shell helpers shared by the packages: error reporting, access to the running document table
    /// (RDT), global services, package loading and folder copies.
    /// </summary>
    public static partial class Utilities
    {
        /// <summary>
        /// Reports an error that the caller has handled: the message goes to the output window and
        /// the whole exception to the trace, so the user keeps working.
        /// </summary>
        public static void ReportLocalError(Type sourceType, string assemblyName, string context, Exception exception)
        {
            ReportLocalError(sourceType, assemblyName, context, exception, null);
        }

        public static void ReportLocalError(Type sourceType, string assemblyName, string context, Exception exception, string helpKeyword)
        {
            string source = sourceType != null ? sourceType.FullName : assemblyName;
            string message = string.Format(Properties.Resources.LocalErrorFormat, source, assemblyName, context,
                exception != null ? exception.Message : string.Empty);
            VsOutput.PrintToOutputWindow(message);
            Trace.WriteLine(exception != null ? message + Environment.NewLine + exception : message);
        }

        public static object GetGlobalService(Type serviceType)
        {
            return Context.GlobalServices.Get(serviceType);
        }

        /// <summary>The frame of the active document window, or null when none is active.</summary>
        public static IVsWindowFrame GetCurrentDocument()
        {
            IVsMonitorSelection selection = GetGlobalService(typeof(SVsShellMonitorSelection)) as IVsMonitorSelection;
            if (selection == null)
            {
                return null;
            }
            object frame;
            if (ErrorHandler.Failed(selection.GetCurrentElementValue((uint)VSConstants.VSSELELEMID.SEID_DocumentFrame, out frame)))
            {
                return null;
            }
            return frame as IVsWindowFrame;
        }

        /// <summary>Loads the package of the given GUID through the shell; null if it can't be loaded.</summary>
        public static IVsPackage TryLoadPackage(Guid packageGuid)
        {
            IVsShell shell = GetGlobalService(typeof(SVsShell)) as IVsShell;
            if (shell == null)
            {
                return null;
            }
            IVsPackage package;
            if (ErrorHandler.Succeeded(shell.IsPackageLoaded(ref packageGuid, out package)) && package != null)
            {
                return package;
            }
            if (ErrorHandler.Failed(shell.LoadPackage(ref packageGuid, out package)))
            {
                return null;
            }
            return package;
        }

        /// <summary>True when both references are the same COM object (same IUnknown).</summary>
        public static bool IsSameComObject(object first, object second)
        {
            if (first == null || second == null)
            {
                return false;
            }
            if (ReferenceEquals(first, second))
            {
                return true;
            }
            IntPtr unknown1 = IntPtr.Zero;
            IntPtr unknown2 = IntPtr.Zero;
            try
            {
                unknown1 = Marshal.GetIUnknownForObject(first);
                unknown2 = Marshal.GetIUnknownForObject(second);
                return unknown1 == unknown2;
            }
            finally
            {
                if (unknown1 != IntPtr.Zero) Marshal.Release(unknown1);
                if (unknown2 != IntPtr.Zero) Marshal.Release(unknown2);
            }
        }

        /// <summary>Parses "{guid1};{guid2};..." (the property page lists) into GUIDs.</summary>
        public static Guid[] GuidsArrayFromSemicolonDelimitedStringOfGuids(string guidsString)
        {
            if (guidsString == null)
            {
                return null;
            }
            List<Guid> guids = new List<Guid>();
            foreach (string part in guidsString.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string text = part.Trim();
                if (text.Length > 0)
                {
                    guids.Add(new Guid(text));
                }
            }
            return guids.ToArray();
        }

        /// <summary>Copies every file and subfolder of <paramref name="source"/> into <paramref name="target"/>.</summary>
        public static void CopyAll(DirectoryInfo source, DirectoryInfo target)
        {
            if (!target.Exists)
            {
                target.Create();
            }
            foreach (FileInfo file in source.GetFiles())
            {
                file.CopyTo(Path.Combine(target.FullName, file.Name), true);
            }
            foreach (DirectoryInfo sub in source.GetDirectories())
            {
                CopyAll(sub, new DirectoryInfo(Path.Combine(target.FullName, sub.Name)));
            }
        }

        public static void RecursivelyCopyDirectory(string source, string target)
        {
            CopyAll(new DirectoryInfo(source), new DirectoryInfo(target));
        }

        /// <summary>
        /// Looks up the running document table for the document whose moniker is exactly
        /// <paramref name="documentUri"/>. The returned IUnknown of the document data, when not zero,
        /// must be released by the caller.
        /// </summary>
        public static IntPtr BrowseVsRdtForDocument(string documentUri)
        {
            uint cookie;
            IVsHierarchy hierarchy;
            uint itemId;
            return BrowseVsRdtForDocument(documentUri, out cookie, out hierarchy, out itemId);
        }

        public static IntPtr BrowseVsRdtForDocument(string documentUri, out uint docCookie)
        {
            IVsHierarchy hierarchy;
            uint itemId;
            return BrowseVsRdtForDocument(documentUri, out docCookie, out hierarchy, out itemId);
        }

        public static IntPtr BrowseVsRdtForDocument(string documentUri, out uint docCookie, out IVsHierarchy hierarchy, out uint itemId)
        {
            if (string.IsNullOrEmpty(documentUri))
            {
                throw new ArgumentException("documentUri");
            }
            docCookie = 0;
            hierarchy = null;
            itemId = 0;
            IVsRunningDocumentTable rdt = GetGlobalService(typeof(SVsRunningDocumentTable)) as IVsRunningDocumentTable;
            if (rdt == null)
            {
                return IntPtr.Zero;
            }
            IEnumRunningDocuments documents;
            ErrorHandler.ThrowOnFailure(rdt.GetRunningDocumentsEnum(out documents));
            ErrorHandler.ThrowOnFailure(documents.Reset());
            uint[] cookies = new uint[1];
            uint fetched;
            while (documents.Next(1, cookies, out fetched) == VSConstants.S_OK && fetched == 1)
            {
                uint flags, readLocks, editLocks, id;
                string moniker;
                IVsHierarchy owner;
                IntPtr docData;
                rdt.GetDocumentInfo(cookies[0], out flags, out readLocks, out editLocks, out moniker, out owner, out id, out docData);
                if (docData != IntPtr.Zero && moniker == documentUri)
                {
                    docCookie = cookies[0];
                    hierarchy = owner;
                    itemId = id;
                    return docData;
                }
                if (docData != IntPtr.Zero)
                {
                    Marshal.Release(docData);
                }
            }
            return IntPtr.Zero;
        }
    }
}
