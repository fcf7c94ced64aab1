using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.File {
    /// <summary>
    /// Definition record holding the manifest stream, the support bits and the file items keyed by
    /// instance number.
    /// </summary>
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
                // Throws once the record is frozen.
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

            // Fields are compared only for definition comparisons; other record types always count
            // as equal.
            if (recordType.HasFlag(RecordTypes.Database))
            {
                // Stream.Equals compares references, so two separately filled manifests are not
                // equal.
                isEqual &= this.FileManifest.Equals(fileDefinitionData.FileManifest);
                isEqual &= this.SupportBits.Equals(fileDefinitionData.SupportBits);
                isEqual &= this.Items.DictionaryEqual(fileDefinitionData.Items);
            }

            return isEqual;
        }

        //====================================================================
        public override int GetHashCode()
        {
            // Uses the manifest stream's reference hash, in line with the reference comparison in
            // Equals.
            return IntHashAlgorithm.GetHashCode(
                this.FileManifest.GetHashCode(),
                IntHashAlgorithm.GetSequenceHash(this.Items),
                this.SupportBits.GetHashCode());
        }

        //====================================================================
        protected override RecordInfo CloneUnfrozenOverride()
        {
            // Make a new definition info with the same properties as this one
            FileDefinitionData fileDefinitionData = new FileDefinitionData();          
            fileDefinitionData.SupportBits = this.SupportBits;
            // CopyTo copies from the current position, so the manifest is copied in full only when
            // it sits at the start.
            this.FileManifest.CopyTo(fileDefinitionData.FileManifest);
            // Each item is cloned unfrozen so the copy can be edited.
            fileDefinitionData.Items.AddRange(this.Items.Select(a => new KeyValuePair<ushort, FileDefinitionItemData>(a.Key, (FileDefinitionItemData)a.Value.CloneUnfrozen())));

            return fileDefinitionData;
        }

        //====================================================================
        protected override void OnFrozen()
        {
            // Freezing replaces the manifest with a read-only view and then freezes every item.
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
