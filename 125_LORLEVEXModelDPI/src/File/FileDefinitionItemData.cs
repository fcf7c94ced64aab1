using System;
using System.Collections.Generic;
using LORLEVEX.Utilities;
using System.IO;

namespace LORLEVEX.Model.DPI.File
{
    /// <summary>
    /// Stored data and support bits of one file; both become immutable once frozen.
    /// </summary>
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
            // Object.Equals handles nulls before calling the virtual Equals.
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
            return Equals(obj as FileDefinitionItemData);
        }

        //====================================================================
        public virtual Boolean Equals(FileDefinitionItemData other)
        {
            if (other.IsNull() || GetType() != other.GetType())
            {
                return false;
            }

            // Data is compared by stream reference, so equal bytes in different streams are not
            // equal.
            return (this.Data.Equals(other.Data)) 
                && (this.SupportBits == other.SupportBits);
        }

        //====================================================================
        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode(
                this.Data.GetHashCode(),
                this.m_supportBits);
        }

        //====================================================================
        public override IFreezable CloneUnfrozen()
        {
            FileDefinitionItemData fileData = new FileDefinitionItemData();
            fileData.SupportBits = this.SupportBits;
            // The copy starts at the source's current position.
            this.Data.CopyTo(fileData.Data);

            return fileData;
        }

        //====================================================================
        protected override void OnFrozen()
        {
            // After freezing, Data is a read-only view and cannot be replaced.
            this.Data = this.Data.AsReadOnly();
            base.OnFrozen();
        }
    }
}
