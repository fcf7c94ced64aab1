/*
 * Sends debugger and upload commands to an OPC DA server by writing one text value to an item
 * named after the lowercased resource name plus a command suffix. AddBreakpoint and
 * RemoveBreakpoint build that text with CreateOpcServerBreakpointInformation, which also returns
 * the item prefix and a key for the resource's debug-session breakpoint table; the table changes
 * only after a successful write. SFC element paths come from CreateSfcElementOpcServerFormatName,
 * which is shared by the breakpoint builder and ForceSfcTransition. Uploads run ResourceUpload on
 * the calling thread or on a worker thread. ResourceUpload writes the import path, then imports
 * the archive file that appears, and reports failure as a returned Exception that is also stored
 * on the upload session.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Security;
using System.Text;
using System.Threading;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Control.Imperative.Sfc;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.DistributedComponents;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.DeviceManagement;
using ZalveLia.Acf.Fieldbus.Aam.Monitor;
using ZalveLia.Acf.Fieldbus.Debug;
using ZalveLia.Acf.Fieldbus.Monitor;
using ZalveLia.DotNet.Util;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Control.Imperative;
using ZalveLia.ObviFen.Control.Imperative.Ld;
using ZalveLia.ObviFen.Control.Imperative.Sfc;
using ZalveLia.ObviFen.Core;
using ZalveLia.ObviFen.Core.DistributedComponents;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.ObviFen.Utilities;
using log4net;
using Microsoft.Win32;
using Softing.OPCToolbox;
using Softing.OPCToolbox.Client;

namespace ZalveLia.ObviFen.DeviceManagement
{
    /// <summary>
    /// Used to manage the online sessions on ZalveLia 5 resources with the OPC communication.
    /// All POU breakpoint addition and removal are executed by this class also.
    /// </summary>
    public partial class Isa5OnlineSessionManager : AcfOnlineSessionManager, IIsa5OnlineSessionManager
    {
        /// <summary>
        /// Adds a breakpoint to the given breakpoint. Only POU breakpoints could be added.
        /// </summary>
        /// <param name="obj">Breakpoint object for which to create OPC item and value.</param>
        /// <returns></returns>
        public bool AddBreakpoint(IAcfBreakpoint obj)
        {
            // Only argument exceptions are caught; each is logged and turns into a false result,
            // the same as a failed write or a non-DEBUG state.
            try
            {
                if (OnlineSessionManagerState == EnumOnlineSessionManagerState.DEBUG)
                {
                    string resourceFullName;
                    Isa5Resource resource;
                    string key = string.Empty;

                    // One-element array left null, passed as the second Write argument alongside
                    // the single item id.
                    var itemNames = new string[1];
                    // The final true asks for the breakpoint type prefix on SFC commands; a null
                    // or empty result means no resource, POU or step was resolved, so nothing is
                    // written and false is returned.
                    string result = CreateOpcServerBreakpointInformation(obj, out resourceFullName, out resource, out key, true);
                    if (!string.IsNullOrEmpty(result))
                    {
                        // The command text travels as the item value, with quality not set and a
                        // default DateTime timestamp.
                        var values = new[] { new ValueQT(result.ToString(), EnumQuality.QUALITY_NOT_SET, new DateTime()) };
                        int[] results;
                        // Every set command for a resource goes to the same item: the lowercased
                        // resource name followed by the lowercased Setbreakpoint suffix.
                        int writeResult = DaSession.Write(new[] { resourceFullName + Setbreakpoint.ToLower() }, itemNames, values, out results, null);

                        // Both the call result and the per-item result at index 0 must report
                        // success before any local state is changed.
                        if (ResultCode.SUCCEEDED(writeResult) && results[0] == ResultCode.S_OK)
                        {
                            if (resource != null)
                            {
                                // The key is built the same way RemoveBreakpoint builds it, so the
                                // entry can be found again; with no resource, nothing is recorded
                                // but true is still returned.
                                resource.DebugSession.BreakpointHashtable.Add(key, obj);
                            }

                            return true;
                        }
                        // Reached only when the write fails; an empty command text returns false
                        // without logging.
                        logger.Error(Globalization.DeviceManagement.SetBreakpointError);
                    }
                }
            }
            catch (ArgumentNullException le)
            {
                Log(le);
            }
            catch (ArgumentOutOfRangeException loe)
            {
                Log(loe);
            }
            catch (ArgumentException ae)
            {
                // This catch follows its two derived exception types, as C# requires; all three
                // only log.
                Log(ae);
            }

            return false;
        }

        /// <summary>
        /// Removes the given breakpoint. Only POU breakpoints could be removed.
        /// </summary>
        /// <param name="obj"></param>
        public bool RemoveBreakpoint(IAcfBreakpoint obj)
        {
            // Mirrors AddBreakpoint, but passes false so SFC commands omit the type prefix and
            // writes to the Removebreakpoint item. It logs nothing on a failed write, and a plain
            // ArgumentException is not caught here.
            try
            {
                if (OnlineSessionManagerState == EnumOnlineSessionManagerState.DEBUG)
                {
                    string resourceFullName;
                    Isa5Resource resource;
                    string key;
                    var itemNames = new string[1];
                    string result = CreateOpcServerBreakpointInformation(obj, out resourceFullName, out resource, out key, false);

                    if (!string.IsNullOrEmpty(result))
                    {
                        var values = new[] { new ValueQT(result.ToString(), EnumQuality.QUALITY_NOT_SET, new DateTime()) };
                        int[] results;
                        int writeResult = DaSession.Write(new[] { resourceFullName + Removebreakpoint.ToLower() }, itemNames, values, out results, null);

                        if (ResultCode.SUCCEEDED(writeResult) && results[0] == ResultCode.S_OK)
                        {
                            if (resource != null)
                            {
                                resource.DebugSession.BreakpointHashtable.Remove(key);
                            }

                            return true;
                        }
                    }
                }
            }
            catch (ArgumentNullException le)
            {
                Log(le);
            }
            catch (ArgumentOutOfRangeException loe)
            {
                Log(loe);
            }

            return false;
        }

        /// <summary>
        /// Returns the command text, or null when outside DEBUG or when the target cannot be
        /// resolved; all out values are reset first, so early returns leave them null.
        /// </summary>
        private string CreateOpcServerBreakpointInformation(IAcfBreakpoint obj, out string resourceFullName, out Isa5Resource resource, out string key, bool isAdded)
        {
            string result = null;

            key = null;
            resource = null;
            resourceFullName = null;

            string pouName = string.Empty;
            if (OnlineSessionManagerState == EnumOnlineSessionManagerState.DEBUG)
            {
                // SFC breakpoints are addressed by element path rather than by POU number and
                // line.
                if (obj is IAcfSfcBreakpoint)
                {
                    IAcfSfcBreakpoint sfcBreakpoint = (IAcfSfcBreakpoint)obj;
                    IAcfResource acfResource = null;
                    // Context may not be a variable; the helper then locates the resource from the
                    // element itself, and resourceFullName stays empty if no resource and POU are
                    // found.
                    var elementName = this.CreateSfcElementOpcServerFormatName(sfcBreakpoint.SfcElement, obj.Context as IAcfVariable, out acfResource, out resourceFullName);
                    elementName = elementName.ToLower();
                    if (isAdded)
                    {
                        // Add command is Type, the breakpoint type's integer value, Var, then the
                        // lowercased element path; the remove command below sends only Var and the
                        // path.
                        result = Type + ((int)sfcBreakpoint.BreakpointType) + Var + elementName;
                    }
                    else
                    {
                        result = Var + elementName;
                    }
                    resource = acfResource as Isa5Resource;
                    if (resource != null)
                    {
                        // Concatenating the element's full name with the enum name lets one
                        // element hold a separate entry per breakpoint type.
                        key = sfcBreakpoint.SfcElement.FullName + sfcBreakpoint.BreakpointType;
                    }
                }
                else
                {
                    // When the context is a typed element, the resource is searched from that
                    // context; otherwise it is searched from the language container.
                    var variable = obj.Context as IAcfTypedElement;
                    var pou = AcfUtility.SearchInParent<IAcfPou>(obj.LanguageContainer);
                    if (variable == null)
                    {
                        resource = AcfUtility.SearchInParent<Isa5Resource>(obj.LanguageContainer);
                    }
                    else
                    {
                        resource = AcfUtility.SearchInParent<Isa5Resource>(obj.Context);
                    }
                    if ((resource != null) && (pou != null))
                    {
                        // In multiple-project mode the full name is kept; otherwise everything up
                        // to the first dot is dropped, e.g. "Proj.Res1" becomes "res1". With no
                        // dot, IndexOf gives -1, so the whole name is kept.
                        if (multipleProjectMode)
                        {
                            resourceFullName = ((IAcfNamedPart)resource).FullName.ToLower();
                        }
                        else
                        {
                            resourceFullName = ((IAcfNamedPart)resource).FullName.Substring(((IAcfNamedPart)resource).FullName.IndexOf(".") + 1).ToLower();
                        }
                        pouName = pou.Name.ToUpper();

                        // For a breakpoint reached through a variable, the variable's data type
                        // name replaces the POU name in the lookup.
                        if (variable != null) pouName = variable.DataType.Name.ToUpper();
                        // Gives a 1-based position in DwlOrder, e.g. the third entry gives "3"; a
                        // name not in the list gives -1 + 1, so "0" is sent.
                        int pouIndex = resource.DebugSession.DwlOrder.IndexOf(pouName) + 1;
                        var pouNumber = pouIndex.ToString();

                        // LD rung maps the row of elements inside it to register more than one row when displaying a breakpoint.
                        var lineNumber = (int)(obj.Location.Line);
                        // For LD rung expressions, the rung's starting Y coordinate stands in for
                        // the location line, so the whole rung maps to one step.
                        var expBreakpoint = obj as Isa5ExpressionBreakpoint;
                        if (expBreakpoint != null && expBreakpoint.Expression is Isa5QLDRung)
                        {
                            var rung = expBreakpoint.Expression as Isa5QLDRung;
                            lineNumber = rung.StartOfRungYCoord;
                        }
                        List<int> steps = resource.DebugSession.GetStepInformation(pou, this);
                        int inc_line = steps.IndexOf(lineNumber);
                        if (inc_line >= 0) lineNumber = inc_line + 1;
                        else return null;
                        key = pouNumber + lineNumber;
                        // Command text is Pou, the POU number, Line, then the step position.
                        result = Pou + pouNumber + Line + lineNumber;
                    }
                    else
                    {
                        // Without both a resource and a POU there is nothing to address.
                        return null;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Builds the dotted OPC path of an SFC element. It returns an empty string and an empty
        /// resourceFullName when no resource (or, without a variable, no POU) is found, and the
        /// resource out value may then be null.
        /// </summary>
        private string CreateSfcElementOpcServerFormatName(IAcfSfcElement sfcElement, IAcfVariable acfVariable, out IAcfResource resource, out string resourceFullName)
        {
            string result = string.Empty;
            resourceFullName = string.Empty;
            if (acfVariable != null)
            {
                resource = AcfUtility.SearchInParent<IAcfResource>(acfVariable);
                if (resource != null)
                {
                    if (multipleProjectMode)
                    {
                        resourceFullName = ((IAcfNamedPart)resource).FullName.ToLower();
                    }
                    else
                    {
                        resourceFullName = ((IAcfNamedPart)resource).FullName;
                        resourceFullName = resourceFullName.Substring(resourceFullName.IndexOf(".") + 1).ToLower();
                    }
                    string pouName = string.Empty;
                    string varName = string.Empty;
                    string pathSeperator = string.Empty;

                    // Local variables need the container to be appended before sfc element name.
                    if (GetParent(acfVariable) is IAcfProgram)
                    {
                        // Program-local variables are separated from their program name by a
                        // slash.
                        pathSeperator = "/";
                        pouName = GetParentName(acfVariable);
                        // Takes the part of the variable's full name after the first occurrence of
                        // pouName plus one separator character, e.g. "Res.Prog1.inst" with pouName
                        // "Prog1" gives "inst".
                        varName = acfVariable.FullName.Substring(acfVariable.FullName.IndexOf(pouName) + pouName.Length + 1).ToLower();
                    }

                    // Functional Blocks' local variables dont need their container to be appended before sfc element name.
                    else
                    {
                        // For function block POUs, the parent name is prefixed with a dot when it
                        // is non-empty. For other POU kinds, no prefix is added, giving paths such
                        // as "res1..inst.__s1".
                        var pou = AcfUtility.SearchInParent<IAcfPou>(sfcElement);
                        if (pou != null && pou.Kind == AcfPouKind.FunctionBlock)
                        {
                            pouName = GetParentName(acfVariable);
                            if (!String.IsNullOrEmpty(pouName))
                                pathSeperator = ".";
                            else pouName = "";
                        }
                        varName = acfVariable.Name;
                    }

                    // Example: resource "res1", program "Prog", variable "Inst" and element "S1"
                    // give "res1.prog/inst.__s1".
                    result = resourceFullName + "." + pouName.ToLower() + pathSeperator + varName.ToLower() + ".__" + sfcElement.Name.ToLower();
                }
            }
            else
            {
                // Without a variable, the element's own enclosing resource and POU are used.
                resource = AcfUtility.SearchInParent<IAcfResource>(sfcElement);
                var pou = AcfUtility.SearchInParent<IAcfPou>(sfcElement);

                if ((resource != null) && (pou != null))
                {
                    if (multipleProjectMode)
                    {
                        resourceFullName = ((IAcfNamedPart)resource).FullName.ToLower();
                    }
                    else
                    {
                        resourceFullName = ((IAcfNamedPart)resource).FullName.Substring(((IAcfNamedPart)resource).FullName.IndexOf(".") + 1).ToLower();
                    }
                    // POU and element names keep their case here, e.g. "res1.Main/Step2".
                    // AddBreakpoint lowercases the whole path afterwards, but ForceSfcTransition
                    // sends it as built.
                    result = resourceFullName + "." + pou.Name + "/" + sfcElement.Name;
                }
            }
            return result;
        }

        /// <summary>
        /// Forces an OPC read to an OPC value corresponding to the transition specified.
        /// </summary>
        /// <param name="sfcElement">Parameter with a name, an associated number, and a resource name.</param>
        /// <param name="context">Parameter context to find the pou and the resource if sfcElement is
        /// embedded inside a pou.</param>
        /// <returns>Return true if the force succeeded.</returns>
        public bool ForceSfcTransition(IAcfSfcElement sfcElement, IAcfServiceProviderElement context)
        {
            // Writes the element path to the Forcesfctransition item, only in DEBUG state and
            // while the resource's debug session status is not Undefined.
            try
            {
                string[] itemNames = new string[1];
                string result = "";
                string resourceFullName = "";
                IAcfResource resource;
                result = CreateSfcElementOpcServerFormatName(sfcElement, context as IAcfVariable, out resource, out resourceFullName);
                // An empty resourceFullName means the element path could not be built, so nothing
                // is written.
                if ((resource != null) && (!string.IsNullOrEmpty(resourceFullName)))
                {
                    var values = new[] { new ValueQT(result.ToString(), EnumQuality.QUALITY_NOT_SET, new DateTime()) };
                    int[] results;
                    if (OnlineSessionManagerState == EnumOnlineSessionManagerState.DEBUG && ((Isa5Resource)resource).DebugSession.Status != AcfOnlineStatus.Undefined)
                    {
                        int writeResult = DaSession.Write(new[] { resourceFullName + Forcesfctransition.ToLower() }, itemNames, values, out results, null);
                        if (ResultCode.SUCCEEDED(writeResult) && results[0] == ResultCode.S_OK)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (ArgumentNullException ae)
            {
                Log(ae);
            }
            catch (ArgumentOutOfRangeException ae)
            {
                Log(ae);
            }

            return false;
        }

        [SuppressMessage("Microsoft.Design", "CA1031")]
        private IAcfUploadSession StartResourceUploadCore(IAcfResource resource)
        {
            // The session is returned whether or not the upload worked; the outcome is stored on
            // it by ResourceUpload.
            var uploadSession = new Isa5UploadSession(this);

            try
            {
                // Get the resource name used for the opc action
                string resourceFullName;
                if (multipleProjectMode)
                {
                    resourceFullName = ((IAcfNamedPart)resource).FullName.ToLower();
                }
                else
                {
                    resourceFullName = ((IAcfNamedPart)resource).FullName.Substring(((IAcfNamedPart)resource).FullName.IndexOf(".") + 1).ToLower();
                }

                // Runs on the caller's thread, so the caller blocks until the write and import
                // finish.
                Exception e = this.ResourceUpload(resource, resourceFullName, uploadSession);

                // Log success/failure with user
                string message;

                if (e != null)
                {
                    message = Globalization.DeviceManagement.UploadFailed + ((AcfElement)uploadSession).Comment + ": " + e.Message;

                    // When the target produced no archive, a non-empty setting names a resource
                    // string that replaces the message with its localized text.
                    if (e.Message.Equals(Globalization.DeviceManagement.MissingFileOnTarget))
                    {
                        if (!string.IsNullOrEmpty(Isa5Settings.Current.MissingEmbeddedFileMessage))
                        {
                            message = Globalization.DeviceManagement.ResourceManager.GetString(Isa5Settings.Current.MissingEmbeddedFileMessage);
                        }
                    }

                    AcfOutputUtility.OutputService.WriteToStatusBar(message);
                    AcfOutputUtility.OutputService.PrintToOutputWindow("------ " + message + " ------", true);
                    logger.Error(message);
                }

                // Close the ZalveLia Open Server connection
                if (uploadSession.Manager.OnlineSessionManagerState != EnumOnlineSessionManagerState.DEBUG)
                {
                    if (DaSession != null)
                    {
                        logger.Debug("Stop OPC connection for " + ((IAcfNamedPart)resource).Name + " Upload");
                    }
                    // Outside DEBUG, the connection opened for the upload is closed and the
                    // manager is returned to IDLE; in DEBUG, it stays open for the debug session.
                    uploadSession.Manager.DisconnectDaSession();
                    uploadSession.Manager.OnlineSessionManagerState = EnumOnlineSessionManagerState.IDLE;
                }

                int _errors = 0;

                if (File.Exists(opcLogPath))
                {
                    // The count returned by DumpLog(false) is treated as errors, but only when the
                    // OPC log file exists.
                    _errors = DumpLog(false);
                }

                if (_errors > 0 || e != null)
                {
                    // One resource is uploaded per call, so the summary reports either one failure
                    // or one success, with zero for the other counts.
                    message = Globalization.DeviceManagement.Upload + "0 " + Globalization.DeviceManagement.Succeeded + ", 1 " + Globalization.DeviceManagement.Failed + ", 0 " + Globalization.DeviceManagement.UpToDate + " ,0 " + Globalization.DeviceManagement.Skipped;
                }
                else
                {
                    message = Globalization.DeviceManagement.Upload + "1 " + Globalization.DeviceManagement.Succeeded + ", 0 " + Globalization.DeviceManagement.Failed + ", 0 " + Globalization.DeviceManagement.UpToDate + ", 0 " + Globalization.DeviceManagement.Skipped;
                }

                AcfOutputUtility.OutputService.WriteToStatusBar(message);
                AcfOutputUtility.OutputService.PrintToOutputWindow("------ " + message + " ------", true);
                logger.Info(message);
            }
            catch (ArgumentOutOfRangeException ae)
            {
                Log(ae);
            }

            return uploadSession;
        }

        [SuppressMessage("Microsoft.Design", "CA1031")]
        private IAcfUploadSession StartResourceUploadAsyncCore(IAcfResource resource)
        {
            // Returns at once; the worker thread reports the result later through NotifyCompleted.
            var uploadSession = new Isa5UploadSession(this);

            // Launch a new thread to perform the action asynchronously
            try
            {
                // The name is computed before the thread starts, so argument exceptions from it
                // reach the catches below rather than the worker.
                string resourceFullName;
                if (multipleProjectMode)
                {
                    resourceFullName = ((IAcfNamedPart)resource).FullName.ToLower();
                }
                else
                {
                    resourceFullName = ((IAcfNamedPart)resource).FullName.Substring(((IAcfNamedPart)resource).FullName.IndexOf(".") + 1).ToLower();
                }
                var workerThread = new Thread(() =>
                {
                    try
                    {
                        var configuration = AcfUtility.SearchInParent<Isa5Configuration>(resource);
                        Exception e = null;
                        // Need to test if the target is already present before starting the upload
                        if (configuration != null && this.IsTargetAlive(configuration, true) == true)
                        {
                            // Success and failure from the upload itself are both delivered
                            // through NotifyCompleted with cancelled set to false.
                            e = this.ResourceUpload(resource, resourceFullName, uploadSession);
                            uploadSession.NotifyCompleted(e, cancelled: false, userState: null);
                        }
                        else
                        {
                            // A missing configuration or a target that is not alive is reported as
                            // an InvalidOperationException, with "???" shown when there is no
                            // configuration name.
                            e = new InvalidOperationException(
                                        Globalization.DeviceManagement.TargetRunningDevice +
                                        (configuration == null ? "???" : configuration.Name) +
                                        Globalization.DeviceManagement.IsNotAlive);
                            uploadSession.NotifyCompleted(e, cancelled: false, userState: null);
                        }
                    }
                    catch (Exception ex)
                    {
                        // An unexpected exception is shown through the UI shell when that service
                        // exists; NotifyCompleted is not called on this path.
                        IAcfUIShell shell = this._library.GetService(typeof(SAcfUIShell)) as IAcfUIShell;
                        if (shell !=null)
                        {
                            shell.ReportError("Resource Upload Thread Error", ex, this.GetType(), string.Empty);
                        }
                    }
                    return;
                })
                {
                    Name = "StartUpload " + ((IAcfNamedPart)resource).FullName
                };
                workerThread.Start();
            }
            catch (ArgumentNullException e) { Log(e); }
            catch (ArgumentOutOfRangeException e) { Log(e); }
            catch (InvalidOperationException e) { Log(e); }
            catch (ThreadStateException e) { Log(e); }
            catch (OutOfMemoryException e) { Log(e); }

            return uploadSession;
        }

        /// <summary>
        /// InvalidOperationException from any step becomes the return value. ArgumentNullException
        /// and SecurityException are only logged and leave the result null.
        /// </summary>
        private Exception ResourceUpload(IAcfResource resource,
                string resourceFullName, Isa5UploadSession uploadSession)
        {
            Exception exception = null;
            try
            {
                // Notify progression info.
                string message = Globalization.DeviceManagement.StartUploading + ((Isa5Resource)resource).Number;
                AcfOutputUtility.OutputService.WriteToStatusBar(message);
                AcfOutputUtility.OutputService.PrintToOutputWindow("------ " + message + " ------", true);
                logger.Error(message);

                var parameters = new string[1];
                var importPath = ((IAcfFileSystemBound)resource).GetFileSystemPath(
                    AcfFileSystemBindingKind.Import).FullName;
                var values = new[] { new ValueQT(importPath, EnumQuality.QUALITY_NOT_SET, new DateTime()) };
                var targetArchive = Isa5Utility.GetTargetFileFullPathForUpload((Isa5Resource)resource);

                // If target archive exists then remove the file.
                if (File.Exists(targetArchive))
                {
                    // The old archive is deleted first, so the existence check after the write
                    // sees only a file present after this upload's command.
                    File.Delete(targetArchive);
                }

                if (DaSession == null)
                {
                    logger.Debug("Start OPC connection for " + ((IAcfNamedPart)resource).Name + " Upload");
                }

                // The session is initialized on every upload; the debug line above only records
                // that none existed beforehand.
                this.InitDaSession(resource);

                int[] results;
                // The value written is the resource's import directory path; success of the call
                // alone is checked, not the per-item result.
                int writeResult = DaSession.Write(new[] { resourceFullName + Upload.ToLower() }, parameters, values, out results, null);
                if (ResultCode.SUCCEEDED(writeResult))
                {
                    Isa5DistributedWrappersHost host =
                        new Isa5DistributedWrappersHost(
                            resource.GetService(typeof(IAcfPortFactory)) as IAcfPortFactory);
                    // After a successful write, a missing archive and a declined import each
                    // become an InvalidOperationException with their own message.
                    if (File.Exists(targetArchive))
                    {
                        if (!host.Import((Isa5Resource)resource, targetArchive))
                        {
                            exception = new InvalidOperationException(Globalization.ImportExport.Cancel);
                        }

                    }
                    else
                    {
                        exception = new InvalidOperationException(Globalization.DeviceManagement.MissingFileOnTarget);
                    }
                }
                else
                {
                    exception = new InvalidOperationException(Globalization.DeviceManagement.UploadError);
                }
            }
            catch (InvalidOperationException e)
            {
                exception = e;
            }
            catch (ArgumentNullException e) { Log(e); }
            catch (SecurityException e) { Log(e); }
            // Stored on the session so callers of either start method can read the same outcome
            // that is returned.
            uploadSession.Exception = exception;
            return exception;
        }
    }
}
