/*
 * Holds the software-side list of device logix tag paths and keeps it consistent with the node's
 * port arrangement. Initialize must run before use: it subscribes to port-arrangement updates and
 * to the node's value validation, and when online also to NVS write commands; Dispose undoes each
 * of these. On a port update the list is re-filtered through GetValidTags against the manager's
 * firmware list, and an NVS command other than store or load resets it to default and clears the
 * plugin's editor type. While a single proposed port arrangement is being validated, a side-effect
 * warning is attached when the change would move, delete or replace a device that firmware paths
 * rely on.
 */
namespace LORLEVEX.Model.DPI.DeviceLogix
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using LORLEVEX.Model.Core;
    using LORLEVEX.Model.StdDrive;
    using LORLEVEX.Model.StdDrive.Node;
    using LORLEVEX.Model.DPI.Parameters;
    using LORLEVEX.Utilities;
    using LORLEVEX.Model.DPI;
    using Properties;
    using Utilities.Message;
    using BasicParameters;
    using Utilities.DeviceLogix;

    internal class DpiDeviceLogixSoftwareJson : BasicChangingData<SoftwareDlxJson, IDpiDeviceLogixClass>, IDpiDeviceLogixSoftwareJson
    {
        public const string PathName = "SoftwareJson";
        private Datum<SoftwareDlxJson> m_default;
        private DeviceLogixPlugin m_plugin;
        private SingleSync m_portSync;
        private SingleSync m_resetDefaultSync;

        /// <summary>
        /// Upper bound on the merged list built by GetValidTags; firmware paths are placed first,
        /// so they are kept before any software path when the cut applies.
        /// </summary>
        public int MaxTags
        {
            get { return 200; }
        }

        public DpiDeviceLogixSoftwareJson(IDpiDeviceLogixClass owner)
            : base(owner, DpiDeviceLogixSoftwareJson.PathName)
        {
        }

        public override bool IsSupported
        {
            get { return Manager.IsSupported; }
        }

        internal void Initialize(DeviceLogixPlugin plugin)
        {
            m_plugin = plugin;
            // PortsUpdated is called through this sync with each new port arrangement and its
            // update batch.
            m_portSync = SingleSync.Create(Manager.Node.PortManagement, PortsUpdated);
            Manager.Node.ValidateValue += this.Node_ValidateValue;
            // The NVS command sync exists only when the connection was online during Initialize,
            // which is why Dispose closes it with a null-conditional call.
            if (Manager.Connection.IsOnline())
            {
                m_resetDefaultSync = SingleSync.Create(Manager.Parameters.NvsCommandWrite, this.ResetDefaultsSync);
            }
        }

        public override Datum<SoftwareDlxJson> GetData(SoftwareDlxJson value, DateTime utcTimeStamp)
        {
            // JSON data has no display text, so the Datum carries an empty string.
            return new Datum<SoftwareDlxJson>(value, String.Empty, utcTimeStamp);
        }

        public override string Description
        {
            get { return Properties.Resources.DeviceLogixJson_Desc; }
        }

        public override Datum<SoftwareDlxJson> Default
        {
            get
            {
                if (m_default.IsNull())
                {
                    // The default is an empty item list, cached after first read and stamped with
                    // DateTime.MinValue.
                    m_default = GetData(new SoftwareDlxJson(Enumerable.Empty<SoftwareDlxJsonItem>()), DateTime.MinValue);
                }

                return m_default;
            }
        }

        public ValidateResponse<SoftwareDlxJson> TryGetValue(string valueString)
        {
            // Any exception thrown by ParseJson becomes a failed response with a null value
            // instead of propagating to the caller.
            try
            {
                return new ValidateResponse<SoftwareDlxJson>(SoftwareDlxJson.ParseJson(valueString), Result.GetSuccessResult());
            }
            catch (Exception e)
            {
                return new ValidateResponse<SoftwareDlxJson>(null, e.GetAsResult());
            }
        }

        public IWritable<SoftwareDlxJson> WriteSource { get; set; }

        public ValidateResponse<SoftwareDlxJson> Validate(SoftwareDlxJson value)
        {
            // Null is rejected here so that the manager's validation only ever receives a value.
            if (value.IsNull())
            {
                return new ValidateResponse<SoftwareDlxJson>(value, new Result("Cannot have null data"));
            }

            return Manager.Validate(this, value);
        }

        public Result CanWrite
        {
            get { return Manager.CanWrite(this); }
        }

        internal void Dispose()
        {
            m_portSync?.Close();
            m_resetDefaultSync?.Close();
            Manager.Node.ValidateValue -= this.Node_ValidateValue;
        }

        /// <summary>
        /// Keeps the firmware paths that resolve in the node, then appends the resolving software
        /// paths that are not already firmware paths, with duplicates removed, and trims the result
        /// to MaxTags. A null firmware list counts as empty. Example: firmware {A, B} where B no
        /// longer resolves, software {A, C, C, D} all resolving: firmware set {A}, software extras
        /// {C, D}, result A, C, D.
        /// </summary>
        public SoftwareDlxJson GetValidTags(SoftwareDlxJson softwareJson, SoftwareDlxJson firmwareJson)
        {
            Guard.ArgumentNotNull(softwareJson, "softwareJson");
            if (firmwareJson.IsNull())
            {
                firmwareJson = new SoftwareDlxJson(Enumerable.Empty<SoftwareDlxJsonItem>());
            }

            // The set removes duplicate firmware paths and gives fast lookups when software paths
            // that firmware already covers are excluded.
            var goodFirmwareJson = new HashSet<SoftwareDlxJsonDpiPath>(firmwareJson.Items
                .Select(a => a.Path)
                .Where(a => this.IsJsonDpiPathValidInNode(a)));

            var finalList = softwareJson.Items
                .Select(a => a.Path)
                .Where(a => this.IsJsonDpiPathValidInNode(a))
                .Where(a => !goodFirmwareJson.Contains(a))
                .Distinct()
                .ToList();

            return new SoftwareDlxJson(goodFirmwareJson
                .Concat(finalList)
                .Take(MaxTags)
                .ToList()
                .Select(a => new SoftwareDlxJsonItem(a)));
        }

        /// <summary>
        /// This function validates that a json dpi path is present in the current node.  
        /// It does not validate a MinimumVersion.
        /// </summary>
        /// <param name="path">The json dpi path.</param>
        /// <returns>True if the dpi Json path is present in the node.</returns>
        private bool IsJsonDpiPathValidInNode(SoftwareDlxJsonDpiPath path)
        {
            // A path is valid only if its port exists, the product code of that port's device
            // matches the path, its parameter exists on the resolved module, and its bit
            // addressing fits the parameter type.
            IDpiPort port;
            if (Manager.Node.Ports.TryGetValue(path.PortNumber, out port) == false)
            {
                return false;
            }

            if (port.BasicId.GetProductCode(Manager.Node.Utility) != path.ProductCode)
            {
                // product code must match between firmware and current catalog numbers
                return false;
            }

            // When the manager is virtual or sits on port 0, a path on port 0 resolves to the
            // port's Real module and other ports resolve to Virtual. Otherwise only paths on the
            // manager's own port resolve, to the owner module, and every other port leaves device
            // null and fails.
            IDpiModule device = null;
            if (Manager.IsVirtualDevice || Manager.PortNumber == 0)
            {
                if (path.PortNumber == 0)
                {
                    device = port.Real;
                }
                else
                {
                    device = port.Virtual;
                }                
            }
            else if (Manager.PortNumber == path.PortNumber)
            {
                device = Manager.Owner;
            }

            if (device.IsNull())
            {
                return false;
            }

            IDpiParameterItem parameter;
            if (device.Parameters.Items.TryGetValue(path.ParameterNumber, out parameter) == false)
            {
                return false;
            }

            // Bitness must agree: a bit path (BitCount > 0) needs a bit parameter, and a non-bit
            // path must also have StartBit 0.
            bool isBit = parameter is IDpiParameterItemBit;
            bool isBitPath = path.BitCount > 0;

            if (isBitPath != isBit)
            {
                return false;
            }

            if (isBitPath == false && path.StartBit != 0)
            {
                return false;
            }

            // Bit paths address exactly one bit, and highBit is one past it. StartBit 7 gives 8,
            // which fits Bool_8; StartBit 8 gives 9 and fails. Bit parameters of any other type
            // are rejected.
            if (isBit)
            {
                if (path.BitCount != 1)
                {
                    return false;
                }

                int highBit = path.StartBit + path.BitCount;                
                bool tooHigh = false;
                switch (parameter.Descriptor.ParameterType())
                {
                    case DpiParameterType.Bool_8:
                        {
                            tooHigh = highBit > 8;
                            break;
                        }

                    case DpiParameterType.Bool_16:
                        {
                            tooHigh = highBit > 16;
                            break;
                        }

                    case DpiParameterType.Bool_32:
                        {
                            tooHigh = highBit > 32;
                            break;
                        }

                    default:
                        {
                            return false;
                        }
                }

                if (tooHigh)
                {
                    return false;
                }
            }

            return true;
        }

        private void PortsUpdated(Datum<FullPortArrangement> data, UpdatedDataSet updater)
        {
            // The firmware value is taken from the same update batch through updater.GetNewValue,
            // so both lists are judged against the same new arrangement.
            SoftwareDlxJson filteredList = this.GetValidTags(
                Data.Value,
                updater.GetNewValue(Manager.FirmwareJson).Value);

            // SetData is skipped when the comparison reports the filtered list equal to the
            // current value.
            if (filteredList == Data.Value)
            {
                return;
            }

            this.SetData(filteredList, data.UtcTimeStamp, updater);
        }

        private void ResetDefaultsSync(Datum<NVSWriteCommand> data, UpdatedDataSet updater)
        {
            // Store and load commands leave the list untouched; any other NVS command value is
            // treated as a reset to defaults.
            if (data.Value == NVSWriteCommand.StoreRAMtoNVS ||
                data.Value == NVSWriteCommand.LoadRAMfromNVS)
            {
                return;
            }

            this.ResetToDefault(data.UtcTimeStamp, updater);

            // A failure to clear the editor type is only logged; the reset already applied stays
            // in place.
            Result clearVersion = m_plugin.ClearEditorType();
            if (!clearVersion.IsSuccess())
            {
                Logger.Instance.Error(clearVersion);
            }
        }

        private void Node_ValidateValue(object sender, ValidateValueEventArgs e)
        {
            // The check is skipped when the manager is disposed, when the element is not the port
            // management, or when more than one arrangement is proposed.
            if (Manager.IsDisposed)
            {
                return;
            }

            if (e.Element != this.Manager.Node.PortManagement)
            {
                return;
            }

            if (!e.ToValidate.AtMostXElements(1))
            {
                return;
            }

            // get a list of all the params used in firmware json
            var paramsByPort = new Dictionary<byte, HashSet<ushort>>();

            // stop a change to invalid pcode
            Dictionary<byte, ushort> pcodesByPort = new Dictionary<byte, ushort>();

            // Each firmware path adds its parameter to its port's set. The first product code seen
            // for a port is kept, and a later path on the same port with a different code is only
            // logged.
            foreach (var dpiPath in this.Manager.FirmwareJson.Data.Value.Items.Select(a => a.Path))
            {
                paramsByPort.GetOrAddNew(dpiPath.PortNumber).Add(dpiPath.ParameterNumber);

                ushort requiredPCode;
                if (pcodesByPort.TryGetValue(dpiPath.PortNumber, out requiredPCode))
                {
                    if (requiredPCode != dpiPath.ProductCode)
                    {
                        Logger.Instance.Error("two different devices in same port - as per DLX FW JSON");
                    }
                }
                else
                {
                    pcodesByPort[dpiPath.PortNumber] = dpiPath.ProductCode;
                }
            }

            // now check each port change
            foreach (ValidateResponse<FullPortArrangement> portChangeVal in e.ToValidate)
            {
                DpiId me = null;
                DraroVioId meBase;
                // Only arrangements that contain a change whose original port is the manager's
                // port and whose new port is null, and that have an id on port 0, are checked.
                // That port 0 id serves as the reference for resolving other ids.
                if (portChangeVal.Data.Changes.FirstOrDefault(c => c.OriginalPort == this.Manager.Port.Number && c.NewPort == null).IsNotNull() &&
                    portChangeVal.Data.Ports.TryGetValue(0, out meBase))
                {
                    me = (DpiId)meBase;

                    foreach (PortChange portChange in portChangeVal.Data.Changes)
                    {
                        // A change with no new id keeps product code 0, so it mismatches any port
                        // that firmware paths bind to a real code.
                        ushort productCode = 0;
                        if (portChange.NewId.IsNotNull())
                        {
                            productCode = portChange.NewId.GetProductCode(Manager.Node.Utility);
                        }

                        // Moving a device into a port that firmware paths bind to a different
                        // product code corrupts the logic. Each side effect is followed by break,
                        // so an arrangement gets at most one warning and its remaining changes go
                        // unchecked.
                        if (portChange.NewPort != portChange.OriginalPort)
                        {
                            if (portChange.NewPort.HasValue &&
                                pcodesByPort.ContainsKey(portChange.NewPort.Value) &&
                                pcodesByPort[portChange.NewPort.Value] != productCode)
                            {
                                portChangeVal.SideEffects.Add(Properties.Resources.DlxCorruptedSideEffect);
                                break;
                            }
                        }

                        // An existing port that firmware paths refer to may not be deleted or
                        // moved away.
                        if (!portChange.IsAdd && pcodesByPort.ContainsKey(portChange.OriginalPort.Value))
                        {
                            if (portChange.IsDelete && pcodesByPort.ContainsKey(portChange.OriginalPort.Value))
                            {
                                portChangeVal.SideEffects.Add(Properties.Resources.DlxCorruptedSideEffect);
                                break;
                            }

                            if (portChange.IsDelete == false)
                            {
                                if (portChange.NewPort != portChange.OriginalPort &&
                                    pcodesByPort.ContainsKey(portChange.OriginalPort.Value))
                                {
                                    portChangeVal.SideEffects.Add(Properties.Resources.DlxCorruptedSideEffect);
                                    break;
                                }

                                // For a device that stays in place, the product code must still
                                // match, and the new device's parameter database must contain
                                // every parameter that firmware uses on that port.
                                if (portChange.HasPortMove == false)
                                {
                                    if (pcodesByPort[portChange.NewPort.Value] != productCode)
                                    {
                                        portChangeVal.SideEffects.Add(Properties.Resources.DlxCorruptedSideEffect);
                                        break;
                                    }

                                    DpiId otherId = (DpiId)portChange.NewId;
                                    // The id is resolved relative to the port 0 id, and the second
                                    // resolved id is preferred over the first when present.
                                    Tuple<DpiId, DpiSiId> dpiIds = otherId.GetIdsFromDpiId(me);
                                    if (dpiIds.IsNotNull())
                                    {
                                        otherId = dpiIds.Item2 ?? dpiIds.Item1;
                                    }

                                    RecordInfo recordInfo;
                                    // When no database record is found for the id, the parameter
                                    // check is skipped and no side effect is added.
                                    if (ModuleData.TryGetDatabaseInfo(
                                        otherId, 
                                        typeof(IDpiParametersClass).GUID, 
                                        out recordInfo))
                                    {
                                        if (paramsByPort[portChange.NewPort.Value].Any(a =>
                                        {
                                            ParameterDefinitionData pData = (ParameterDefinitionData)recordInfo;
                                            return pData.Parameters.ContainsKey(a) == false;
                                        }))
                                        {
                                            portChangeVal.SideEffects.Add(Properties.Resources.DlxCorruptedSideEffect);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
