/*
 * Keeps a cache of opened project libraries, keyed by lowercased path, and hands them out through
 * Bind, which chooses the handler by file extension: ".mdb" opens a project through GetProject,
 * and ".stf" resolves a code file to a POU document inside the project two directories above it.
 * GetProject loads a library only when none is cached or the cached one is closed. It then runs
 * license checks that can show a demo dialog, or dispose the new library and throw
 * UnauthorizedAccessException. Each stored library is subscribed to its saved and closed events: a
 * save re-keys the cache entry under the library's moniker, and a close removes the entry through
 * ReleaseLibrary. Disposing the manager releases every cached library.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Licensing;
using ZalveLia.ObviFen.Build;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using SKCLNET;

namespace ZalveLia.ObviFen.Core.Authoring
{
    public class Isa5DocumentManager : Acf.AcfService, IAcfDocumentManager
    {
        /// <summary>
        /// Copied into each newly created library before it is loaded.
        /// </summary>
        public bool RunningInUnitTestContext { get; set; }

        public const string TargetSimulator = "SIMULATOR";

        public const string TargetFree = "ISAFREE-TGT";

        /// <summary>
        /// Set once the demo dialog has been shown, so the dialog appears at most once.
        /// ReleaseLibrary clears it, and so does the expired-license path, so the dialog can show
        /// again after either.
        /// </summary>
        private bool demoDisplayedOnce = false;

        #region Members

        /// <summary>
        /// Moniker of previous Project which was opened.
        /// </summary>
        private string _prevMoniker = string.Empty;

        /// <summary>
        /// Keys are lowercased full paths, or lowercased monikers after a save. A value may be a
        /// closed library until GetProject replaces it.
        /// </summary>
        protected Dictionary<string, Isa5Library> _libraries;
        /// <summary>
        /// Passed to CreateLibrary for every library this manager creates.
        /// </summary>
        protected IServiceProvider _hostServiceProvider;


        #endregion Members



        #region Construction and Initialization

        /// <summary>
        /// Initializes a new instance of the <see cref="Isa5DocumentManager"/> class.
        /// </summary>
        /// <param name="host">The service provider.</param>
        public Isa5DocumentManager(IServiceProvider host)
            : base(host)
        {
            this._hostServiceProvider = host;
            // The build tasks (the clean task's cleaner) get their services from the same host.
            LisensingGlobal._cam5ServiceProvider = host;
            _libraries = new Dictionary<string, Isa5Library>();
        }
        #endregion Construction and Initialization

        #region Implementation of IAcfDocumentManager

        /// <summary>
        /// Loads a project by name.
        /// </summary>
        /// <param name="file">File to bind a library to.</param>
        /// <returns>
        /// A new instance or existing instance.
        /// </returns>
        public virtual Isa5Library GetProject(FileInfo file)
        {
            // Lowercasing makes the lookup case-insensitive, so "C:\A\PrjLibrary.mdb" and
            // "c:\a\prjlibrary.mdb" share one cache entry.
            string lLibraryKey = file.FullName.ToLower();
            Isa5Library lLibrary = null;
            _libraries.TryGetValue(lLibraryKey, out lLibrary);

            // A cached library that is still open is returned as is. A closed one is replaced by a
            // fresh load stored under the same key.
            if ((lLibrary == null) || lLibrary.IsClosed)
            {
                lLibrary = CreateLibrary(_hostServiceProvider);
                lLibrary.RunningInUnitTestContext = RunningInUnitTestContext;
                lLibrary.Load(file.FullName);
                // A failed load returns null without caching the library or subscribing to it.
                if (!lLibrary.IsProjectLoaded) return null;

                // When the license reports a turned-back clock and ExpireMode is not "N", the
                // state is logged and the hard expiry date is set to yesterday's date in
                // MM/dd/yyyy form.
                if (LisensingGlobal.LicenseCam5.IsClockTurnedBack)
                {
                    if (LisensingGlobal.LicenseCam5.ExpireMode != "N")
                    {
                        LicensingLogger.Logger.WriteWarn("Clock Turned Back at Get Project" +
                            ", IsDemo=" + LisensingGlobal.LicenseCam5.IsDemo +
                            ", ExpireMode=" + LisensingGlobal.LicenseCam5.ExpireMode +
                            ", IsExpired=" + LisensingGlobal.LicenseCam5.IsExpired +
                            ", ExpireDate=" + LisensingGlobal.LicenseCam5.ExpireDateHard +
                            ", IsClockTurnedBack=" + LisensingGlobal.LicenseCam5.IsClockTurnedBack +
                            ", Check=" + LisensingGlobal.LicenseCam5.CPCheck(0));
                        LisensingGlobal.LicenseCam5.ExpireDateHard = DateTime.Today.AddDays(-1).ToString("MM/dd/yyyy");

                    }
                }

                string lTarget = LisensingGlobal.LicenseCam5.GetVarChar(SKGETVARCHAR.SKGETVARCHAR_TARGET);
                // The checks below run only if at least one of these holds: demo license, a
                // licensed target is set, CPCheck(0) returns 0, the license is expired, or a limit
                // value is set. Otherwise the library is cached without checks.
                if (LisensingGlobal.LicenseCam5.IsDemo || !string.IsNullOrEmpty(lTarget) ||
                    (LisensingGlobal.LicenseCam5.CPCheck(0) == 0) || (LisensingGlobal.LicenseCam5.IsExpired) || (!string.IsNullOrEmpty(LisensingGlobal.LicenseCam5.GetVarChar(SKGETVARCHAR.SKGETVARCHAR_LIMIT))))
                {
                    // A non-empty limit value selects the demo and expiry branch. Without one, the
                    // device-target branch runs instead.
                    if (!string.IsNullOrEmpty(LisensingGlobal.LicenseCam5.GetVarChar(SKGETVARCHAR.SKGETVARCHAR_LIMIT)))
                    {
                        // Paths containing "~" never trigger the dialog. The flag stops it from
                        // repeating on later loads.
                        if (!lLibraryKey.Contains("~") && demoDisplayedOnce == false)
                        {
                            LicensingLogger.Logger.WriteWarn("Display Demo at Get Project" + ", IsDemo=" + LisensingGlobal.LicenseCam5.IsDemo +
                                ", ExpireMode=" + LisensingGlobal.LicenseCam5.ExpireMode +
                                ", IsExpired=" + LisensingGlobal.LicenseCam5.IsExpired +
                                ", ExpireDate=" + LisensingGlobal.LicenseCam5.ExpireDateHard +
                                ", IsClockTurnedBack=" + LisensingGlobal.LicenseCam5.IsClockTurnedBack +
                                ", Check=" + LisensingGlobal.LicenseCam5.CPCheck(0));
                            var dialog = new DemoDialog(new Cam5DemoLicensingModel(LisensingGlobal.LicenseCam5.DaysLeft));
                            dialog.ShowDialog();
                            demoDisplayedOnce = true;
                        }
                        // An expired license disposes the new library before throwing, so it is
                        // never cached or subscribed.
                        if (LisensingGlobal.LicenseCam5.IsExpired)
                        {
                            LicensingLogger.Logger.WriteWarn("License Expired at Get Project" + ", IsDemo=" + LisensingGlobal.LicenseCam5.IsDemo +
                                ", ExpireMode=" + LisensingGlobal.LicenseCam5.ExpireMode +
                                ", IsExpired=" + LisensingGlobal.LicenseCam5.IsExpired +
                                ", ExpireDate=" + LisensingGlobal.LicenseCam5.ExpireDateHard +
                                ", IsClockTurnedBack=" + LisensingGlobal.LicenseCam5.IsClockTurnedBack +
                                ", Check=" + LisensingGlobal.LicenseCam5.CPCheck(0));
                            lLibrary.Dispose();
                            demoDisplayedOnce = false;
                            throw new UnauthorizedAccessException();
                        }
                    }
                    else
                    {
                        // Every device except the simulator must match the licensed target, or
                        // TargetFree when no target is set. Names are compared without regard to
                        // case. With an empty target, "SIMULATOR" and "isafree-tgt" pass and any
                        // other name fails. The first failing device ends the loop with an
                        // exception.
                        foreach (IAcfDeviceNode lDevice in lLibrary.DevicesNodes)
                        {
                            if (!lDevice.Info.Name.Equals(TargetSimulator, StringComparison.CurrentCultureIgnoreCase))
                            {
                                bool lOk = true;
                                string lErrTarget = "";
                                if (string.IsNullOrEmpty(lTarget))
                                {
                                    if (!lDevice.Info.Name.Equals(TargetFree, StringComparison.CurrentCultureIgnoreCase))
                                    {
                                        lOk = false;
                                        lErrTarget = TargetFree;
                                    }
                                }
                                else
                                {
                                    if (!lDevice.Info.Name.Equals(lTarget, StringComparison.CurrentCultureIgnoreCase))
                                    {
                                        lOk = false;
                                        lErrTarget = lTarget;
                                    }
                                }
                                if (!lOk)
                                {
                                    LicensingLogger.Logger.WriteWarn(lErrTarget + " licensing limitation at Get Project" + ", IsDemo=" + LisensingGlobal.LicenseCam5.IsDemo +
                                        ", ExpireMode=" + LisensingGlobal.LicenseCam5.ExpireMode +
                                        ", IsExpired=" + LisensingGlobal.LicenseCam5.IsExpired +
                                        ", ExpireDate=" + LisensingGlobal.LicenseCam5.ExpireDateHard +
                                        ", IsClockTurnedBack=" + LisensingGlobal.LicenseCam5.IsClockTurnedBack +
                                        ", Check=" + LisensingGlobal.LicenseCam5.CPCheck(0) + ", Target=" + lDevice.Info.Name);
                                    // The message is formatted with the device's info name first
                                    // and its node name second.
                                    string lExceptionMessage = String.Format(Globalization.Control.LisensingTargetNotAuthorizedInDevice, lDevice.Info.Name, lDevice.Name);
                                    lLibrary.Dispose();
                                    throw new UnauthorizedAccessException(lExceptionMessage);
                                }
                            }
                        }
                    }
                }

                // Reached only after every check passes. The indexer overwrites a closed entry
                // stored under the same key.
                _libraries[lLibraryKey] = lLibrary;
                // Only newly stored libraries are subscribed, so returning a cached open library
                // never adds duplicate handlers.
                SubscribeToLibrary(lLibrary);
            }
            return lLibrary;
        }

        protected void SubscribeToLibrary(Isa5Library library)
        {
            library.DocumentSaved += new EventHandler<AcfDocumentSavedEventArgs>(Document_DocumentSaved);
            library.DocumentClosed += new EventHandler<EventArgs>(OnLibraryDocumentClosed);
        }

        private void OnLibraryDocumentClosed(object sender, EventArgs e)
        {
            // The sender is assumed to be the library that raised the event.
            ReleaseLibrary((Isa5Library)sender);
        }

        private void UnsubscribeFromLibrary(Isa5Library library)
        {
            // New delegate instances still remove the earlier handlers, because delegate equality
            // compares the target and the method.
            library.DocumentSaved -= new EventHandler<AcfDocumentSavedEventArgs>(Document_DocumentSaved);
            library.DocumentClosed -= new EventHandler<EventArgs>(OnLibraryDocumentClosed);
        }

        /// <summary>
        /// Clearing the demo flag lets the next GetProject call show the dialog again.
        /// </summary>
        public virtual void ReleaseLibrary(Isa5Library library)
        {
            demoDisplayedOnce = false;
            CommonReleaseLibrary(library);
        }

        protected void CommonReleaseLibrary(Isa5Library library)
        {
            // The lookup searches by value because a save may have changed the key. When nothing
            // matches, the default pair has a null key and the method returns.
            KeyValuePair<string, Isa5Library> item = _libraries.FirstOrDefault(entry => entry.Value == library);
            if (item.Key == null) return;
            UnsubscribeFromLibrary(item.Value);
            // When the release comes from the library's own closed event, the library is already
            // closed, so Close is skipped.
            if (!item.Value.IsClosed)
            {
                item.Value.Close();
            }
            _libraries.Remove(item.Key);
        }

        private void Document_DocumentSaved(object sender, AcfDocumentSavedEventArgs e)
        {
            if (sender is Isa5Library)
            {
                // The entry is found by reference, since its current key may differ from the new
                // moniker.
                KeyValuePair<string, Isa5Library> entry = _libraries.Where(key => Object.ReferenceEquals(key.Value, sender)).FirstOrDefault();
                if (entry.Value != null)
                {
                    _libraries.Remove(entry.Key);
                    // Re-keying under the lowercased moniker lets later Bind and GetProject calls
                    // that use that moniker find this cached library.
                    _libraries[entry.Value.Moniker.ToLower()] = entry.Value;
                }
            }
        }

        /// <summary>
        /// Creates a project.
        /// </summary>
        /// <param name="provider"> Service provider. </param>
        /// <returns>A new instance. </returns>
        public virtual Isa5Library CreateLibrary(IServiceProvider provider)
        {
            return new Isa5Library(provider);
        }

        /// <summary>
        /// Creates and bind to document corresponding to a PRJ code file.
        /// </summary>
        /// <param name="file">File to bind a document to.</param>
        /// <returns>
        /// A new instance or existing instance.
        /// </returns>
        public virtual IAcfDocument GetPou(FileInfo file)
        {
            // The expected layout is library dir / project dir / program dir / file. For
            // Lib/P1/Main/Code.stf, this loads Lib/PrjLibrary.mdb and looks up "P1.Main.Code".
            DirectoryInfo lPrgDir = file.Directory;
            DirectoryInfo lPrjDir = lPrgDir.Parent;
            if (lPrjDir == null) return null;
            DirectoryInfo lLibDir = lPrjDir.Parent;
            if (lLibDir == null) return null;
            
            FileInfo lPrjFile = new FileInfo(Path.Combine(lLibDir.FullName, "PrjLibrary.mdb"));
            Isa5Library lLibrary = GetProject(lPrjFile);
            if (lLibrary == null) return null;
            // The last four characters, the ".stf" extension, are dropped to get the element name.
            string lFullName = lPrjDir.Name + "." + lPrgDir.Name + "." + file.Name.Substring(0, file.Name.Length - 4);
            var lTable = lLibrary.CreateSymbolicElementTable();
            // The result is null if no element has that name or the element is not an Isa5Pou.
            Isa5Pou lPou = lTable.Find<IIsa5Pou>(lFullName) as Isa5Pou;
            if (lPou == null) return null;
            return lPou.Document;
        }

        private void UnbindAll()
        {
            // Each pass takes the first entry again because ReleaseLibrary removes it from the
            // dictionary. Enumerating with foreach while removing would throw.
            while (_libraries.Any())
            {
                ReleaseLibrary(_libraries.First().Value);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Release all documents to this comppnent.
                UnbindAll();
            }
            base.Dispose(disposing);
        }


        public IAcfDocument Bind(string moniker)
        {
            // Binding is serialized on SyncRoot, so concurrent Bind calls cannot both create a
            // library for the same path.
            lock (SyncRoot)
            {
                FileInfo lFile = new FileInfo(moniker);

                // The extension is lowercased, so ".MDB" and ".Stf" also match. Any other
                // extension falls through and returns null.
                switch (lFile.Extension.ToLower())
                {
                    case ".mdb":
                        {
                            return this.GetProject(lFile);
                        }
                    case ".stf":
                        {
                            return this.GetPou(lFile);
                        }
                    default:
                        {

                            break;
                        }
                }
            }
            return null;
        }

        public bool Synchronize(IAcfDocument document)
        {
            // Synchronization is not supported, and every call throws.
            throw new NotSupportedException();
        }

        #endregion Implementation of IAcfDocumentManager
    }
}
