/*
 * Holds one file instance's definition: a data stream and item support bits, with freezing
 * support. Equality requires the exact same runtime type and compares the data by content through
 * FileDefinitionData.StreamContentEquals plus the support bits; hashing uses only the data length
 * and bits, so equal items hash alike. Cloning yields an unfrozen deep copy, and freezing wraps
 * the data stream read-only.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.Utilities;
using System.IO;

namespace LORLEVEX.Model.DPI.File
{
    public class FileDefinitionItemData : FreezableBase, IEquatable<FileDefinitionItemData>
    {
        //====================================================================
        private FileItemSupportBits m_supportBits;

        //====================================================================
        public FileDefinitionItemData()
        {
            this.Data = new ChunkedMemoryStream();
        }

        //====================================================================
        public FileItemSupportBits SupportBits
        {
            get { return m_supportBits; }
            set
            {
                this.FailIfImmutable();
                m_supportBits = value;
            }
        }

        //====================================================================
        public Stream Data { get; private set; }

        //====================================================================
        public static bool operator == (FileDefinitionItemData first, FileDefinitionItemData second)
        {
            // Object.Equals handles one or two nulls itself before calling the virtual Equals, so
            // the operators never throw on null.
            return Object.Equals(first, second);
        }

        //====================================================================
        public static bool operator != (FileDefinitionItemData first, FileDefinitionItemData second)
        {
            return !Object.Equals(first, second);
        }

        //====================================================================
        public override Boolean Equals(Object obj)
        {
            // An object of another type becomes null through the as cast, which the typed Equals
            // then rejects.
            return Equals(obj as FileDefinitionItemData);
        }

        //====================================================================
        public virtual Boolean Equals(FileDefinitionItemData other)
        {
            // The exact type check stops a derived item from equalling a base item, keeping the
            // comparison symmetric.
            if (other.IsNull() || GetType() != other.GetType())
            {
                return false;
            }

            // Data is compared by content, from the start of each stream.
            return (FileDefinitionData.StreamContentEquals(this.Data, other.Data)) 
                && (this.SupportBits == other.SupportBits);
        }

        //====================================================================
        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode(
                this.Data.Length.GetHashCode(),
                this.m_supportBits);
        }

        //====================================================================
        public override IFreezable CloneUnfrozen()
        {
            // The fresh item is unfrozen, so its SupportBits setter passes the immutability check.
            FileDefinitionItemData fileData = new FileDefinitionItemData();
            fileData.SupportBits = this.SupportBits;
            // The copy starts at the beginning of the source; its position is kept.
            long position = this.Data.Position;
            // CopyTo starts at the current position, so the source is rewound first; the copy is
            // left positioned at its end.
            this.Data.Position = 0;
            this.Data.CopyTo(fileData.Data);
            this.Data.Position = position;

            return fileData;
        }

        //====================================================================
        protected override void OnFrozen()
        {
            // Data is swapped for its AsReadOnly wrapper before the base freeze runs.
            this.Data = this.Data.AsReadOnly();
            base.OnFrozen();
        }
    }
}
