// Stands in for a DPI drive (a device, not rebuilt): the state that a live drive holds, i.e. its
// ports, each port's identity (brand, family, config code, version, support bits), language, user and
// status text, parameter password, its parameters and diagnostic items (descriptor, minimum, maximum,
// default and value as raw internal values, scaling, name, units). The state is taken from an
// offline DPI drive definition that the DPI drive model has loaded.
using System;
using System.Collections.Generic;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.StdDrive;

namespace DpiDriveStandIn
{
    public class DpiDriveParameter
    {
        public ushort Number { get; set; }
        public uint Descriptor { get; set; }
        /// <summary>Bytes of one value on the wire (from the descriptor's data type).</summary>
        public byte Size { get; set; }
        public long Minimum { get; set; }
        public long Maximum { get; set; }
        public long Default { get; set; }
        public long Value { get; set; }
        public string Name { get; set; }
        public string Units { get; set; }
        public ushort Multiplier { get; set; }
        public ushort Divisor { get; set; }
        public ushort Base { get; set; }
        public short Offset { get; set; }
    }

    public class DpiDrivePort
    {
        public byte Number { get; set; }
        public ushort Brand { get; set; }
        public byte Family { get; set; }
        public byte Config { get; set; }
        public Version Version { get; set; }
        public ulong SupportBits { get; set; }
        /// <summary>The drive's current language and the languages it holds (StdDriveLanguage codes).</summary>
        public byte Language { get; set; }
        /// <summary>The user text (16 characters) that a programming terminal writes and reads.</summary>
        public string UserText { get; set; } = "";
        /// <summary>The parameters' write-protect password (0: none).</summary>
        public ushort Password { get; set; }
        /// <summary>The status text of the drive's current state (12 characters).</summary>
        public string StatusText { get; set; } = "";
        public List<byte> Languages { get; } = new List<byte>();
        public SortedDictionary<ushort, DpiDriveParameter> Parameters { get; } = new SortedDictionary<ushort, DpiDriveParameter>();
        /// <summary>The diagnostic items (the drive's status words), held like parameters.</summary>
        public SortedDictionary<ushort, DpiDriveParameter> Diagnostics { get; } = new SortedDictionary<ushort, DpiDriveParameter>();
    }

    public class DpiDriveState
    {
        /// <summary>Answer to the PCCC processor-type command (a DPI processor of the model's list).</summary>
        public byte ProcessorType { get; set; } = (byte)DraroVioProcessorTypes.MileDexDpi;
        /// <summary>The port that the connection reaches the drive through (N42:7).</summary>
        public byte ConnectedPort { get; set; }
        public SortedDictionary<byte, DpiDrivePort> Ports { get; } = new SortedDictionary<byte, DpiDrivePort>();

        /// <summary>Port mask of the real ports (N42:8): one bit a port.</summary>
        public ushort PortMask
        {
            get
            {
                ushort mask = 0;
                foreach (var port in Ports.Keys) mask |= (ushort)(1 << port);
                return mask;
            }
        }

        /// <summary>Takes the state from a DPI drive node that the model loaded from an offline definition.</summary>
        public static DpiDriveState FromNode(IDpiNode node)
        {
            var state = new DpiDriveState();
            foreach (var pair in node.Ports)
            {
                var module = pair.Value.Real;
                if (module == null) continue;
                var id = module.ModuleId;
                var port = new DpiDrivePort
                {
                    Number = pair.Key,
                    Brand = (ushort)id.BrandCode,
                    Family = id.FamilyCode,
                    Config = id.ConfigCode,
                    Version = id.NormalVersion,
                    SupportBits = module.DeviceInfo == null ? 0 : (ulong)module.DeviceInfo.SupportBits.Data.Value,
                };
                if (module.DeviceInfo != null)
                {
                    port.UserText = module.DeviceInfo.UserText.Data.Value ?? "";
                    port.StatusText = module.DeviceInfo.StatusText.Data.Value ?? "";
                }
                if (module.DeviceLanguage != null)
                {
                    port.Language = (byte)module.DeviceLanguage.Language.Data.Value;
                    var held = module.DeviceLanguage.SupportedLanguages.Data.Value;
                    if (held != null) foreach (var language in held) port.Languages.Add((byte)language);
                }
                if (!port.Languages.Contains(port.Language)) port.Languages.Add(port.Language);
                if (module.Parameters != null)
                {
                    port.Password = module.Parameters.Password.Data.Value;
                    foreach (var item in module.Parameters.Items.Values) port.Parameters[item.Instance] = Item(item);
                }
                if (module.Diagnostics != null)
                    foreach (var item in module.Diagnostics.Items.Values) port.Diagnostics[item.Instance] = Item(item);
                state.Ports[pair.Key] = port;
            }
            return state;
        }

        private static DpiDriveParameter Item(IDpiBasicParameterItem item)
        {
            return new DpiDriveParameter
            {
                Number = item.Instance,
                Descriptor = (uint)item.Descriptor,
                Size = item.Descriptor.GetDataSize(),
                Minimum = Raw(item.MinimumInternalData.Data.Value),
                Maximum = Raw(item.MaximumInternalData.Data.Value),
                Default = Raw(item.DefaultInternalData.Data.Value),
                Value = Raw(item.InternalValue.Data.Value),
                Name = item.Name.Data.Value,
                Units = item.Units.Data.Value,
                Multiplier = item.Multiplier.Data.Value,
                Divisor = item.Divisor.Data.Value,
                Base = item.Base.Data.Value,
                Offset = item.Offset.Data.Value,
            };
        }

        private static long Raw(DpiParameterData data)
        {
            return data == null ? 0 : data.GetUIntToWrite();
        }
    }
}
