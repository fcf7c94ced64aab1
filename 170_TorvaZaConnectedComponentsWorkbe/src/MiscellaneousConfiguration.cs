/*
 * Holds the controller's miscellaneous configuration record: a five-value header followed by 11
 * reserved CRC slots and 64 function-file CRC slots, read from and written to device packets in
 * that fixed order. GenerateCrcEntries fills both slot arrays from the CIP objects in an
 * IDeviceInfo. Each CRC comes from CalculateCRC16 over an object's whole packet, chosen bytes of
 * it, or an XML or stream serialization. CompareCrcsWith then checks those slots against another
 * instance, one slot per object, and sorts the objects into differences and similarities. Feature
 * flags and the firmware major revision on the SuperTDB singleton decide which reserved slots are
 * generated and compared.
 */
namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    
    using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;
    using TorvaZa.ConnectedComponentsWorkbench.CCWSingletons;
    using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
    using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
    using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.DataProtection;
    using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
    using TorvaZa.ConnectedComponentsWorkbench.Utilities;

    using System.Xml.Serialization;

    /// <summary>
    /// This class is the MiscellaneousConfiguration data model class
    /// and includes all of the fields and properties within that class.
    /// <para>
    /// For further information about what each field contains,
    /// please consult the information model documentation.
    /// </para>
    /// </summary>
    [Serializable]
    [TypeVersion("9.0")]
    public class MiscellaneousConfiguration : CIPFile
    {
        #region CipCrcOrder Enum

        /// <summary>
        /// Position in this enum is the index into FunctionFileCrcList: the first member is 0 and
        /// each later member is one more, so FF_ID_SvrModbus is 2 and FF_ID_ContrMisceConfig2 is
        /// 44. Inserting, removing or reordering members shifts every later slot and breaks
        /// comparison with CRC lists read from a device; all 45 values fit inside the 64-entry
        /// list.
        /// </summary>
        public enum CipCrcOrder
        {
            FF_ID_CommsMemFmtVer = 0,
            FF_ID_DUMMY0,
            FF_ID_SvrModbus,
            FF_ID_FileObjRev,
            FF_ID_SerialPortCfg,
            FF_ID_DF1Cfg,
            FF_ID_ModbusCfg,
            FF_ID_Identity,
            FF_ID_AsciiCfg,
            FF_ID_SystemStatus,
            FF_ID_FaultLog,
            FF_ID_UNIPORT,
            FF_ID_TRIMPOT,
            FF_ID_IOConfig,
            FF_ID_DUMMY1,
            FF_ID_RTC,
            FF_ID_LCD,
            FF_ID_LCD_PWD,
            FF_ID_REMLCDBOOT,
            FF_ID_DUMMY2,
            FF_ID_DUMMY3,
            FF_ID_DUMMY4,
            FF_ID_USER_PASS_KEY,
            FF_ID_MCConfig,
            FF_ID_MCHeaderStatus,
            FF_ID_MC_AXIS0Status,
            FF_ID_MC_AXIS1Status,
            FF_ID_MC_AXIS2Status,
            FF_ID_MC_AXIS3Status,
            FF_ID_ExIOConfig,
            FF_ID_TCPIP,
            FF_ID_ENETLINK,
            FF_ID_DUMMY5,
            FF_ID_DataProtectionConfig,
            FF_ID_ContrMisceConfig,
            FF_ID_FBMCConfig,
            FF_ID_FBMC_AXIS0Status,
            FF_ID_FBMC_AXIS1Status,
            FF_ID_FBMC_AXIS2Status,
            FF_ID_FBMC_AXIS3Status,
            FF_ID_HSCAppCfg,
            FF_ID_HSCINSTRUCTION,
            FF_ID_NEW_3,
            FF_ID_BACKUP_LAST,
            FF_ID_ContrMisceConfig2,
        }
        #endregion

        #region Crc Indexes
        /// <summary>
        /// Sizes of the two CRC arrays; FromPacket and ToPacket read and write exactly this many
        /// UInt16 values each, so the packet body is 5 + 11 + 64 = 80 UInt16 values.
        /// </summary>
        private const int reservedCrcCount = 11;
        private const int functionFileCrcCount = 64;

        /// <summary>
        /// Slots in ReservedCrcList used by CompareCrcsWith. The Generate*Crc methods write the
        /// same slots with literal indexes 0 to 7, so a change here must be repeated there. Slots 8
        /// to 10 are written only by FromPacket.
        /// </summary>
        private const int identityObjectReservedCrcIndex = 0;
        private const int systemStatusReservedCrcIndex = 1;
        private const int datalogReservedCrcIndex = 2;
        private const int recipeReservedCrcIndex = 3;
        private const int dataProtectionConfigCrcIndex = 4;
        private const int modbusMappingCrcIndex = 5;
        private const int trimpotCrcIndex = 6;
        private const int realTimeClockCrcIndex = 7;
        #endregion

        /// <summary>
        /// Maps each function-file GUID to its slot in FunctionFileCrcList.
        /// GenerateFunctionFilesCrcEntries and CompareCrcsWith both look up with the indexer, which
        /// throws KeyNotFoundException for a missing GUID, so every object that passes
        /// IsGenerateCrcSupported needs an entry here.
        /// </summary>
        private Dictionary<Guid, CipCrcOrder> guidToCipCrcOrder = new Dictionary<Guid, CipCrcOrder>
                                                                    {
                                                                        {
                                                                            SuperTDBConstants
                                                                                .GUID_StatusFile,
                                                                            CipCrcOrder
                                                                                .FF_ID_SystemStatus
                                                                        },
                                                                        {
                                                                            SuperTDBConstants
                                                                                .GUID_UPConfig,
                                                                            CipCrcOrder
                                                                                .FF_ID_UNIPORT
                                                                        },
                                                                        {
                                                                            SuperTDBConstants
                                                                                .GUID_TrimPot,
                                                                            CipCrcOrder
                                                                                .FF_ID_TRIMPOT
                                                                        },
                                                                        {
                                                                            SuperTDBConstants
                                                                                .GUID_IOConfig,
                                                                            CipCrcOrder
                                                                                .FF_ID_IOConfig
                                                                        },
                                                                        {
                                                                            SuperTDBConstants
                                                                                .GUID_RTCFile,
                                                                            CipCrcOrder
                                                                                .FF_ID_RTC
                                                                        },
                                                                        {
                                                                            SuperTDBConstants
                                                                                .GUID_RemoteLCDConfig,
                                                                            CipCrcOrder
                                                                                .FF_ID_LCD
                                                                        },
                                                                        {
                                                                            SuperTDBConstants
                                                                                .GUID_RemoteLCDBootConfig,
                                                                            CipCrcOrder
                                                                                .FF_ID_REMLCDBOOT
                                                                        },
                                                                        {
                                                                            SuperTDBConstants
                                                                                .GUID_CIPMotion,
                                                                            CipCrcOrder
                                                                                .FF_ID_MCConfig
                                                                        },
                                                                        {
                                                                            SuperTDBConstants
                                                                                .GUID_ExpansionIOConfig,
                                                                            CipCrcOrder
                                                                                .FF_ID_ExIOConfig
                                                                        },
                                                                        {
                                                                            SuperTDBConstants
                                                                                .GUID_DataProtectionConfig,
                                                                            CipCrcOrder
                                                                                .FF_ID_DataProtectionConfig
                                                                        },
                                                                        {
                                                                            SuperTDBConstants
                                                                                .GUID_MotionHSCApplicationCIP,
                                                                            CipCrcOrder
                                                                                .FF_ID_HSCAppCfg
                                                                        },
                                                                        {
                                                                            SuperTDBConstants
                                                                                .GUID_MODBUSMAP,
                                                                            CipCrcOrder
                                                                                .FF_ID_SvrModbus
                                                                        },
                                                                        {
                                                                            SuperTDBConstants
                                                                                .GUID_CIPFBMotion,
                                                                            CipCrcOrder
                                                                                .FF_ID_FBMCConfig
                                                                        },
                                                                        {
                                                                            SuperTDBConstants
                                                                                .GUID_HSCInstructionCIP,
                                                                            CipCrcOrder
                                                                                .FF_ID_HSCINSTRUCTION
                                                                        },
                                                                        {
                                                                            SuperTDBConstants
                                                                                .GUID_MiscellaneousConfig2,
                                                                            CipCrcOrder
                                                                                .FF_ID_ContrMisceConfig2
                                                                        }
                                                                    };
        /// <summary>
        /// Initializes a new instance of the <see cref="MiscellaneousConfiguration" /> class.
        /// </summary>
        public MiscellaneousConfiguration()
            : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MiscellaneousConfiguration" /> class.
        /// </summary>
        /// <param name="controllerData">Controller Data</param>
        public MiscellaneousConfiguration(IMicro800Data controllerData)
            : base(362, 160u, controllerData)
        {
            // Starting header values for a new instance; PreDownload replaces all five with the
            // device's values when its upload succeeds.
            OverallCrcLow = 0;
            OverallCrcHigh = 0;
            DisableUsbPort = 1;
            RmcInProgressLow = 0;
            RmcInProgressHigh = 0;
            // Allocates zero-filled CRC arrays so ToPacket can run before any generation or
            // upload.
            this.ResetCrcEntries();
        }

        /// <summary>
        /// Creates the default CRC entries for this CIP instance 
        /// </summary>
        public void ResetCrcEntries()
        {
            // Replaces both arrays with new zero-filled ones of the fixed sizes, so any slot not
            // written afterwards reads as 0 rather than keeping an older value.
            this.ReservedCrcList = new ushort[reservedCrcCount];
            this.FunctionFileCrcList = new ushort[functionFileCrcCount];
        }

        /// <summary>
        /// Generates the CRC entries for this instance of misc so that they can later be compared with another instance
        /// </summary>
        /// <param name="deviceInfo">Device info object that holds all of the CIP objects on a device</param>
        public void GenerateCrcEntries(IDeviceInfo deviceInfo)
        {
            // Clearing first means an object that is no longer in the working configuration leaves
            // its slot at 0 instead of keeping an earlier CRC.
            ResetCrcEntries();

            // The two passes write to separate arrays, so their order does not change the result.
            this.GenerateFunctionFilesCrcEntries(deviceInfo);
            this.GenerateReservedCrcEntries(deviceInfo);
        }

        /// <summary>
        /// Compares the CRC entries of this instance of misc and returns a boolean indidicating if both instances are the same
        /// </summary>
        /// <param name="other">Misc object whose CIP objects are compared with this one</param>
        /// <param name="deviceInfo">Device info object that gives access to all CIP objects of this
        /// misc</param>
        /// <param name="differences">List of CIP Objects with differences if any</param>
        /// <param name="similarities">List of CIP Objects with no differences if any</param>
        /// <returns>Boolean indicator of whether both misc objects are the same or not</returns>
        public bool CompareCrcsWith(MiscellaneousConfiguration other, IDeviceInfo deviceInfo, out IList<ICIPConfigObject> differences, out IList<ICIPConfigObject> similarities)
        {
            // Both lists are created fresh on every call. The objects placed in them come from
            // deviceInfo, while other contributes only its stored CRC arrays.
            differences = new List<ICIPConfigObject>();
            similarities = new List<ICIPConfigObject>();

            // get all CIP objects that support online compare
            var supportedCipObjects = GetCipObjectsSupportingOnlineCompare(deviceInfo);
            // Each object's GUID selects one slot in both instances' function-file lists; equal
            // values count as similar and unequal values as different.
            foreach (var cipObject in supportedCipObjects)
            {
                // one for each crc in the CRC list
                var crcListIndex = (int)this.guidToCipCrcOrder[cipObject.GetGuid()];
                if (this.FunctionFileCrcList[crcListIndex] != other.FunctionFileCrcList[crcListIndex])
                {
                    // An IOConfig with a differing CRC gets a second check in
                    // CompareFunctionCrcForIOConfig, which may still report it as similar.
                    if (cipObject is IOConfig)
                    {
                        this.CompareFunctionCrcForIOConfig(other, cipObject, crcListIndex, differences, similarities);
                    }
                    else
                    {
                        differences.Add(cipObject);
                    }
                }
                else
                {
                    similarities.Add(cipObject);
                }
            }

            // Reserved slots are compared only for objects found in deviceInfo; CompareReserveCrc
            // puts a null object in neither list.
            IdentityObject identityObject = this.GetIdentityObject(deviceInfo);
            this.CompareReserveCrc(other, identityObject, identityObjectReservedCrcIndex, differences, similarities);

            SystemStatus systemStatus = this.GetSystemStatus(deviceInfo);
            this.CompareReserveCrc(other, systemStatus, systemStatusReservedCrcIndex, differences, similarities);

            // Each optional reserved slot is compared only when the matching SuperTDB feature flag
            // is set, as in GenerateReservedCrcEntries.
            if (SuperTDB.Instance.IsDatalogSupported)
            {
                var datalog = this.GetDatalogObject(deviceInfo);
                this.CompareReserveCrc(other, datalog, datalogReservedCrcIndex, differences, similarities);
            }

            if (SuperTDB.Instance.IsRecipeSupported)
            {
                var recipe = this.GetRecipeObject(deviceInfo);
                this.CompareReserveCrc(other, recipe, recipeReservedCrcIndex, differences, similarities);
            }

            if (SuperTDB.Instance.IsDataProtectionSupported)
            {
                var dataProtection = this.GetDataProtectionObject(deviceInfo);
                this.CompareReserveCrc(other, dataProtection, dataProtectionConfigCrcIndex, differences, similarities);
            }
            
            // Modbus mapping, trimpot and real-time clock slots are compared only on firmware
            // major revision R10 or later; below that, those objects appear in neither list.
            if (SuperTDB.Instance.FWOSRevision.MajorRev >= PPICDConstants.R10_MAJORVERSION)
            {
                if (SuperTDB.Instance.IsModbusMappingSupported)
                {
                    var modbusMapping = this.GetModbusMapping(deviceInfo);
                    this.CompareReserveCrc(other, modbusMapping, modbusMappingCrcIndex, differences, similarities);
                }

                // Trimpot and real-time clock need no feature flag, only the revision check above.
                var trimpot = this.GetTrimpot(deviceInfo);
                this.CompareReserveCrc(other, trimpot, trimpotCrcIndex, differences, similarities);

                var realTimeClock = this.GetRealTimeClock(deviceInfo);
                this.CompareReserveCrc(other, realTimeClock, realTimeClockCrcIndex, differences, similarities);
            }

            // True only when no object landed in differences; a configuration with no comparable
            // objects also returns true.
            return differences.Count == 0;
        }

        /// <summary>
        /// Calculate the CRC16 given an array of bytes
        /// </summary>
        /// <param name="buf">The byte array to use in generating a CRC</param>
        /// <returns>The CRC of bytes</returns>
        public static ushort CalculateCRC16(byte[] buf)
        {
            // Bitwise CRC-16 taken least significant bit first, the same steps as the Modbus RTU
            // CRC. It starts at 0xFFFF, XORs in each byte, then eight times shifts right and XORs
            // 0xA001 whenever the bit shifted out was 1. An empty array returns 0xFFFF. For the
            // single byte 0x00 the value runs 0xFFFF, 0xDFFE, 0x6FFF, 0x97FE, 0x4BFF, 0x85FE,
            // 0x42FF, 0x817E and ends at 0x40BF.
            ushort w = 0xFFFF;

            for (int row = 0; row < buf.Length; row++)
            {
                w ^= buf[row];

                for (int col = 8; col != 0; col--)
                {
                    if ((w & 1) != 0)
                    {
                        w >>= 1;
                        w ^= 0xA001;
                    }
                    else
                    {
                        w >>= 1;
                    }
                }
            }

            return w;
        }

        /// <summary>
        /// Gets the Upload and Download Info for this object
        /// </summary>
        /// <param name="uploadDownloadType">Download of Upload Direction Type</param>
        /// <returns>The service and Config verb to Upload and Download</returns>
        public override IUploadDownloadInfo GetUploadDownloadInfo(eUploadDownload uploadDownloadType)
        {
            // Any value other than Download falls through to the upload info; both directions pass
            // the same number 97 with their own verb GUID.
            if (uploadDownloadType == eUploadDownload.Download)
            {
                return new UploadDownloadInfo(eUploadDownload.Download, new List<Guid> { SuperTDBConstants.GUID_Download }, 97);
            }

            return new UploadDownloadInfo(eUploadDownload.Upload, new List<Guid> { SuperTDBConstants.GUID_Upload }, 97);
        }

        /// <summary>
        /// Returns the GUID of the this object
        /// </summary>
        /// <returns>Returns the GUID of the object</returns>
        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_MiscellaneousConfig;
        }

        /// <summary>
        /// Updates the MiscellaneousConfiguration from the byte array packet from the device.
        /// </summary>
        /// <param name="data">The packet from the device.</param>
        public override void FromPacket(ICIPServiceCommand cmd, byte[] data)
        {
            // Fields are read in exactly the order ToPacket writes them, using the controller byte
            // order from SuperTDB; a change to one method must be mirrored in the other.
            using (var ms = new MemoryStream(data))
            using (var reader = new OptimusReader(ms, SuperTDB.Instance.IsBigEndianController))
            {
                this.OverallCrcLow = reader.ReadUInt16();
                this.OverallCrcHigh = reader.ReadUInt16();
                this.DisableUsbPort = reader.ReadUInt16();
                this.RmcInProgressLow = reader.ReadUInt16();
                this.RmcInProgressHigh = reader.ReadUInt16();

                // New arrays are allocated before filling, so the loops below always have 11 and
                // 64 slots, even if the properties had been set to arrays of other lengths.
                this.ResetCrcEntries();
                for (int i = 0; i < reservedCrcCount; i++)
                {
                    this.ReservedCrcList[i] = reader.ReadUInt16();
                }

                for (int i = 0; i < functionFileCrcCount; i++)
                {
                    this.FunctionFileCrcList[i] = reader.ReadUInt16();
                }
            }
        }

        /// <summary>
        /// Gets the serialized packet for the existing values of the MiscellaneousConfiguration for download.
        /// </summary>
        /// <param name="cmd">The device command to use when creating the packet.</param>
        /// <returns>The packet.</returns>
        public override byte[] ToPacket(ICIPServiceCommand cmd)
        {
            // Writes the header, then the 11 reserved CRCs, then the 64 function-file CRCs. Both
            // arrays must hold at least that many entries or the loops throw
            // IndexOutOfRangeException.
            OptimusWriter writer = new OptimusWriter(SuperTDB.Instance.IsBigEndianController);

            writer.Add(this.OverallCrcLow);
            writer.Add(this.OverallCrcHigh);
            writer.Add(this.DisableUsbPort);
            writer.Add(this.RmcInProgressLow);
            writer.Add(this.RmcInProgressHigh);
            for (int i = 0; i < reservedCrcCount; i++)
            {
                writer.Add(this.ReservedCrcList[i]);
            }

            for (int i = 0; i < functionFileCrcCount; i++)
            {
                writer.Add(this.FunctionFileCrcList[i]);
            }

            return writer.Data.ToArray();
        }

        /// <summary>
        /// This is called prior to the download and takes over the CRC and status fields currently held by the device
        /// </summary>
        public override void PreDownload()
        {
            // The upload goes into a deep copy, and header fields are read back from the copy only
            // when AdHocUploadCIPObject reports success, so this instance's CRC lists are left as
            // they are.
            MiscellaneousConfiguration uploadedMisc = this.DeepCopy() as MiscellaneousConfiguration;
            if (DeviceInfo.AdHocUploadCIPObject(uploadedMisc))
            {
                // Only the five header fields are taken from the device; the locally generated CRC
                // lists are kept for the download. If the upload fails, the local header values
                // stay.
                this.OverallCrcLow = uploadedMisc.OverallCrcLow;
                this.OverallCrcHigh = uploadedMisc.OverallCrcHigh;
                this.DisableUsbPort = uploadedMisc.DisableUsbPort;
                this.RmcInProgressLow = uploadedMisc.RmcInProgressLow;
                this.RmcInProgressHigh = uploadedMisc.RmcInProgressHigh;
            }
        }

        /// <summary>
        /// Second check for an IOConfig whose stored CRC differs. It applies only on firmware major
        /// revision R9 or earlier with an EmbeddedIODataElement820 element; in every other case the
        /// object is reported as different. The packet must be at least 21 bytes long for the byte
        /// 20 access.
        /// </summary>
        private void CompareFunctionCrcForIOConfig(MiscellaneousConfiguration other, ICIPConfigObject cipObject, int functionIndex, IList<ICIPConfigObject> differences, IList<ICIPConfigObject> similarities)
        {
            if (SuperTDB.Instance.FWOSRevision.MajorRev <= PPICDConstants.R9_MAJORVERSION)
            {
                IOConfig ioConfig = cipObject as IOConfig;
                if (ioConfig != null && ioConfig.EmbeddedIO.DataElement is EmbeddedIODataElement820)
                {
                    byte[] packetData = cipObject.ToPacket(null);
                    // Shifting right by four keeps the upper four bits of byte 20, and only the
                    // value 1 triggers the retry. Example: 0x1A becomes 0x0A before the CRC is
                    // recomputed and compared with other's stored value, while 0x2A is left alone
                    // and the object is reported as different.
                    if ((packetData[20] >> 4) == 1)
                    {
                        packetData[20] = (byte)(packetData[20] & 0x0F);
                        ushort calculatedChecksum = CalculateCRC16(packetData);
                        if (other.FunctionFileCrcList[functionIndex] == calculatedChecksum)
                        {
                            similarities.Add(cipObject);
                            return;
                        }
                    }
                }
            }

            // Reached for every case not returned above, including a recomputed CRC that still
            // does not match.
            differences.Add(cipObject);
        }

        /// <summary>
        /// Compares one reserved slot. A null object is skipped, so an object absent from
        /// deviceInfo counts in neither list and cannot make the comparison fail.
        /// </summary>
        private void CompareReserveCrc(MiscellaneousConfiguration other, ICIPConfigObject cipObject, int reserveIndex, IList<ICIPConfigObject> differences, IList<ICIPConfigObject> similarities)
        {
            if (cipObject != null)
            {
                if (this.ReservedCrcList[reserveIndex] != other.ReservedCrcList[reserveIndex])
                {
                    differences.Add(cipObject);
                }
                else
                {
                    similarities.Add(cipObject);
                }
            }
        }

        /// <summary>
        /// Identity and system status slots are generated whenever their objects exist. Datalog,
        /// recipe, data protection and Modbus mapping each depend on a SuperTDB feature flag.
        /// Trimpot and real-time clock need firmware major revision R10 or later.
        /// </summary>
        private void GenerateReservedCrcEntries(IDeviceInfo deviceInfo)
        {
            this.GenerateIdentityObjectCrc(deviceInfo);
            this.GenerateSystemStatusCrc(deviceInfo);

            if (SuperTDB.Instance.IsDatalogSupported)
            {
                this.GenerateDatalogCrc(deviceInfo);
            }

            if (SuperTDB.Instance.IsRecipeSupported)
            {
                this.GenerateRecipeCrc(deviceInfo);
            }

            if (SuperTDB.Instance.IsDataProtectionSupported)
            {
                this.GenerateDataProtectionCrc(deviceInfo);
            }

            if (SuperTDB.Instance.IsModbusMappingSupported)
            {
                this.GenerateModbusMappingCrc(deviceInfo);
            }

            if (SuperTDB.Instance.FWOSRevision.MajorRev >= PPICDConstants.R10_MAJORVERSION)
            {
                this.GenerateTrimpotCrc(deviceInfo);
                this.GenerateRealTimeClockCrc(deviceInfo);
            }
        }

        private void GenerateIdentityObjectCrc(IDeviceInfo deviceInfo)
        {
            var identityObject = this.GetIdentityObject(deviceInfo);
            if (identityObject != null)
            {
                // Encoding.GetBytes throws on a null string, so all three assigned strings must be
                // non-null. The byte arrays are joined without separators, so moving text between
                // fields can leave the CRC unchanged: a name "AB" with description "C" hashes the
                // same as "A" with "BC".
                byte[] assignedName = System.Text.Encoding.UTF8.GetBytes(identityObject.Assigned_Name);
                byte[] assignedDescription = System.Text.Encoding.UTF8.GetBytes(identityObject.Assigned_Description);
                byte[] assignedGeographicDescription =
                    System.Text.Encoding.UTF8.GetBytes(identityObject.Assigned_GeographicDescription);

                var identityCrc = CalculateCRC16(assignedName
                    .Concat(assignedDescription)
                    .Concat(assignedGeographicDescription).ToArray());
                // Literal 0 is the same slot as identityObjectReservedCrcIndex.
                this.ReservedCrcList[0] = identityCrc;
            }
        }

        private void GenerateSystemStatusCrc(IDeviceInfo deviceInfo)
        {
            var systemStatus = this.GetSystemStatus(deviceInfo);
            if (systemStatus != null)
            {
                // Only five bytes of the status packet are hashed, offsets 10, 11 and 12 followed
                // by offsets 20 and 21, so changes elsewhere in the packet leave this CRC
                // unchanged. The packet must be at least 22 bytes long.
                var systemStatusPacket = systemStatus.ToPacket(null);
                var systemStatusData = new byte[5];
                Array.Copy(systemStatusPacket, 10, systemStatusData, 0, 3);
                Array.Copy(systemStatusPacket, 20, systemStatusData, 3, 2);

                ushort systemStatusCrc = CalculateCRC16(systemStatusData);
                this.ReservedCrcList[1] = systemStatusCrc;
            }
        }

        /// <summary>
        /// Hashes whatever the manager writes to a memory stream while the shared IsCrcExportMode
        /// flag is set. The finally block sets the flag to false even if SaveToStream throws, so
        /// later saves run in normal mode. It always writes false rather than the earlier value, so
        /// the flag is clear after any of these CRC helpers returns.
        /// </summary>
        private ushort GetDatalogRecipeCrc(DLGRCP.DLGRCP_Manager manager)
        {
            using (var crcMemoryStream = new MemoryStream())
            {
                try
                {
                    CCWSingleton.Instance.IsCrcExportMode = true;
                    manager.SaveToStream(crcMemoryStream);
                }
                finally
                {
                    CCWSingleton.Instance.IsCrcExportMode = false;
                }

                // MemoryStream.ToArray copies the whole contents regardless of the current
                // position, so the CRC covers everything SaveToStream wrote.
                return CalculateCRC16(crcMemoryStream.ToArray());
            }
        }

        private void GenerateDatalogCrc(IDeviceInfo deviceInfo)
        {
            var datalogObject = this.GetDatalogObject(deviceInfo);
            if (datalogObject != null)
            {
                // Datalog and recipe share GetDatalogRecipeCrc and differ only in which manager is
                // saved and which slot, 2 or 3, receives the result.
                var datalogCrc = this.GetDatalogRecipeCrc(datalogObject.DLG_Manager);
                this.ReservedCrcList[2] = datalogCrc;
            }
        }

        private void GenerateRecipeCrc(IDeviceInfo deviceInfo)
        {
            var recipeObject = this.GetRecipeObject(deviceInfo);
            if (recipeObject != null)
            {
                var recipeCrc = this.GetDatalogRecipeCrc(recipeObject.RCP_Manager);
                this.ReservedCrcList[3] = recipeCrc;
            }
        }

        /// <summary>
        /// Generates the checksum for the DataProtectionConfig file.
        /// </summary>
        /// <param name="deviceInfo">The value of deviceInfo</param>
        private void GenerateDataProtectionCrc(IDeviceInfo deviceInfo)
        {
            var dataProtectionObject = this.GetDataProtectionObject(deviceInfo);
            if (dataProtectionObject != null)
            {
                // Slot 4 holds a CRC of the object's XML form, so any change to its serialized
                // members or their output changes the CRC.
                var dataProtectionCrc = this.GetSerializableObjectCrc(dataProtectionObject);
                this.ReservedCrcList[4] = dataProtectionCrc;
            }
        }

        /// <summary>
        /// Produces a CRC of an XML serialization under the same export-flag handling as
        /// GetDatalogRecipeCrc. An object implementing ICrcAdapter is swapped for its CrcAdapter
        /// value first, so that value's runtime type decides which serializer is built and which
        /// bytes are hashed. A null CrcAdapter fails at GetType with NullReferenceException.
        /// </summary>
        private ushort GetSerializableObjectCrc(object serializableObject)
        {
            using (var crcMemoryStream = new MemoryStream())
            {
                try
                {
                    CCWSingleton.Instance.IsCrcExportMode = true;

                    var adapter = serializableObject as ICrcAdapter;
                    if (adapter != null)
                    {
                        serializableObject = adapter.CrcAdapter;
                    }

                    var serializer = new XmlSerializer(serializableObject.GetType());
                    serializer.Serialize(crcMemoryStream, serializableObject);
                }
                finally
                {
                    CCWSingleton.Instance.IsCrcExportMode = false;
                }

                return CalculateCRC16(crcMemoryStream.ToArray());
            }
        }

        private void GenerateModbusMappingCrc(IDeviceInfo deviceInfo)
        {
            var modbusMappingObject = this.GetModbusMapping(deviceInfo);
            if (modbusMappingObject != null)
            {
                // This slot is generated whenever the Modbus mapping flag is set, with no firmware
                // revision check.
                var modbusMappingCrc = this.GetSerializableObjectCrc(modbusMappingObject);
                this.ReservedCrcList[5] = modbusMappingCrc;
            }
        }

        private void GenerateTrimpotCrc(IDeviceInfo deviceInfo)
        {
            var trimpotObject = this.GetTrimpot(deviceInfo);
            if (trimpotObject != null)
            {
                var trimpotCrc = this.GetSerializableObjectCrc(trimpotObject);
                this.ReservedCrcList[6] = trimpotCrc;
            }
        }

        private void GenerateRealTimeClockCrc(IDeviceInfo deviceInfo)
        {
            var realTimeClockObject = this.GetRealTimeClock(deviceInfo);
            if (realTimeClockObject != null)
            {
                // How this CRC is computed depends on the firmware revision; see
                // GetRealTimeClockCrc.
                var realTimeClockCrc = this.GetRealTimeClockCrc(realTimeClockObject);
                this.ReservedCrcList[7] = realTimeClockCrc;
            }
        }

        private ushort GetRealTimeClockCrc(RealTimeClock rtcFile)
        {
            // From firmware major revision R12 the clock's special CRC data is hashed; earlier
            // revisions hash its XML serialization.
            if (SuperTDB.Instance.FWOSRevision.MajorRev >= PPICDConstants.R12_MAJORVERSION)
            {
                return this.GetCompatibleCrc(rtcFile);
            }

            return this.GetSerializableObjectCrc(rtcFile);
        }

        /// <summary>
        /// Hashes the bytes from GetSpecialDataForCrcCalculation while the export flag is set. An
        /// object without ICrcAdapterExtension yields 0, the same value a slot holds after
        /// ResetCrcEntries.
        /// </summary>
        private ushort GetCompatibleCrc(object cipObject)
        {
            try
            {
                CCWSingleton.Instance.IsCrcExportMode = true;

                var adapter = cipObject as ICrcAdapterExtension;
                if (adapter != null)
                {
                    return CalculateCRC16(adapter.GetSpecialDataForCrcCalculation());
                }
            }
            finally
            {
                CCWSingleton.Instance.IsCrcExportMode = false;
            }

            return 0;
        }

        /// <summary>
        /// Each getter looks up one object in deviceInfo by its GUID; every caller treats a null
        /// result as the object being absent.
        /// </summary>
        private IdentityObject GetIdentityObject(IDeviceInfo deviceInfo)
        {
            return deviceInfo.FindObject<IdentityObject>(SuperTDBConstants.GUID_Identify);
        }

        private SystemStatus GetSystemStatus(IDeviceInfo deviceInfo)
        {
            return deviceInfo.FindObject<SystemStatus>(SuperTDBConstants.GUID_StatusFile);
        }

        private DatalogObject GetDatalogObject(IDeviceInfo deviceInfo)
        {
            return deviceInfo.FindObject<DatalogObject>(SuperTDBConstants.GUID_DatalogConfig);
        }

        private RecipeObject GetRecipeObject(IDeviceInfo deviceInfo)
        {
            return deviceInfo.FindObject<RecipeObject>(SuperTDBConstants.GUID_RecipeConfig);
        }

        private DataProtectionConfig GetDataProtectionObject(IDeviceInfo deviceInfo)
        {
            return deviceInfo.FindObject<DataProtectionConfig>(SuperTDBConstants.GUID_DataProtectionConfig);
        }

        private MB_Server GetModbusMapping(IDeviceInfo deviceInfo)
        {
            return deviceInfo.FindObject<MB_Server>(SuperTDBConstants.GUID_MODBUSMAP);
        }

        private TrimPot GetTrimpot(IDeviceInfo deviceInfo)
        {
            return deviceInfo.FindObject<TrimPot>(SuperTDBConstants.GUID_TrimPot);
        }

        private RealTimeClock GetRealTimeClock(IDeviceInfo deviceInfo)
        {
            return deviceInfo.FindObject<RealTimeClock>(SuperTDBConstants.GUID_RTCFile);
        }

        /// <summary>
        /// Creates the list of function file crc entries
        /// </summary>
        /// <param name="deviceInfo">device info with the cip objects</param>
        private void GenerateFunctionFilesCrcEntries(IDeviceInfo deviceInfo)
        {
            // Every object that passes IsGenerateCrcSupported gets the CRC of its full packet in
            // the slot its GUID maps to. If two objects share a GUID, the later one overwrites the
            // earlier.
            foreach (var cipObject in GetCipObjectsSupportingDownload(deviceInfo))
            {
                var cipCrcOrder = (int)this.guidToCipCrcOrder[cipObject.GetGuid()];
                byte[] packetData = cipObject.ToPacket(null);
                var crc = CalculateCRC16(packetData);
                FunctionFileCrcList[cipCrcOrder] = crc;
            }
        }

        /// <summary>
        /// Objects that are not CIPFile instances, or that fail IsGenerateCrcSupported, never take
        /// part in the function-file comparison.
        /// </summary>
        private static bool IsOnlineCompareSupported(ICIPConfigObject cipObject)
        {

            var cipFile = cipObject as CIPFile;
            if (cipFile != null && IsGenerateCrcSupported(cipFile))
            {
                var guid = cipFile.GetGuid();

                // These GUIDs are left out of the function-file comparison. Status file, Modbus
                // mapping, real-time clock, data protection and trimpot are compared through
                // reserved slots in CompareCrcsWith, while the two remote LCD configurations are
                // not compared there at all.
                if (guid == SuperTDBConstants.GUID_MiscellaneousConfig
                    || guid == SuperTDBConstants.GUID_RemoteLCDBootConfig
                    || guid == SuperTDBConstants.GUID_RemoteLCDConfig
                    || guid == SuperTDBConstants.GUID_MODBUSMAP
                    || guid == SuperTDBConstants.GUID_RTCFile
                    || guid == SuperTDBConstants.GUID_DataProtectionConfig
                    || guid == SuperTDBConstants.GUID_StatusFile
                    || guid == SuperTDBConstants.GUID_TrimPot)
                {
                    return false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// An object takes part in CRC generation only if it is not this configuration itself, has
        /// download info whose verbs include the download GUID, and, for the HSC instruction
        /// object, only when SuperTDB reports HSC instruction mode support.
        /// </summary>
        private static bool IsGenerateCrcSupported(ICIPConfigObject cipObject)
        {
            if (cipObject.GetGuid() == SuperTDBConstants.GUID_MiscellaneousConfig)
            {
                return false;
            }

            var uploadDownload = cipObject.GetUploadDownloadInfo(eUploadDownload.Download);
            return null != uploadDownload 
                && uploadDownload.Verbs.Contains(SuperTDBConstants.GUID_Download) 
                && (cipObject.GetGuid() != SuperTDBConstants.GUID_HSCInstructionCIP || SuperTDB.Instance.IsHscInstructionModeSupported);
        }

        private static IList<ICIPConfigObject> GetCipObjectsSupportingOnlineCompare(IDeviceInfo deviceInfo)
        {
            // The online-compare set is filtered from the download set, so every compared GUID has
            // also had a CRC generated by GenerateFunctionFilesCrcEntries.
            return GetCipObjectsSupportingDownload(deviceInfo).Where(IsOnlineCompareSupported).ToList();
        }

        private static IList<ICIPConfigObject> GetCipObjectsSupportingDownload(IDeviceInfo deviceInfo)
        {
            List<ICIPConfigObject> cipObjects = new List<ICIPConfigObject>();
            // ToList takes a snapshot, so the loop walks a copy of the working configuration
            // rather than the live collection.
            foreach (var item in deviceInfo.WorkingConfiguration.ToList())
            {
                if (IsGenerateCrcSupported(item))
                {
                    cipObjects.Add(item);
                }
            }

            return cipObjects;
        }

        /// <summary>
        /// Gets or sets OverallCrcLow
        /// </summary>
        public ushort OverallCrcLow { get; set; }

        /// <summary>
        /// Gets or sets OverallCrcHigh
        /// </summary>
        public ushort OverallCrcHigh { get; set; }

        /// <summary>
        /// Gets or sets DisableUsbPort
        /// </summary>
        public ushort DisableUsbPort { get; set; }

        /// <summary>
        /// Gets or sets RmcInProgressLow
        /// </summary>
        public ushort RmcInProgressLow { get; set; }

        /// <summary>
        /// Gets or sets RmcInProgressHigh
        /// </summary>
        public ushort RmcInProgressHigh { get; set; }

        /// <summary>
        /// Gets or sets ReservedCrcList
        /// </summary>
        public ushort[] ReservedCrcList { get; set; }

        /// <summary>
        /// Gets or sets FunctionFileCrcList
        /// </summary>
        public ushort[] FunctionFileCrcList { get; set; }
    }
}
