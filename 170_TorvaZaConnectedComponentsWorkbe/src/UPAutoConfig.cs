/*
 * Holds the configuration of up to five universal-port modules as a count plus a matching array of
 * UPModuleConfig entries, transferred as CIP file instance 311. NumberOfUniversalPort and Modules
 * change the count and the array together. They resize the array, fill new slots with default
 * entries whose ModuleID is 65535, and recompute FileSize as count times the per-module length
 * plus the count field's length. FromPacket and ToPacket share one layout: the count first, then
 * each module in index order through the same reader or writer. Only upload is offered.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Requires classes for attributes, services etc")]
    [Serializable]
    [TypeVersion("9.0")]
    public class UPAutoConfig : CIPFile
    {
        private UInt16 m_NumberOfUP = 0;
        private UPModuleConfig[] m_ModuleArray = null;

        /// <summary>
        /// The body repeats what the chained constructor already leaves for a count of 0.
        /// </summary>
        public UPAutoConfig() : this(0, null)
        {
            this.m_NumberOfUP = 0;
            this.m_ModuleArray = null;
        }

        public UPAutoConfig(UInt16 numberOfUP)
            :this(numberOfUP, null)
        {
        }

        public UPAutoConfig(UInt16 numberOfUP, IMicro800Data data)
            : base(311, 0, data)
        {
            // Counts above 5 throw before any state changes. FileSize stays at the 0 passed to the
            // base until a setter, FromPacket or ToPacket recomputes it.
            if (numberOfUP > 5)
            {
                throw (new System.ArgumentException());
            }

            // m_NumberOfUP is still 0 here, so any non-zero count allocates and fills the array.
            if (this.m_NumberOfUP != numberOfUP)
            {
                if (numberOfUP == 0)
                {
                    this.m_ModuleArray = null;
                }
                else
                {
                    this.m_ModuleArray = new UPModuleConfig[numberOfUP];
                    for (int idx = 0; idx < numberOfUP; ++idx)
                    {
                        m_ModuleArray[idx] = new UPModuleConfig();
                        m_ModuleArray[idx].ModuleID = 65535;
                    }
                }
                this.m_NumberOfUP = numberOfUP;
            }
        }

        public UInt16 NumberOfUniversalPort
        {
            get
            {
                return m_NumberOfUP;
            }
            set
            {
                // Assigning the current count does nothing, and FileSize is not recomputed either.
                if (m_NumberOfUP != value)
                {
                    if (value == 0)
                    {
                        m_ModuleArray = null;
                    }
                    else
                    {
                        UPModuleConfig[] newUPModuleConfigArray = new UPModuleConfig[value];
                        for (int idx = 0; idx < value; ++idx)
                        {
                            newUPModuleConfigArray[idx] = new UPModuleConfig();
                            newUPModuleConfigArray[idx].ModuleID = 65535;
                        }
                        // Existing entries are kept up to the smaller count. Going from 3 to 5
                        // keeps entries 0 to 2 and adds two defaults; going from 5 to 3 keeps
                        // entries 0 to 2 and drops the rest.
                        if (m_ModuleArray != null && m_NumberOfUP != 0)
                        {
                            Array.Copy(m_ModuleArray, newUPModuleConfigArray, m_NumberOfUP < value ? m_NumberOfUP : value);
                        }
                        m_ModuleArray = newUPModuleConfigArray;
                    }
                    m_NumberOfUP = value;
                    // With 2 modules the size is 2 × UPMInfoBytesLen + UPMNumBytesLen.
                    FileSize = (uint)(m_NumberOfUP * PPICDConstants.UPMInfoBytesLen + PPICDConstants.UPMNumBytesLen);
                }
            }
        }

        public UPModuleConfig[] Modules
        {
            get
            {
                return this.m_ModuleArray;
            }

            set
            {
                if (null == value)
                {
                    throw new System.ArgumentNullException("UPAutoConfig.Modules.Set(value)");
                }
                // When the length differs, the array is reallocated and each incoming element is
                // checked for null before the copy.
                if (m_NumberOfUP != (UInt16)value.Length)
                {
                    m_NumberOfUP = (UInt16)value.Length;
                    m_ModuleArray = new UPModuleConfig[m_NumberOfUP];
                    for (int idx = 0; idx < m_NumberOfUP; ++idx)
                    {
                        if (null == value[idx])
                        {
                            throw new System.ArgumentNullException(String.Format("UPAutoConfig.ModuleIDs.set : value[{0}] is null", idx));
                        }
                        m_ModuleArray[idx] = new UPModuleConfig();
                        m_ModuleArray[idx].ModuleID = 65535;
                    }
                }
                // The elements are copied into this object's own array, so the value array itself
                // is not kept.
                Array.Copy(value, m_ModuleArray, this.m_NumberOfUP);
                FileSize = (uint)(m_NumberOfUP * PPICDConstants.UPMInfoBytesLen + PPICDConstants.UPMNumBytesLen);
            }
        }


        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_UPAutoConfig;
        }

        public override void FromPacket(ICIPServiceCommand cmd, byte[] data)
        {
            // Null or empty data throws before any state is touched.
            if (null == data)
            {
                throw (new System.ArgumentNullException("data"));
            }
            if (data.Length == 0)
            {
                throw (new System.ArgumentException("data is empty."));
            }
            using (MemoryStream stream = new MemoryStream(data))
            {
                using (OptimusReader reader = new OptimusReader(stream, SuperTDB.Instance.IsBigEndianController))
                {
                    // Going through the property resizes m_ModuleArray to the received count and
                    // keeps existing entries up to the smaller count.
                    this.NumberOfUniversalPort = reader.ReadUInt16();
                    // Recomputed here because the setter skips this step when the received count
                    // equals the current one.
                    FileSize = (uint)(m_NumberOfUP * PPICDConstants.UPMInfoBytesLen + PPICDConstants.UPMNumBytesLen);
                    // Data shorter than the count field plus the module records throws, after the
                    // count and array have already changed.
                    if (data.Length < FileSize)
                    {
                        throw (new System.ArgumentException());
                    }
                    for (int idx = 0; idx < m_NumberOfUP; ++idx)
                    {
                        // Each module reads its record from the shared reader, so records are
                        // consumed in array order right after the count.
                        m_ModuleArray[idx].FromPacket(reader);
                    }
                }
            }
        }

        public override byte[] ToPacket(ICIPServiceCommand cmd)
        {
            OptimusWriter writer = new OptimusWriter(SuperTDB.Instance.IsBigEndianController);
            // Written in the order FromPacket expects: count, then each module's record.
            writer.Add(m_NumberOfUP);
            for (int idx = 0; idx < m_NumberOfUP; ++idx)
            {
                m_ModuleArray[idx].ToPacket(writer);
            }
            FileSize = (uint)(m_NumberOfUP * PPICDConstants.UPMInfoBytesLen + PPICDConstants.UPMNumBytesLen);
            return writer.Data.ToArray();
        }

        public override IUploadDownloadInfo GetUploadDownloadInfo(eUploadDownload uploadDownloadType)
        {
            // Only Upload yields info; asking for Download returns null.
            if (uploadDownloadType == eUploadDownload.Upload)
                return new UploadDownloadInfo(eUploadDownload.Upload,
                    new List<Guid>() { SuperTDBConstants.GUID_Upload }, 0x4);
            else
                return null;
        }

        public override int GetHashCode()
        {
            // Hashing only the base state stays consistent with Equals, which requires base.Equals
            // for distinct references.
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // Equality needs the base comparison, the same count, and Utility.ArrayCompare
            // agreeing on the module arrays.
            if (this == obj) return true;

            bool result = false;

            if (base.Equals(obj))
            {
                UPAutoConfig upAutoConfig = obj as UPAutoConfig;
                if (null != upAutoConfig)
                {
                    result = (this.NumberOfUniversalPort == upAutoConfig.NumberOfUniversalPort)
                                && Utility.ArrayCompare(this.Modules, upAutoConfig.Modules);
                }
            }

            return result;
        }
    }
}
