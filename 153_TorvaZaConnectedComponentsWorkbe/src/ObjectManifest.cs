/*
 * Keeps the in-memory index of an object store: a list of controller records and a list of object
 * entries, both public fields so XmlSerializer writes and reads them as the manifest part.
 * ObjectStore loads one, adds or replaces records as it writes, and serializes the whole manifest
 * after each change. Controllers are matched by exact ID and objects by ReferencesSameObjectAs, so
 * each ID or object key appears once when added through these methods. The read-only enumerations
 * expose the entries through their interfaces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.Packaging;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using TorvaZa.ConnectedComponentsWorkbench.Utilities;

namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    /// <summary>
    /// This class is an xml-serializable manifest of all objects in an object store.  It is
    /// held in memory while processing the object store, serialized to xml, and saved to the
    /// object store.
    /// </summary>
    [TypeVersion("2.0")]
    public class ObjectManifest
    {
        /// <summary>
        /// Writing to this list directly skips the replace-or-add rule of AddOrModifyController and
        /// can leave two records with one ID.
        /// </summary>
        public List<ControllerManifestEntry> controllers = new List<ControllerManifestEntry>();
        public List<ObjectManifestEntry> objectManifestEntries = new List<ObjectManifestEntry>();

        /// <summary>
        /// Returns the list of controllers in xml serializable form.
        /// </summary>
        public IEnumerable<IControllerManifestEntry> Controllers
        {
            get
            {
                // Lazy iterator over the live list; adding a controller while it is being
                // enumerated makes List throw InvalidOperationException.
                foreach (ControllerManifestEntry controller in this.controllers)
                    yield return controller;
            }
        }

        /// <summary>
        /// Returns the list of all object manifest entries in xml serializable form.
        /// </summary>
        public IEnumerable<IObjectManifestEntry> AllObjects
        {
            get
            {
                // Also a live, lazy view; ObjectStore.Read(controllerID) walks it while reading
                // each object.
                foreach (ObjectManifestEntry entry in this.objectManifestEntries)
                    yield return entry;
            }
        }

        /// <summary>
        /// Returns whether the current version of this class is compatible with the other
        /// version.  This does not compare minor versions but will return true if the major
        /// version is greater than or equal to the other (the passed in value)and false otherwise
        /// </summary>
        public static bool IsCompatibleTypeVersion(Version other)
        {
            // Compares majors only: with a major of 2 for this type, stored versions 1.5 and 2.9
            // pass and 3.0 fails. A null argument throws.
            return typeof(ObjectManifest).GetVersion().Major >= other.Major;
        }

        /// <summary>
        /// Returns the list of all objects that are CIP objects.
        /// </summary>
        public IEnumerable<IObjectManifestEntry> CIPObjects
        {
            get
            {
                // Filters on the stored IsCIPObject flag, which the entry constructors set.
                foreach (IObjectManifestEntry entry in this.objectManifestEntries)
                    if (entry.IsCIPObject) yield return entry;
            }
        }

        /// <summary>
        /// Returns the list of all objects that are non-CIP objects.
        /// </summary>
        public IEnumerable<IObjectManifestEntry> NonCIPObjects
        {
            get
            {
                // Complement of CIPObjects, so every entry appears in exactly one of the two.
                foreach (ObjectManifestEntry entry in this.objectManifestEntries)
                    if (!entry.IsCIPObject) yield return entry;
            }
        }

        /// <summary>
        /// Finds a controller given a controller ID.  Returns null if not found.
        /// </summary>
        public ControllerManifestEntry GetController(string controllerID)
        {
            // Exact, case-sensitive ID match; the first hit wins and null comes back when there is
            // none.
            return this.controllers.FirstOrDefault(entry => entry.ControllerID == controllerID);
        }

        /// <summary>
        /// Adds a controller to the list and overwrites an existing entry in the list if the
        /// controller ID already exists
        /// </summary>
        public void AddOrModifyController(string controllerID, string catalogNumber,
                                          int firmwareMajorRevision, int firmwareMinorRevision)
        {
            // The record is rebuilt entirely from the arguments, so nothing of an earlier record
            // with the same ID is kept.
            var ctrlr = new ControllerManifestEntry(controllerID, catalogNumber,
                firmwareMajorRevision, firmwareMinorRevision);
            this.controllers.ReplaceOrAdd(e => e.ControllerID == controllerID, ctrlr);
        }

        /// <summary>
        /// Returns whether an "equivalent" entry exists in the manifest.
        /// </summary>
        internal bool EntryExists(ObjectManifestEntry entry)
        {
            // Equivalence ignores type name and stream type, so an entry differing only in those
            // counts as existing.
            return this.objectManifestEntries.
                FirstOrDefault(e => e.ReferencesSameObjectAs(entry)) != null;
        }

        /// <summary>
        /// Adds the object manifest entry to the list of objects.  If an
        /// object with this controllerID, classID, instanceID and typeVersion already exists in
        /// the list then the entry in the list is overwritten with this entry.
        /// </summary>
        internal void AddOrUpdateManifestEntry(ObjectManifestEntry entry)
        {
            // Keyed the same way as EntryExists, so writing an object again replaces its entry
            // rather than adding a second one.
            this.objectManifestEntries.ReplaceOrAdd(e => e.ReferencesSameObjectAs(entry), entry);
        }
    }
}
