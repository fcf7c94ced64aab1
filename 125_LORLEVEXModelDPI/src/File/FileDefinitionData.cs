/*
 * Holds a device's file definition record: the raw manifest stream, file-level support bits and a
 * dictionary of per-instance definition items keyed by instance number. Equality and hashing look
 * at manifest and item content rather than stream identity, and cloning produces a deep, unfrozen
 * copy. Freezing wraps the manifest in a read-only stream and freezes each item, while the
 * SupportBits setter goes through FailIfImmutable first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.File {
    public class FileDefinitionData : RecordInfo
    {
        //====================================================================
        private IDictionary<ushort, FileDefinitionItemData> m_items = new Dictionary<ushort, FileDefinitionItemData>();
        private FileSupportBits m_supportBits;

        //====================================================================
        public FileDefinitionData()
        {
            this.FileManifest = new ChunkedMemoryStream();
        }

        //====================================================================
        public FileSupportBits SupportBits
        {
            get { return m_supportBits; }
            set
            {
                this.FailIfImmutable();
                m_supportBits = value; 
            }
        }

        //====================================================================
        public IDictionary<ushort, FileDefinitionItemData> Items
        {
            get { return m_items; }
        }

        //====================================================================
        public Stream FileManifest { get; private set; }

        //====================================================================
        public override Boolean Equals(RecordInfo obj, RecordTypes recordType)
        {
            // Don't call base because abstract base may be implementing equality with nested RecordInfo elements in an annoying way.
            if ((obj.IsNull()) || (GetType() != obj.GetType()))
            {
                return false;
            }

            FileDefinitionData fileDefinitionData = (FileDefinitionData)obj;
            Boolean isEqual = true;

            // Fields are compared only when the Database flag is set; for any other record type
            // two FileDefinitionData objects are equal as soon as their types match.
            if (recordType.HasFlag(RecordTypes.Database))
            {
                // Manifests are compared by content, from the start of each stream.
                isEqual &= StreamContentEquals(this.FileManifest, fileDefinitionData.FileManifest);
                isEqual &= this.SupportBits.Equals(fileDefinitionData.SupportBits);
                isEqual &= this.Items.DictionaryEqual(fileDefinitionData.Items);
            }

            return isEqual;
        }

        //====================================================================
        internal static Boolean StreamContentEquals(Stream first, Stream second)
        {
            // The same stream always equals itself, and different lengths settle the answer
            // without reading any bytes.
            if (ReferenceEquals(first, second))
            {
                return true;
            }
            if (first.Length != second.Length)
            {
                return false;
            }

            long firstPosition = first.Position;
            long secondPosition = second.Position;
            try
            {
                // Both streams are rewound so the comparison covers the whole content, not just
                // what follows the current positions.
                first.Position = 0;
                second.Position = 0;
                int firstByte;
                do
                {
                    // Reading stops when both return -1 together; since the lengths match, the end
                    // of one is the end of the other.
                    firstByte = first.ReadByte();
                    if (firstByte != second.ReadByte())
                    {
                        return false;
                    }
                } while (firstByte != -1);
                return true;
            }
            finally
            {
                // Restoring in finally keeps the callers' read positions unchanged on every return
                // path.
                first.Position = firstPosition;
                second.Position = secondPosition;
            }
        }

        //====================================================================
        public override int GetHashCode()
        {
            // Uses the manifest's length, so records with equal manifests hash alike.
            return IntHashAlgorithm.GetHashCode(
                this.FileManifest.Length.GetHashCode(),
                IntHashAlgorithm.GetSequenceHash(this.Items),
                this.SupportBits.GetHashCode());
        }

        //====================================================================
        protected override RecordInfo CloneUnfrozenOverride()
        {
            // Make a new definition info with the same properties as this one
            FileDefinitionData fileDefinitionData = new FileDefinitionData();          
            // The new record is unfrozen, so the guarded SupportBits setter accepts the value.
            fileDefinitionData.SupportBits = this.SupportBits;
            // The manifest is copied in full from the start, and its position is kept.
            long manifestPosition = this.FileManifest.Position;
            // CopyTo copies from the current position, which is why the rewind is needed; the
            // clone's own manifest is left positioned at its end.
            this.FileManifest.Position = 0;
            this.FileManifest.CopyTo(fileDefinitionData.FileManifest);
            this.FileManifest.Position = manifestPosition;
            // Each item is cloned unfrozen, so the copy shares no item objects or data streams
            // with the source.
            fileDefinitionData.Items.AddRange(this.Items.Select(a => new KeyValuePair<ushort, FileDefinitionItemData>(a.Key, (FileDefinitionItemData)a.Value.CloneUnfrozen())));

            return fileDefinitionData;
        }

        //====================================================================
        protected override void OnFrozen()
        {
            // After this, FileManifest hands out the read-only wrapper, so later equality checks
            // and clones read through it.
            this.FileManifest = this.FileManifest.AsReadOnly();

            //freeze the definition items as well
            foreach (FileDefinitionItemData item in m_items.Values)
            {
                item.Freeze();
            }

            base.OnFrozen();
        }
    }
}
