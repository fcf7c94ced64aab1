/*
 * Imports and exports IEC 61131 project elements between the workbench model and binary envelopes,
 * carried either in a compressed archive file or in a caller-supplied stream. On import, the
 * public overloads check their arguments and pass to ImportWorker, which chooses the file or
 * stream path. Both paths deserialize and convert an envelope through the destination's port
 * factory. ImportEnvelop then merges configuration and resource properties, sorts the envelope's
 * root elements into one owner group per destination, runs the import session and finally creates
 * any interrupts. On export, ExportWorker either writes a temporary directory and compresses it,
 * or serializes straight into the stream; in both cases ExportElement chooses a source element
 * from the content flags and fills the export session. The workers catch every runtime failure,
 * send its message to the logger or the output pane, and return false; _importSilent carries the
 * silent option from ImportWorker to the progress callback.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.DistributedComponents;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.DataImport;
using ZalveLia.Acf.DeviceManagement;

using ZalveLia.Acf.VsxBase.Utility;

using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Core.DistributedComponents;
using ZalveLia.ObviFen.Core.Rights;
using ZalveLia.ObviFen.DataImport;
using ZalveLia.ObviFen.DeviceManagement;
using ZalveLia.ObviFen.Globalization;

using ZalveLia.ObviFen.Utilities;
using ZalveLia.Workbench.Aam.Core.Authoring;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;

namespace ZalveLia.ObviFen.Workbench.ImportExport
{
    using ImportExport = ZalveLia.ObviFen.Globalization.ImportExport;
    using Utilities = ZalveLia.Acf.VsxBase.Utility.Utilities;
    using AcfObjectStatus = ZalveLia.Acf.AcfElementStatus;

    /// <summary>
    /// Apart from the lazily cached notification service and the silent flag of the current import,
    /// instances hold no state; the feature permission is cached in a static field shared by all
    /// instances.
    /// </summary>
    public class Isa5ImportExportService : IIsa5ImportExportService
    {
        /// <summary>
        /// Identifier handed to the global feature matrix when
        /// RemoveOnlineChangeRestrictedFeaturePermission builds its local feature matrix; no other
        /// member reads it.
        /// </summary>
        private static readonly Guid LocalFmGuid = new Guid("18EEB62D-EC97-4167-BC1D-4249DB7E6106");

        /// <summary>
        /// Resolved from the global service provider on first use and cached in
        /// _importExportNotificationService. If the lookup fails or returns another type, the cast
        /// yields null, nothing is cached and every later read repeats the lookup, so callers must
        /// test for null each time.
        /// </summary>
        private IWbImportExportNotificationService ImportExportNotificationService
        {
            get { return _importExportNotificationService ?? (_importExportNotificationService = Utilities.GetGlobalService(typeof(IWbImportExportNotificationService)) as IWbImportExportNotificationService); }
        }

        #region Import

        /// <summary>
        /// Argument exceptions thrown here reach the caller directly, because they are raised
        /// before ImportWorker's try block; only failures during the import itself are turned into
        /// a false return.
        /// </summary>
        public bool Import(string inputFile, IAcfServiceProviderElement rootDestinationElement, ImportExportOptions options, TextWriter errorMessageWriter)
        {
            if(string.IsNullOrEmpty(inputFile))
            {
                throw new ArgumentNullException(@"You must supply a input file.",@"inputFile");
            }
            if(rootDestinationElement==null)
            {
                throw new ArgumentNullException(@"rootDestinationElement");
            }
            if(options==null)
            {
                throw new ArgumentNullException(@"options");
            }

            return ImportWorker(inputFile,null, rootDestinationElement, options, errorMessageWriter);
        }

        /// <summary>
        /// Passes a null file name, which makes ImportWorker take the stream branch; the caller
        /// keeps ownership of the stream, and nothing in the import path closes it.
        /// </summary>
        public bool Import(Stream stream, IAcfServiceProviderElement rootDestinationElement, ImportExportOptions options, TextWriter errorMessageWriter)
        {
            if(stream==null)
            {
                throw new ArgumentNullException(@"stream");
            }
            if(rootDestinationElement==null)
            {
                throw new ArgumentNullException(@"rootDestinationElement");
            }
            if(options==null)
            {
                throw new ArgumentNullException(@"options");
            }

            return ImportWorker(null,stream, rootDestinationElement, options, errorMessageWriter);
            
        }

        /// <summary>
        /// Import Stream or File
        /// </summary>
        /// <param name="inputFile">File to Import</param>
        /// <param name="stream">Stream to Import</param>
        /// <param name="rootDestinationElement">Destination Element</param>
        /// <param name="options">Import options</param>
        /// <param name="errorMessageWriter">Error output</param>
        /// <returns></returns>
        [SuppressMessage(@"Microsoft.Design", @"CA1031:DoNotCatchGeneralExceptionTypes")]
        private bool ImportWorker(string inputFile, Stream stream, IAcfServiceProviderElement rootDestinationElement, ImportExportOptions options, TextWriter errorMessageWriter)
        {
            // Kept on the instance because ImportSessionProgressionCallback only receives event
            // arguments and must learn from here whether to print; each import overwrites the
            // value.
            _importSilent = options.Silent;
            try
            {
                // A non-silent import clears the pane first, so the pane afterwards holds only
                // this import's progress and error messages.
                if (!options.Silent)
                {
                    VsOutput.ClearOutputWindow(ImportExport.OutputWindowPaneName);
                }

                // A non-null file name wins and the stream argument is ignored; the public
                // overloads always pass exactly one of the two.
                if(inputFile!=null)
                {
                    ImportFromFile(inputFile, rootDestinationElement, options);
                }
                else
                {
                    ImportFromStream(stream, rootDestinationElement, options);
                }
                return(true);
            }
            catch(Exception e)
            {
                // Every exception type lands here, including file-not-found, invalid archive
                // format, disallowed destination and failures inside the session. The message goes
                // to the logger when silent, or to the output pane otherwise, and is also written
                // to errorMessageWriter when one was supplied.
                if(options.Silent)
                {
                    Isa5Logger.Logger.Error(e.Message);
                }
                else
                {
                    VsOutput.PrintToOutputWindow(e.Message, true, ImportExport.OutputWindowPaneName);
                }

                if(errorMessageWriter!=null)
                {
                    errorMessageWriter.WriteLine(e.Message);
                }
                return(false);
            }
        }

        /// <summary>
        /// Steps run in a fixed order: existence check, port factory lookup, envelope read, session
        /// creation, import, and finally optional deletion. The source file is deleted only after
        /// ImportEnvelop returns without throwing, so a failed import always leaves the file in
        /// place.
        /// </summary>
        protected virtual void ImportFromFile(string inputFile, IAcfServiceProviderElement rootDestinationElement, ImportExportOptions options)
        {
            if(!File.Exists(inputFile))
            {
                throw new FileNotFoundException(ImportExport.MessageFileNotFound,inputFile);
            }

            // The factory comes from the destination's service provider, so the converter, channel
            // and session all belong to the model that receives the elements; a missing factory
            // aborts with InvalidOperationException before the file is opened.
            IAcfPortFactory portFactory = (IAcfPortFactory)rootDestinationElement.GetService(typeof(IAcfPortFactory));
            if(portFactory==null)
            {
                throw new InvalidOperationException(ImportExport.ServiceUnhandledException);
            }
            IAcfEnvelope envelope = ReadEnvelopeFromZip(portFactory, inputFile);
            IAcfImportSession importSession = portFactory.CreateImportSession(envelope);
            ImportEnvelop(envelope, importSession, rootDestinationElement, options);
            if(options.DeleteImportedFileOnSuccess)
            {
                File.Delete(inputFile);
            }
        }

        /// <summary>
        /// Stream counterpart of ImportFromFile; it has no existence check and no deletion step,
        /// and it leaves the stream open for the caller.
        /// </summary>
        protected virtual void ImportFromStream(Stream stream, IAcfServiceProviderElement rootDestinationElement, ImportExportOptions options)
        {
            if(stream==null)
            {
                throw new ArgumentNullException(@"stream");
            }

            IAcfPortFactory portFactory = (IAcfPortFactory)rootDestinationElement.GetService(typeof(IAcfPortFactory));
            if(portFactory==null)
            {
                throw new InvalidOperationException(ImportExport.ServiceUnhandledException);
            }
            IAcfEnvelope envelope = ReadEnvelopeFromStream(portFactory, stream);
            IAcfImportSession importSession = portFactory.CreateImportSession(envelope);
            ImportEnvelop(envelope, importSession, rootDestinationElement, options);
        }
        
        /// <summary>
        /// Takes as the envelope the first archive entry whose name is not Summary.xml, extracts it
        /// into memory and deserializes it. Any exception raised while locating, extracting or
        /// reading that entry is rethrown as InvalidOperationException carrying the file name, with
        /// the original exception kept as the inner exception.
        /// </summary>
        private IAcfEnvelope ReadEnvelopeFromZip(IAcfPortFactory host, string inputFile)
        {
            if(host==null)
            {
                throw new ArgumentNullException(@"host");
            }

            // The instance is needed only for GetArchiveStream; listing the entries uses the
            // static GetArchiveFileInfos.
            Isa5Compression isaCompression = new Isa5Compression();
            try
            {
                SevenZip.ArchiveFileInfo archiveFileInfo = Isa5Compression.GetArchiveFileInfos(inputFile).FirstOrDefault(fileInfo => fileInfo.FileName != @"Summary.xml");
                System.IO.MemoryStream archiveStream = isaCompression.GetArchiveStream(inputFile, archiveFileInfo.FileName);
                return ReadEnvelopeFromStream(host, archiveStream);
            }
            catch(Exception e)
            {
                throw new InvalidOperationException(string.Format(ImportExport.InvalidFileFormat,inputFile),e);
            }
        }

        /// <summary>
        /// Builds the envelope in two stages: a binary distribution channel deserializes the raw
        /// envelope, and the factory's converter then turns it into the envelope that is returned.
        /// If the converter, the channel or the deserialized envelope is null, the same
        /// InvalidOperationException is thrown.
        /// </summary>
        private IAcfEnvelope ReadEnvelopeFromStream(IAcfPortFactory host, Stream stream)
        {
            IAcfEnvelopeConverter envelopeConverter = host.CreateEnvelopeConverter();
            if (envelopeConverter != null)
            {
                // Stays null unless a channel exists and deserializes something. The rewind just
                // below needs a seekable stream; setting Position on a non-seekable stream throws
                // NotSupportedException, which ImportWorker reports as a failed import.
                IAcfEnvelope envelope = null;
                // Despite the AcfDistributionChannel abstract class unconditionally setting Stream.Position = 0
                // we must ensure stream pos=0 for compressed archive stream. 
                stream.Position = 0;
                IAcfDistributionChannel channel = host.CreateDistributionChannel(stream, AcfProductionLayout.Binary);
                if (channel != null)
                {
                    envelope = channel.Deserialize();
                }
                if (envelope != null)
                {
                    return (envelopeConverter.Convert(envelope));
                }
            }
            throw new InvalidOperationException(ImportExport.ServiceUnhandledException);
        }

        /// <summary>Verify if an element can be imported under an element</summary>
        /// <param name="elementToImport">Element to import</param>
        /// <param name="rootDestinationElement">Destination element</param>
        /// <returns>True if element can be imported under selected element</returns>
        private static bool IsImportAllowed(IAcfElement elementToImport, IAcfServiceProviderElement rootDestinationElement)
        {
            // Interrupts and user system variables are accepted only on a resource. Any other
            // variable must have a parent in the envelope of exactly the same runtime type as the
            // destination: a variable whose envelope parent is a configuration can go onto a
            // configuration, but not onto a resource.
            if (elementToImport is IAcfVariable) // Global or resource variables
            {
                if ((elementToImport is IIsa5ResourceUserSystemVariable && rootDestinationElement is IAcfResource)
                    || (elementToImport is IIsa5ResourceInterrupt && rootDestinationElement is IAcfResource))
                {
                    return true;
                }
                else
                {
                    // Import resource variables only on resource, and global variables on configuration, library and package
                    return (elementToImport.Parent.GetType() == rootDestinationElement.GetType());
                }
            }
            // Programs, functions and function blocks go only under a resource, resources only
            // under a configuration, and configurations or whole libraries only under a 61131
            // library.
            if (elementToImport is IAcfProgram || elementToImport is IAcfFunction || elementToImport is IAcfFunctionBlock) // Pou
            {
                return (rootDestinationElement is IAcfResource);
            }
            if (elementToImport is IAcfResource)
            {
                return (rootDestinationElement is IAcfConfiguration);
            }
            if (elementToImport is IAcfConfiguration)
            {
                return (rootDestinationElement is IAcf61131Library);
            }
            if(elementToImport is IAcf61131Library)
            {
                return (rootDestinationElement is IAcf61131Library);
            }
            // Data types and defined words are accepted under any destination, because
            // GetRealDestination redirects them to the destination's root.
            if (elementToImport is IAcfDataType)
            {
                return true;
            }
            if (elementToImport is IAcfDefinedWord)
            {
                return true;
            }
            // Any other element type is refused, which makes ImportEnvelop abort the whole import
            // before the session receives anything.
            return false;
        }

        /// <summary>
        /// Chooses the owner that receives each element. Variables, POUs, resources and
        /// configurations go to the chosen destination itself; data types, defined words and whole
        /// libraries go to the destination's root, or to null when the root is not a service
        /// provider element. Unlisted types throw NotSupportedException, but ImportEnvelop calls
        /// IsImportAllowed first, and that method already rejects those types.
        /// </summary>
        private static IAcfServiceProviderElement GetRealDestination(IAcfElement elementToImport, IAcfServiceProviderElement rootDestinationElement)
        {
            if (elementToImport is IAcfVariable) // Resource or Global variables
            {
                return rootDestinationElement;
            }
            if (elementToImport is IAcfProgram || elementToImport is IAcfFunction || elementToImport is IAcfFunctionBlock) // Pou
            {
                return rootDestinationElement;
            }
            if (elementToImport is IAcfResource)
            {
                return rootDestinationElement;
            }
            if (elementToImport is IAcfConfiguration)
            {
                return rootDestinationElement;
            }
            if (elementToImport is IAcfDataType)
            {
                return rootDestinationElement.Root as IAcfServiceProviderElement;
            }
            if (elementToImport is IAcfDefinedWord)
            {
                return rootDestinationElement.Root as IAcfServiceProviderElement;
            }
            if(elementToImport is IAcf61131Library)
            {
                return rootDestinationElement.Root as IAcfServiceProviderElement;
            }
            throw new NotSupportedException();
        }

        /// <summary>
        /// Works in two phases. The first walks the envelope's root elements, checks each against
        /// the destination and the content flags, and collects the accepted ones into one owner
        /// group per real destination. The second runs the session over those groups. User system
        /// variables bypass the session: their values are copied into existing variables at once.
        /// Interrupts are collected and created only after the session closes, so that programs
        /// imported from the same envelope are already on the resource when each interrupt looks up
        /// its program by name.
        /// </summary>
        protected virtual void ImportEnvelop(IAcfEnvelope envelope, IAcfImportSession importSession, IAcfServiceProviderElement rootDestinationElement, ImportExportOptions options)
        {
            if(envelope==null)
            {
                throw new ArgumentNullException(@"envelope");
            }

            if(importSession==null)
            {
                throw new ArgumentNullException(@"importSession");
            }
            if(rootDestinationElement==null)
            {
                throw new ArgumentNullException(@"rootDestinationElement");
            }
            // Runs before any element is examined and writes straight onto the existing
            // configuration and resource, outside the session, so these property changes stay in
            // place even if a later step throws.
            MergeConfigurationAndResourceProperties(envelope,rootDestinationElement,options);

            // Keyed by real destination, so every element bound for the same owner shares one
            // IAcfOwnerParameters and therefore one duplicate action.
            Dictionary<IAcfServiceProviderElement, IAcfOwnerParameters> ownerParameters = new Dictionary<IAcfServiceProviderElement, IAcfOwnerParameters>();
            List<IIsa5ResourceInterrupt> interruptsToImport = new List<IIsa5ResourceInterrupt>();
            // Receives the destination of the first accepted interrupt. For variables
            // GetRealDestination always returns rootDestinationElement, so this ends up either
            // null or the import's destination.
            IAcfServiceProviderElement realDestination=null;

            foreach (IAcfElement importedElement in envelope.GetRootElements())
            {
                IAcfSymbolicElement sElement = importedElement as IAcfSymbolicElement;
                // Used only in the error message; elements without a symbolic name are reported by
                // their type name.
                string name = sElement != null ? sElement.Name : importedElement.GetType().Name;
                // One disallowed element aborts the import before the session runs; nothing has
                // been added to the session at that point.
                if (!IsImportAllowed(importedElement, rootDestinationElement))
                {
                    throw new InvalidOperationException(string.Format(ImportExport.MessageInvalidDestinationElement, name));
                }
                // Determine if element must be imported according to destination and elements options and type
                IAcfServiceProviderElement realDest = GetRealDestination(importedElement, rootDestinationElement);
                // Defaults for every element: not imported, with Skip as the duplicate action.
                // Data types, defined words and variables never change the action, so they always
                // reach the session with Skip.
                bool hasToBeImported = false;
                AcfImportDuplicateAction duplicateAction = AcfImportDuplicateAction.Skip;
                if (importedElement is IAcfVariable)
                {
                    IAcfVariable v = (IAcfVariable) importedElement;
                    // The parent test comes first. A variable whose envelope parent is a resource
                    // is therefore handled as an ordinary resource variable, even if it is also a
                    // user system variable or an interrupt. Only variables with some other parent
                    // reach the two special branches below.
                    if (v.Parent is IAcfResource)
                    {
                        if ((options.Content & ImportExportContent.UserLocalVariables) != 0)
                        {
                            hasToBeImported = true;
                        }
                    }
                    else if (v.Parent is IAcfPou)
                    {
                        // Variables owned by a POU in the envelope depend on UserGlobalVariables,
                        // not on UserLocalVariables.
                        if ((options.Content & ImportExportContent.UserGlobalVariables) != 0)
                        {
                            hasToBeImported = true;
                        }
                    }
                    else if (v is IIsa5ResourceUserSystemVariable)
                    {
                        if ((options.Content & ImportExportContent.UserLocalVariables) != 0)
                        {
                            // The variable is not imported as a new element. Its initial value is
                            // copied into the destination's existing variable of the same name,
                            // and the envelope copy is then disposed. If the destination does not
                            // provide variables, the cast yields null and
                            // OverwriteUserSystemVariable throws, which aborts the import.
                            OverwriteUserSystemVariable(v as IIsa5ResourceUserSystemVariable, realDest as IAcfVariableCollectionProvider);
                            v.DisposePart();
                        }
                    }
                    else if (v is IIsa5ResourceInterrupt)
                    {
                        if ((options.Content & ImportExportContent.UserInterrupts) != 0)
                        {
                            // Held back from the session and handled by ImportUserInterrupts once
                            // the session has closed.
                            interruptsToImport.Add((IIsa5ResourceInterrupt)v);
                            if (realDestination == null)
                            {
                                realDestination = realDest;
                            }
                        }
                    }
                }
                else if (importedElement is IAcfProgram)
                {
                    if ((options.Content & ImportExportContent.UserPrograms) != 0)
                    {
                        hasToBeImported = true;

                        // Maps the POU duplicate option onto the session's action: Replace becomes
                        // Overwrite, OverwriteWithWarning stays as it is, and CopyOf stays CopyOf.
                        // Any other value leaves Skip in place.
                        switch (options.DuplicatePouOption)
                        {
                            case DuplicatePouAction.Replace:
                                duplicateAction = AcfImportDuplicateAction.Overwrite;
                                break;
                            case DuplicatePouAction.OverwriteWithWarning:
                                duplicateAction = AcfImportDuplicateAction.OverwriteWithWarning;
                                break;
                            case DuplicatePouAction.CopyOf:
                                duplicateAction = AcfImportDuplicateAction.CopyOf;
                                break;
                        }
                    }

                }
                else if (importedElement is IAcfFunction)
                {
                    if ((options.Content & ImportExportContent.UserFunctions) != 0)
                    {
                        hasToBeImported = true;

                        // Same mapping as for programs, but it depends on the UserFunctions flag.
                        switch (options.DuplicatePouOption)
                        {
                            case DuplicatePouAction.Replace:
                                duplicateAction = AcfImportDuplicateAction.Overwrite;
                                break;
                            case DuplicatePouAction.OverwriteWithWarning:
                                duplicateAction = AcfImportDuplicateAction.OverwriteWithWarning;
                                break;
                            case DuplicatePouAction.CopyOf:
                                duplicateAction = AcfImportDuplicateAction.CopyOf;
                                break;
                        }
                    }
                }
                else if (importedElement is IAcfFunctionBlock)
                {
                    if ((options.Content & ImportExportContent.UserFunctionBlocks) != 0)
                    {
                        hasToBeImported = true;
                        // Same mapping again, this time for the UserFunctionBlocks flag.
                        switch (options.DuplicatePouOption)
                        {
                            case DuplicatePouAction.Replace:
                                duplicateAction = AcfImportDuplicateAction.Overwrite;
                                break;
                            case DuplicatePouAction.OverwriteWithWarning:
                                duplicateAction = AcfImportDuplicateAction.OverwriteWithWarning;
                                break;
                            case DuplicatePouAction.CopyOf:
                                duplicateAction = AcfImportDuplicateAction.CopyOf;
                                break;
                        }
                    }
                }
                else if(importedElement is IAcfResource)
                {

                    if ((options.Content & ImportExportContent.Resources) != 0)
                    {
                        // Resources and configurations share one switch: true overwrites an
                        // existing element, false imports the incoming one as a copy. Neither ever
                        // uses Skip.
                        duplicateAction = options.OverwriteDuplicatesConfigurationOrResource ? AcfImportDuplicateAction.Overwrite : AcfImportDuplicateAction.CopyOf;
                        hasToBeImported = true;
                    }
                }
                else if(importedElement is IAcfConfiguration)
                {
                    if ((options.Content & ImportExportContent.Configurations) != 0)
                    {
                        duplicateAction = options.OverwriteDuplicatesConfigurationOrResource ? AcfImportDuplicateAction.Overwrite : AcfImportDuplicateAction.CopyOf;
                        hasToBeImported = true;
                    }
                }
                else if (importedElement is IAcfDataType)
                {
                    if ((options.Content & ImportExportContent.UserDataTypes) != 0)
                    {
                        hasToBeImported = true;
                    }
                }
                else if (importedElement is IAcfDefinedWord)
                {
                    if ((options.Content & ImportExportContent.UserDefinedWords) != 0)
                    {
                        hasToBeImported = true;
                    }
                }
                else if(importedElement is IAcf61131Library)
                {
                    // A whole library is imported only when the Project flag is set, and it always
                    // overwrites.
                    if((options.Content & ImportExportContent.Project) != 0)
                    {
                        duplicateAction = AcfImportDuplicateAction.Overwrite;
                        hasToBeImported = true;
                    }
                    
                }

                // Elements that were not selected stay in the envelope and are never placed in any
                // owner group.
                if(hasToBeImported)
                {
                    IAcfOwnerParameters ownerParam;
                    // The first element grouped under a destination fixes that group's duplicate
                    // action; later elements only join the group. For example, if a resource
                    // variable comes before a program under the same resource, the group keeps
                    // Skip even when DuplicatePouOption is Replace.
                    if(ownerParameters.ContainsKey(realDest))
                    {
                        ownerParam=ownerParameters[realDest];
                    }
                    else
                    {
                        if(realDest is IAcfLibrary)
                        {
                            // The dictionary is still keyed by realDest, so all elements bound for
                            // that library share this single null-owner group.
                            ownerParam=importSession.AddOwnerParameters(null); // Must be Null. 
                        }
                        else
                        {
                            ownerParam=importSession.AddOwnerParameters(realDest);
                        }
                        // Registering the group before the action is set means each destination is
                        // added to the session at most once per import.
                        ownerParameters.Add(realDest, ownerParam);
                        ownerParam.DuplicateAction = duplicateAction;
                    }
                    ownerParam.ImportedElements.Add(importedElement);
                }
            }
            try
            {
                // Listeners are told that an import is running before the session starts work; the
                // finally block always reports Idle afterwards.
                if(ImportExportNotificationService!=null)
                {
                    ImportExportNotificationService.NotifyImportExportStatusChanged(AcfImportExportStatus.ImportLaunched);
                }
                importSession.ProgressionCallback += new System.EventHandler<AcfSessioinProgressEventArgs>(this.ImportSessionProgressionCallback);
                // Processes the owner groups built above; while it runs, progress messages arrive
                // through the callback subscribed on the line before.
                importSession.ImportParameterized();
                importSession.CloseSession();
                importSession.ProgressionCallback -= new System.EventHandler<AcfSessioinProgressEventArgs>(this.ImportSessionProgressionCallback);
                importSession = null; // Dispose off on the finally clause.
                if(interruptsToImport.Any())
                {
                    // Runs only after the session has closed, so elements imported by the session
                    // stay in place even if this step throws, for example when the destination is
                    // not an IIsa5Resource.
                    ImportUserInterrupts(realDestination as IIsa5Resource, interruptsToImport);
                }
            }
            finally
            { 
                // The status returns to Idle whether the import succeeded or threw, so listeners
                // are never left showing ImportLaunched.
                if(ImportExportNotificationService!=null)
                {
                    ImportExportNotificationService.NotifyImportExportStatusChanged(AcfImportExportStatus.Idle);
                }
                // The session is still referenced here only when a step up to the unsubscribe
                // threw; in that case the handler is detached and the session is disposed.
                if(importSession!=null)
                {
                    importSession.ProgressionCallback -= new EventHandler<AcfSessioinProgressEventArgs>(ImportSessionProgressionCallback);
                    importSession.Dispose();
                }
            }
        }

        /// <summary>
        /// Prints each non-empty progress message to the output pane unless the current import is
        /// silent; it reads _importSilent, which ImportWorker sets.
        /// </summary>
        private void ImportSessionProgressionCallback(object sender, AcfSessioinProgressEventArgs e)
        {
            if (!_importSilent)
            {
                if (!string.IsNullOrEmpty(e.Message))
                {
                    VsOutput.PrintToOutputWindow(e.Message, true, ImportExport.OutputWindowPaneName);
                }
            }
        }

        /// <summary>
        /// Finds the resource variable whose Name exactly equals the imported variable's name. When
        /// both initial values are Isa5ElementaryValue, it copies the string form. If no variable
        /// matches or either value is of another type, nothing changes and no error is raised.
        /// </summary>
        private static void OverwriteUserSystemVariable(IIsa5ResourceUserSystemVariable userSystemVar, IAcfVariableCollectionProvider resource)
        {
            if (resource == null)
            {
                throw new ArgumentNullException(@"Must be an IAcfVariableCollectionProvider.", @"ressource");
            }
            if (userSystemVar == null)
            {
                throw new ArgumentNullException(@"Must be an IIsa5ResourceUserSystemVariable.", @"userSystemVar");
            }
            IAcfVariable var = resource.Variables.FirstOrDefault(v => v.Name == userSystemVar.Name);
            if (var != null)
            {
                Isa5ElementaryValue val = var.InitialValue as Isa5ElementaryValue;
                Isa5ElementaryValue uVal = userSystemVar.InitialValue as Isa5ElementaryValue;
                if (val != null && uVal != null)
                {
                    val.StringValue = uVal.StringValue;
                }
            }
        }

        /// <summary>
        /// For each collected interrupt whose name is not yet on the resource, it creates a new
        /// interrupt and looks up three things: the target interrupt with the same name and data
        /// type name, a program on the resource with the same name, and whether an existing
        /// interrupt already uses that program. If any check fails, the interrupt is skipped
        /// without an error. For example, if an existing interrupt already runs program P, an
        /// imported interrupt naming P is skipped even though its own name is new.
        /// </summary>
        private static void ImportUserInterrupts(IIsa5Resource resource, List<IIsa5ResourceInterrupt> interruptsToImport)
        {
            if (resource == null)
            {
                throw new ArgumentNullException(@"Must be an IIsa5Resource", @"resource");
            }

            foreach (IIsa5ResourceInterrupt interruptToImport in interruptsToImport)
            {
                if (!resource.Interrupts.Any(v => v.Name == interruptToImport.Name))
                {
                    // If the created object is not the concrete Isa5ResourceInterrupt, the cast
                    // yields null and this interrupt is skipped.
                    Isa5ResourceInterrupt newInterrupt = resource.CreateInterrupt() as Isa5ResourceInterrupt;
                    if (newInterrupt != null)
                    {
                        IIsa5TargetInterrupt targetInterrupt = null;
                        // retrieve target interrupt
                        IIsa5Configuration configElement = resource.Parent as IIsa5Configuration;
                        // The target interrupt can be found only when the resource's parent is an
                        // IIsa5Configuration whose Info is an IIsa5Target; otherwise
                        // targetInterrupt stays null and the import of this interrupt is skipped.
                        if (configElement != null && configElement.Info is IIsa5Target)
                        {
                            IIsa5Target target = (IIsa5Target)configElement.Info;
                            targetInterrupt =
                                target.Interrupts.FirstOrDefault(
                                    interrupt => interrupt.Name == interruptToImport.Interrupt.Name
                                                 &&
                                                 interrupt.DataType.Name == interruptToImport.Interrupt.DataType.Name);
                        }
                        // Must find the interrupt on the target, otherwise ignore import
                        if (targetInterrupt != null)
                        {
                            // The program is looked up by name on the resource, so it must already
                            // exist there, either from before or from the session that has just
                            // run.
                            IIsa5Program program = resource.Pous.FirstOrDefault(p => p.Name == interruptToImport.Program.Name) as IIsa5Program;
                            if (program != null)
                            {
                                // Must ignore if already used by another interrupt
                                bool usedByOtherInterrupt = false;
                                foreach (IAcfVariable resourceInterrupt in resource.Interrupts)
                                {
                                    IIsa5Proxy proxy = resourceInterrupt as IIsa5Proxy;
                                    // Existing interrupts can be proxies, so the remote object is
                                    // unwrapped before its program is compared.
                                    IIsa5ResourceInterrupt interrupt = proxy != null ? proxy.Remote as IIsa5ResourceInterrupt : resourceInterrupt as IIsa5ResourceInterrupt;
                                    // ReferenceEquals compares object identity, so a match
                                    // requires the very program instance that was found in
                                    // resource.Pous.
                                    if (interrupt != null && ReferenceEquals(interrupt.Program, program))
                                    {
                                        usedByOtherInterrupt = true;
                                    }
                                }
                                if (!usedByOtherInterrupt)
                                {
                                    newInterrupt.Interrupt = targetInterrupt;
                                    newInterrupt.Program = program;
                                    newInterrupt.InitialValue = interruptToImport.InitialValue;
                                    resource.AddInterrupt(newInterrupt);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Acts only when Content equals exactly Configurations, Resources, UserPrograms,
        /// UserFunctions, UserFunctionBlocks, RetainVariables and UserLocalVariables, with nothing
        /// added or missing, and overwriting is enabled. It then casts the envelope to Isa5DataBox
        /// and its data set to ProjectStructure, reads the first configuration row, the first
        /// resource row and that resource's first properties row, and copies their values onto the
        /// destination's configuration and resource. An exception from a cast or from indexing
        /// reaches ImportWorker's handler.
        /// </summary>
        [SuppressMessage(@"Microsoft.Design", @"CA1031:DoNotCatchGeneralExceptionTypes")]
        private static void MergeConfigurationAndResourceProperties(IAcfEnvelope envelope, IAcfServiceProviderElement rootDestinationElement, ImportExportOptions options)
        {
            
            if((options.Content == (ImportExportContent.Configurations | ImportExportContent.Resources | ImportExportContent.UserPrograms | ImportExportContent.UserFunctions | ImportExportContent.UserFunctionBlocks | ImportExportContent.RetainVariables | ImportExportContent.UserLocalVariables))
                && options.OverwriteDuplicatesConfigurationOrResource)
            {
                Isa5DataBox dbox = (Isa5DataBox)envelope;
                ProjectStructure ds = (ProjectStructure) dbox.DataSet;

                ProjectStructure.ConfigurationsRow cRow = ds.Configurations[0];
                
                Isa5Configuration config;
                // The destination is used directly when it is itself a configuration; otherwise
                // the first configuration returned by GetThreadElements is used. When there is
                // none, the configuration values are not applied.
                if(rootDestinationElement is Isa5Configuration)
                {
                    config=(Isa5Configuration)rootDestinationElement;
                }
                else
                {
                    config=rootDestinationElement.GetThreadElements<Isa5Configuration>().FirstOrDefault();
                }
                if(config!=null)
                {
                    // Null columns fall back to defaults: empty text for comment and
                    // documentation, Inherit for online behavior, and false for IEC 61850 support.
                    config.Comment = cRow.IsSingleTextLineNull() ? string.Empty : cRow.SingleTextLine;
                    config.Documentation = cRow.IsCommentNull() ? string.Empty : cRow.Comment;
                    config.OnlineBehavior = (AcfOnlineBehavior)(cRow.IsOnlineBehaviorNull()? (int)AcfOnlineBehavior.Inherit : cRow.OnlineBehavior);
                    config.SupportIEC61850 = !cRow.IsSupportIEC61850Null() && cRow.SupportIEC61850;
                }

                ProjectStructure.ResourcesRow rRow = ds.Resources[0];
                ProjectStructure.Resource_propertiesRow rpRow = rRow.GetResource_propertiesRows()[0];

                Isa5Resource resource;
                // Located the same way as the configuration: the destination itself if it is a
                // resource, otherwise the first resource from GetThreadElements.
                if(rootDestinationElement is Isa5Resource)
                {
                    resource=(Isa5Resource)rootDestinationElement;
                }
                else
                {
                    resource=rootDestinationElement.GetThreadElements<Isa5Resource>().FirstOrDefault();
                }
                if(resource!=null)
                {
                    resource.Comment = rRow.IsSingleTextLineNull() ? string.Empty : rRow.SingleTextLine;
                    resource.Documentation = rRow.IsCommentNull() ? string.Empty : rRow.Comment;
                    // A null resource number becomes 0; the value is narrowed to short.
                    resource.Number = (short)(rRow.IsResourceNbNull() ? 0 : rRow.ResourceNb);
                    // ExecMode true selects Isa5ExecutionMode.Safe and false selects Fast.
                    resource.ExecutionMode = (rpRow.ExecMode ? Isa5ExecutionMode.Safe : Isa5ExecutionMode.Fast);
                    resource.IsTriggeringgCycles = rpRow.TrigCycles;
                    // The microsecond value wins when it is present and positive, then the
                    // millisecond value, and otherwise the cycle time is 0 ms. For example,
                    // CyUsTiming 500 with CyTiming 10 gives 500 µs, while CyUsTiming 0 with
                    // CyTiming 10 gives 10 ms.
                    if (!rpRow.IsCyUsTimingNull() && rpRow.CyUsTiming>0)
                    {
                        resource.CycleTime = rpRow.CyUsTiming;
                        resource.CycleTimeUnits = EnumCycleTimeUnits.µs;
                    }
                    else if(!rpRow.IsCyTimingNull() && rpRow.CyTiming>0)
                    {
                        resource.CycleTime= rpRow.CyTiming;
                        resource.CycleTimeUnits = EnumCycleTimeUnits.ms;
                    }
                    else
                    {
                        resource.CycleTime = 0; // CycleTime controller (URCYCL)
                        resource.CycleTimeUnits = EnumCycleTimeUnits.ms;
                    }
                    resource.IsDetectingErrors = rpRow.DeErrors;
                    resource.NumberOfStoredErrors = rpRow.NbStErrors;
                    resource.OnlineBehavior = (AcfOnlineBehavior)(rpRow.IsOnlineBehaviorNull() ? (int)AcfOnlineBehavior.Inherit : rpRow.OnlineBehavior);
                    // These values are narrowed to byte; the nullable columns among them default
                    // to 0.
                    resource.SFCGain = (byte)rpRow.SFCGain;
                    resource.SFCOffset = (byte)rpRow.SFCOffset;
                    resource.OnlineMemory = (byte)rpRow.OnLineMemory;
                    resource.OnlineMemoryVariable = rpRow.OnLineMemoryVariable;
                    resource.OnlineMaxExtraPous = (byte)(rpRow.IsOnlineMaxExtraPousNull() ? 0 : rpRow.OnlineMaxExtraPous);
                    resource.OnlineMemorySfc = (byte)(rpRow.IsOnlineMemorySfcNull() ? 0 : rpRow.OnlineMemorySfc);
                    resource.HasSimulationCode = rpRow.SimulationCode;
                    resource.IsTableEmbedded = rpRow.EmbedTable;
                    resource.EmbeddedTableType = (Isa5EmbeddedTableType) rpRow.TypeEmbedTable;
                    // When EmbedSource is null, only the flag is cleared and EmbeddedSourceType
                    // keeps its previous value.
                    if (rpRow.IsEmbedSourceNull())
                    {
                        resource.IsEmbeddingSource = false;
                    }
                    else
                    {
                        resource.IsEmbeddingSource = rpRow.EmbedSource;
                        resource.EmbeddedSourceType = (Isa5EmbeddedSourceType) rpRow.TypeEmbedSource;
                    }
                    resource.CheckArray = rpRow.CheckArray;
                    resource.IsDisableAccessFBLocalVar = rpRow.IsDisableAccessFBLocalVar;
                    resource.IsFunctionInternalStateEnabled = rpRow.FunctionInternalStateEnable;
                    resource.CodeOptimizationEnabled = rpRow.LocExp;
                    resource.TargetSupportsOptimizedTicCode = rpRow.Unlab;
                    resource.IsGeneratingMapFile = rpRow.MapFile;
                    resource.IsDumpingPous = rpRow.DumpPOU;
                    resource.IsDumpingConfigurations = rpRow.DumpConfiguration;
                    resource.IsDumpingNetworks = rpRow.DumpNetwork;
                    resource.EnableCompilerVerification = rpRow.EnableCVT;
                    resource.ReduceBooleanExpressionEvaluation = rpRow.ReduceBooleanExpressionEvaluation;
                }
            }
        }

        /// <summary>
        /// Switches the import permission between ReadWrite and NoAccess, creating the permission
        /// on first use through the property below.
        /// </summary>
        private static void ControlRemoveOnlineChangeRestrictedFeature(bool enable)
        {
            RemoveOnlineChangeRestrictedFeaturePermission.FeaturePermissionAccess = enable ? AcfFeaturePermissionAccess.ReadWrite : AcfFeaturePermissionAccess.NoAccess;
        }

        /// <summary>
        /// Created on first read and then cached in a static field for the whole process. It first
        /// creates a local feature matrix under LocalFmGuid inside the global matrix, then defines
        /// a feature for the package GUID under a descriptive name, and finally creates the
        /// permission for that feature.
        /// </summary>
        private static IAcfFeaturePermission RemoveOnlineChangeRestrictedFeaturePermission
        {
            get
            {
                if (_removeOnlineChangeRestrictedFeaturePermission == null)
                {
                    IAcfGlobalFeatureMatrix gfm = AcfFeatureMatrixUtility.GlobalFeatureMatrix;
                    IAcfLocalFeatureMatrix lfm = gfm.GetLocalFeatureMatrix(gfm.New(LocalFmGuid));
                    IAcfId fDefId = lfm.New(Isa5VsxFeatureDefinition.GuidIsa5VsxPkg, @"Remove OnlineChangeRestricted During Import");
                    _removeOnlineChangeRestrictedFeaturePermission = lfm.New(fDefId);
                }
                return _removeOnlineChangeRestrictedFeaturePermission;
            }
        }

        #endregion

        #region Export

        /// <summary>
        /// Same split as the import entry points: argument errors are thrown to the caller, and
        /// everything that fails later becomes a false return from ExportWorker.
        /// </summary>
        public bool Export(string outputFile, IAcfServiceProviderElement rootElementToExport, ImportExportOptions options, TextWriter errorMessageWriter)
        {
            if(string.IsNullOrEmpty(outputFile))
            {
                throw new ArgumentException(@"You must supply a file path.",@"outputFile");
            }
            if(rootElementToExport==null)
            {
                throw new ArgumentNullException(@"rootDestinationElement");
            }
            if(options==null)
            {
                throw new ArgumentNullException(@"options");
            }

            return ExportWorker(outputFile, null, rootElementToExport, options, errorMessageWriter);
        }

        /// <summary>
        /// Stream variant of Export; the stream stays open and is owned by the caller.
        /// </summary>
        public bool Export(Stream stream, IAcfServiceProviderElement rootElementToExport, ImportExportOptions options, TextWriter errorMessageWriter)
        {
            if(stream==null)
            {
                throw new ArgumentNullException(@"stream");
            }
            if(rootElementToExport==null)
            {
                throw new ArgumentNullException(@"rootDestinationElement");
            }
            if(options==null)
            {
                throw new ArgumentNullException(@"options");
            }

            return ExportWorker(null,stream, rootElementToExport, options, errorMessageWriter);
        }
        
        [SuppressMessage(@"Microsoft.Design", @"CA1031:DoNotCatchGeneralExceptionTypes")]
        private bool ExportWorker(string outputFile, Stream stream, IAcfServiceProviderElement rootElementToExport, ImportExportOptions options, TextWriter errorMessageWriter)
        {
            // Mirrors ImportWorker: the pane is cleared unless the export is silent, and any
            // exception is reported to the logger or the output pane and turned into false.
            try
            {
                if (!options.Silent)
                {
                   VsOutput.ClearOutputWindow(ImportExport.OutputWindowPaneName);
                }
                
                // A non-null path produces a compressed archive file; otherwise the envelope is
                // written uncompressed into the stream.
                if(outputFile!=null)
                {
                    CreateExportFile(rootElementToExport,options,outputFile);
                }
                else
                {
                    SerializeInStream(rootElementToExport, options, stream);
                }
                
                return (true);
            }
            catch (Exception e)
            {
                if (options.Silent)
                {
                    Isa5Logger.Logger.Error(e.Message);
                }
                else
                {
                    VsOutput.PrintToOutputWindow(e.Message, true, ImportExport.OutputWindowPaneName);
                }
                return (false);
            }
        }

        /// <summary>
        /// Builds the archive in a scratch directory. It serializes the envelope into a file named
        /// after the element, records that file name in the summary, writes the summary into the
        /// same directory, and then compresses the directory into outputFile. On import,
        /// ReadEnvelopeFromZip skips the entry named Summary.xml and reads the first other entry.
        /// </summary>
        protected virtual void CreateExportFile(IAcfServiceProviderElement rootElementToExport, ImportExportOptions options, string outputFile)
        {
            // Path.GetRandomFileName gives a unique name under the user's temp folder; the finally
            // block removes the directory whether the export succeeds or fails.
            string tempPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            try
            {
                Isa5Compression isaCompression = new Isa5Compression(tempPath);
                Isa5SummaryFile summaryFile = new Isa5SummaryFile();
                SerializeInFile(rootElementToExport, options, tempPath, summaryFile.Files);
                summaryFile.Serialize(tempPath);
                // A false result from compression becomes InvalidOperationException, which
                // ExportWorker turns into a false return.
                if (!isaCompression.CompressZip(outputFile))
                {
                    throw new InvalidOperationException(ImportExport.MessageCompressionFailed);
                }
            }
            finally
            {
                if (Directory.Exists(tempPath))
                {
                    // Directory.Delete removes the directory together with its files; an exception
                    // here replaces any earlier one from the try block.
                    Directory.Delete(tempPath, true);
                }
            }

        }

        /// <summary>
        /// Requires a symbolic element, because its FullName names the envelope file; the name is
        /// added to the files list so that the summary written afterwards lists it. After the
        /// binary channel has written the envelope, the root elements the session placed in it are
        /// disposed.
        /// </summary>
        protected virtual void SerializeInFile(IAcfServiceProviderElement serviceProviderElement, ImportExportOptions options, string tempPath, IList<string> files)
        {
            if (!(serviceProviderElement is IAcfSymbolicElement))
            {
                throw new ArgumentException(@"Should be an IAcfSymbolicElement", @"serviceProviderElement");
            }

            IAcfPortFactory host = serviceProviderElement.GetService(typeof (IAcfPortFactory)) as IAcfPortFactory;
            if(host==null)
            {
                throw new InvalidOperationException(ImportExport.ServiceUnhandledException);
            }

            IAcfSymbolicElement symbolicElement = (IAcfSymbolicElement)serviceProviderElement;
            // An element whose FullName is X is written to X.xml inside tempPath.
            string fileName = symbolicElement.FullName + @".xml";
            files.Add(fileName);
            string file = Path.Combine(tempPath, fileName);
            IAcfEnvelope envelope = host.CreateEnvelope();
            if (envelope == null)
            {
                throw new InvalidOperationException(ImportExport.ServiceUnhandledException);
            }
            using (IAcfExportSession exportSession = host.CreateExportSession(envelope))
            {
                ExportElement(serviceProviderElement, exportSession, options);
                // Copied into a list, so the same root elements can be checked for emptiness here
                // and disposed after serialization.
                List<IAcfElement> rootElements = exportSession.Envelope.GetRootElements().ToList();
                // If there is nothing to export then envelope will be empty
                if(!rootElements.Any())
                {
                    throw new InvalidOperationException(ImportExport.MessageNothingToExport);
                }
                // FileMode.Create replaces any existing file of that name; the stream is closed
                // before the exported elements are disposed.
                using (FileStream fs = new FileStream(file, FileMode.Create))
                {
                    IAcfDistributionChannel channel = host.CreateDistributionChannel(fs, AcfProductionLayout.Binary);
                    if (channel == null)
                    {
                        throw new InvalidOperationException(ImportExport.ServiceUnhandledException);
                    }
                    channel.Serialize(envelope);
                }
                foreach (IAcfElement element in rootElements)
                {
                    element.DisposePart();
                }
            }
        }

        /// <summary>
        /// Same sequence as SerializeInFile, but it writes into the caller's stream, does not close
        /// it, and does not call DisposePart on the exported root elements.
        /// </summary>
        protected virtual void SerializeInStream(IAcfServiceProviderElement serviceProviderElement, ImportExportOptions options, Stream stream)
        {
            if (!(serviceProviderElement is IAcfSymbolicElement))
            {
                throw new ArgumentException(@"Should be an IAcfSymbolicElement", @"serviceProviderElement");
            }

            if(stream==null)
            {
                throw new ArgumentNullException(@"stream");
            }

            IAcfPortFactory host = serviceProviderElement.GetService(typeof (IAcfPortFactory)) as IAcfPortFactory;
            if(host==null)
            {
                throw new InvalidOperationException(ImportExport.ServiceUnhandledException);
            }
            IAcfEnvelope envelope = host.CreateEnvelope();
            if (envelope == null)
            {
                throw new InvalidOperationException(ImportExport.ServiceUnhandledException);
            }
            using (IAcfExportSession exportSession = host.CreateExportSession(envelope))
            {
                ExportElement(serviceProviderElement, exportSession, options);
                // If there is nothing to export then envelope will be empty
                if(!exportSession.Envelope.GetRootElements().Any())
                {
                    throw new InvalidOperationException(ImportExport.MessageNothingToExport);
                }
                IAcfDistributionChannel channel = host.CreateDistributionChannel(stream, AcfProductionLayout.Binary);
                if (channel == null)
                {
                    throw new InvalidOperationException(ImportExport.ServiceUnhandledException);
                }
                channel.Serialize(envelope);
            }
        }

        /// <summary>
        /// Resolves the real source, adds defined words and data types when their flags are set,
        /// and then picks exactly one main branch. Project exports the whole library and returns at
        /// once, so interrupts are not added. Configurations or Resources export the whole source.
        /// POU flags export POUs, with variables first when UserLocalVariables is set. Otherwise
        /// the variable flags export variables alone. For example, UserPrograms, UserLocalVariables
        /// and UserInterrupts on a resource exports its variables, then its programs, then its
        /// interrupts.
        /// </summary>
        protected virtual void ExportElement(IAcfServiceProviderElement serviceProviderElement, IAcfExportSession exportSession, ImportExportOptions options)
        {
            if(serviceProviderElement==null)
            {
                throw new ArgumentNullException(@"serviceProviderElement");
            }
            if (exportSession == null)
            {
                throw new ArgumentNullException(@"exportSession");
            }

            IAcfSymbolicElement sElement = serviceProviderElement as IAcfSymbolicElement;
            string name=sElement==null ? serviceProviderElement.GetType().Name : sElement.Name;
            // The source may differ from the selected element; for instance, a selected program
            // can resolve to the surrounding resource. When no source is found, the export fails
            // with InvalidOperationException naming the element.
            IAcfServiceProviderElement realSource = GetRealSourceElement(serviceProviderElement,options.Content);
            if(realSource==null)
            {
                throw new InvalidOperationException(string.Format(ImportExport.MessageInvalidSourceElement,name));
            }

            // Copy data types and defined words before copy elements
            if((options.Content & ImportExportContent.UserDefinedWords) != 0)
            {
                ExportUserDefinedWords(realSource,exportSession);
            }
            if((options.Content & ImportExportContent.UserDataTypes)!=0)
            {
                ExportUserDataTypes(realSource,exportSession);
            }
            
            // Determine what to export

            // Export whole library only if he is library and options contains export only whole library 
            if ((options.Content & ImportExportContent.Project) != 0)
            {
                exportSession.Export(realSource);
                return;
            }
            else if ((options.Content & (ImportExportContent.Configurations | ImportExportContent.Resources)) != 0)
            {
                // Export the whole thing
                exportSession.Export(realSource);
            }
            else if ((options.Content & (ImportExportContent.UserPrograms | ImportExportContent.UserFunctions | ImportExportContent.UserFunctionBlocks)) != 0)
            {
                // Export retain variables of pou, resource or configuration/library (will depend on where(s) the application was) if variables are used
                if ((options.Content & ImportExportContent.UserLocalVariables) != 0)
                {
                    ExportUserVariables(realSource, exportSession, (options.Content & ImportExportContent.IoSymbols) != 0);
                }
                // Export user selected pous
                ExportUserPous(realSource, exportSession, options.Content);
            }
            // Export global variables and resource variables independently of pous
            else if ((options.Content & (ImportExportContent.UserGlobalVariables |  ImportExportContent.UserLocalVariables)) != 0)
            {
                ExportUserVariables(realSource, exportSession, (options.Content & ImportExportContent.IoSymbols) != 0);
            }
            
            if ((options.Content & ImportExportContent.UserInterrupts) != 0)
            {
                ExportUserInterrupts(realSource, exportSession);
            }
        }

        /// <summary>
        /// Only the first set flag in this order decides: Project, Configurations, Resources,
        /// UserPrograms, UserFunctions, UserFunctionBlocks, UserLocalVariables,
        /// UserGlobalVariables, UserDataTypes, UserDefinedWords. The element itself is returned
        /// when it has the matching type, otherwise the first matching element from
        /// GetThreadElements, and null when none exists. For example, Resources together with
        /// UserPrograms on a selected program yields the first resource, not the program.
        /// </summary>
        private static IAcfServiceProviderElement GetRealSourceElement(IAcfServiceProviderElement serviceProviderElement, ImportExportContent content)
        {
            if ((content & ImportExportContent.Project) != 0)
            {
                if(serviceProviderElement is IAcf61131Library)
                {
                    return serviceProviderElement;
                }
                else if(serviceProviderElement.Root is IAcf61131Library)
                {
                    return serviceProviderElement.Root as IAcfServiceProviderElement;
                }
            }
            else if ((content & ImportExportContent.Configurations) != 0)
            {
                if (serviceProviderElement is IAcfConfiguration)
                {
                    return serviceProviderElement;
                }
                List<IAcfConfiguration> rElements = serviceProviderElement.GetThreadElements<IAcfConfiguration>().ToList();
                if (rElements.Any())
                {
                    return rElements.First();
                }
            }

            else if ((content & ImportExportContent.Resources) != 0)
            {
                if (serviceProviderElement is IAcfResource)
                {
                    return serviceProviderElement;
                }
                List<IAcfResource> rElements = serviceProviderElement.GetThreadElements<IAcfResource>().ToList();
                if (rElements.Any())
                {
                    return rElements.First();
                }
            }

            else if ((content & ImportExportContent.UserPrograms) != 0)
            {
                if (serviceProviderElement is IAcfProgram)
                {
                    return serviceProviderElement;
                }
                // The POU branches fall back to a resource rather than to a POU, so ExportUserPous
                // then exports every matching user-defined POU of that resource.
                List<IAcfResource> rElements = serviceProviderElement.GetThreadElements<IAcfResource>().ToList();
                if (rElements.Any())
                {
                    return rElements.First();
                }
            }
            else if ((content & ImportExportContent.UserFunctions) != 0)
            {
                if (serviceProviderElement is IAcfFunction)
                {
                    return serviceProviderElement;
                }
                List<IAcfResource> rElements = serviceProviderElement.GetThreadElements<IAcfResource>().ToList();
                if (rElements.Any())
                {
                    return rElements.First();
                }
            }
            else if ((content & ImportExportContent.UserFunctionBlocks) != 0)
            {
                if (serviceProviderElement is IAcfFunctionBlock)
                {
                    return serviceProviderElement;
                }
                List<IAcfResource> rElements = serviceProviderElement.GetThreadElements<IAcfResource>().ToList();
                if (rElements.Any())
                {
                    return rElements.First();
                }
            }
            else if ((content & ImportExportContent.UserLocalVariables) != 0)
            {
                if (serviceProviderElement is IAcfResource)
                {
                    return serviceProviderElement;
                }
                List<IAcfResource> rElements = serviceProviderElement.GetThreadElements<IAcfResource>().ToList();
                if (rElements.Any())
                {
                    return rElements.First();
                }
            }
            else if ((content & ImportExportContent.UserGlobalVariables) != 0)
            {
                // The UserGlobalVariables branch does not search further: it returns null unless
                // the element itself provides variables and is not a resource.
                if (serviceProviderElement is IAcfVariableCollectionProvider && !(serviceProviderElement is IAcfResource))
                {
                    return serviceProviderElement;
                }
            }
            else if ((content & ImportExportContent.UserDataTypes) != 0)
            {
                if (serviceProviderElement is IAcf61131Library)
                {
                    return serviceProviderElement;
                }
                List<IAcf61131Library> rElements = serviceProviderElement.GetThreadElements<IAcf61131Library>().ToList();
                if (rElements.Any())
                {
                    return rElements.First();
                }
            }
            else if ((content & ImportExportContent.UserDefinedWords) != 0)
            {
                if (serviceProviderElement is IAcfDefinedWordCollectionProvider)
                {
                    return serviceProviderElement;
                }
                List<IAcfDefinedWordCollectionProvider> rElements = serviceProviderElement.GetThreadElements<IAcfDefinedWordCollectionProvider>().ToList();
                if (rElements.Any())
                {
                    return rElements.First();
                }
            }
            return null;
        }

        /// <summary>
        /// Uses the element itself or the first defined-word provider from GetThreadElements. It
        /// exports only words with ReadWrite access; Cast throws InvalidCastException if any word
        /// is not an IIsa5DefinedWord.
        /// </summary>
        private void ExportUserDefinedWords(IAcfServiceProviderElement serviceProviderElement, IAcfExportSession exportSession)
        {
            IAcfDefinedWordCollectionProvider dwProvider = serviceProviderElement as IAcfDefinedWordCollectionProvider;
            if (dwProvider == null)
            {
                // Maybe the user selects a function, program, etc. Search among parents
                List<IAcfDefinedWordCollectionProvider> dwproviders =
                    serviceProviderElement.GetThreadElements<IAcfDefinedWordCollectionProvider>().ToList();
                if (dwproviders.Any())
                {
                    dwProvider = dwproviders.First();
                }
            }
            if (dwProvider == null)
            {
                throw new ArgumentException(@"Must be an IAcfDefinedWordCollectionProvider", @"serviceProviderElement");
            }

            foreach (IIsa5DefinedWord dw in dwProvider.DefinedWords.Cast<IIsa5DefinedWord>())
            {
                if (dw.AccessRights == AcfReadWriteAccess.ReadWrite)
                {
                    exportSession.Export(dw);
                }
            }
        }

        private void ExportUserDataTypes(IAcfServiceProviderElement serviceProviderElement, IAcfExportSession exportSession)
        {
            // The data types are always taken from the element's root, not from the element
            // itself.
            IAcfDataTypeCollectionProvider dp = serviceProviderElement.Root as IAcfDataTypeCollectionProvider;
            if (dp == null)
            {
                throw new ArgumentException(@"Must be an IAcfDataTypeCollectionProvider", @"serviceProviderElement");
            }

            foreach (IAcfDataType dt in dp.DataTypes)
            {
                // Only structures and enumerations with ReadWrite access are exported; all other
                // data types are skipped.
                if ((dt.StandardDataType == AcfStandardDataType.Structure || dt.StandardDataType == AcfStandardDataType.AnyEnum) && dt.AccessRights == AcfReadWriteAccess.ReadWrite)
                {
                    exportSession.Export(dt);
                }
            }
        }
        
        /// <summary>
        /// A source that is itself a POU is exported whatever the content flags say. Otherwise the
        /// provider's user-defined POUs are cast to Isa5Pou and sorted by runtime type name and
        /// then by Order, which keeps the export order stable. Each POU is exported only when the
        /// flag for its kind is set; with the program and function flags set, for example, function
        /// blocks are skipped.
        /// </summary>
        private void ExportUserPous(IAcfServiceProviderElement serviceProviderElement, IAcfExportSession exportSession, ImportExportContent content)
        {
            if(serviceProviderElement is IAcfPou)
            {
                exportSession.Export(serviceProviderElement);
            }
            else
            {
                IAcfPouCollectionProvider pouProvider = serviceProviderElement as IAcfPouCollectionProvider;
                if(pouProvider==null)
                {
                    throw new ArgumentException(@"Must be an IAcfPouCollectionProvider",@"serviceProviderElement");
                }
                IEnumerable<Isa5Pou> allPous=pouProvider.Pous.Where(p => p.Category == AcfPouCategory.UserDefined).Cast<Isa5Pou>();
                foreach(Isa5Pou pou in allPous.OrderBy(p=>p.GetType().Name).ThenBy(p=>p.Order))
                {
                    if (((content & ImportExportContent.UserPrograms) != 0) && pou is IAcfProgram
                        || ((content & ImportExportContent.UserFunctions) != 0) && pou is IAcfFunction
                        || ((content & ImportExportContent.UserFunctionBlocks) != 0) && pou is IAcfFunctionBlock)
                    {
                        exportSession.Export(pou);
                    }
                }
            }
        }

        /// <summary>
        /// Local variables are never exported. Resource-kind variables are exported only when they
        /// are readable user system variables, and the exported element is disposed at once. Other
        /// kinds must be readable too: directly represented I/O variables are exported only when
        /// exportIOVariable is true, and all the rest only when they are not modifier-protected.
        /// </summary>
        private void ExportUserVariables(IAcfServiceProviderElement serviceProviderElement, IAcfExportSession exportSession, bool exportIOVariable)
        {
            IAcfVariableCollectionProvider provider = serviceProviderElement as IAcfVariableCollectionProvider;
            if(provider==null)
            {
                throw new ArgumentException(@"Must be an IAcfVariableCollectionProvider",@"serviceProviderElement");
            }
            foreach(IAcfVariable variable in provider.Variables)
            {
                if(variable.Kind!= AcfVariableKind.Local)
                {
                    if (variable.Kind == AcfVariableKind.Resource)
                    {
                        if (((variable.Status & AcfObjectStatus.Readable) != 0) // Only variables with correct status should be exported. We must not export variables with AcfObjectStatux.Undefined flag.
                            && (variable as IAcfCategoryProvider)?.Category == Isa5VariableCategories.UserSystemVariable)
                        {
                            // UserSystemVariable have fixed address and Category
                            // Dispose them to avoid problems
                            IAcfElement element = exportSession.Export(variable);
                            element.DisposePart();
                        }
                    }
                    else 
                    {
                        if (((variable.Status & AcfObjectStatus.Readable) != 0) // Only variables with correct status should be exported. We must not export variables with AcfObjectStatux.Undefined flag.
                            && variable.Kind != AcfVariableKind.Resource) 
                        {
                            if (variable.Kind == AcfVariableKind.VarDirectlyRepresented)
                            {
                                // IO addresses should be exported only if selected
                                if (exportIOVariable)
                                {
                                    exportSession.Export(variable);
                                }
                            }
                            else if (!AcfAttributesUtility.IsElementModifierProtected(variable) )
                            {
                                // If there is AcfElementModifierLock attribute, ignore, it shouldn't be exported
                                exportSession.Export(variable);
                            }
                        }
                    }
                }
                
            }
        }

        /// <summary>
        /// Exports every resource-kind variable whose category is Interrupt, with no status check;
        /// all other variables are ignored.
        /// </summary>
        private void ExportUserInterrupts(IAcfServiceProviderElement serviceProviderElement, IAcfExportSession exportSession)
        {
            IAcfVariableCollectionProvider provider = serviceProviderElement as IAcfVariableCollectionProvider;
            if(provider==null)
            {
                throw new ArgumentException(@"Must be an IAcfVariableCollectionProvider",@"serviceProviderElement");
            }
            foreach (IAcfVariable variable in provider.Variables)
            {
                if (variable.Kind == AcfVariableKind.Resource && (variable as IAcfCategoryProvider)?.Category == Isa5VariableCategories.Interrupt)
                {
                    exportSession.Export(variable);
                }
            }
        }
        #endregion

        /// <summary>
        /// Backing field for ImportExportNotificationService; it stays null until a lookup
        /// succeeds.
        /// </summary>
        private IWbImportExportNotificationService _importExportNotificationService;

        /// <summary>
        /// Static, so one permission object is created per process and shared by all instances of
        /// the service.
        /// </summary>
        private static IAcfFeaturePermission _removeOnlineChangeRestrictedFeaturePermission;

        /// <summary>
        /// Set at the start of every import and read by ImportSessionProgressionCallback.
        /// </summary>
        private bool _importSilent;
    }
}
