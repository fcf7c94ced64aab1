/*
 * Holds the configuration of an expansion power supply module: an optional-module flag, vendor ID,
 * product type, product code and series revision. The values come either from a string-keyed
 * dictionary parsed at construction or from a packet read through FromPacket. ToPacket writes the
 * same nine 16-bit-word layout that FromPacket reads. FromPacket locates its record through the
 * module's structure element, and ToPacket records its start position in the fixup table.
 */
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    [Serializable]
    public class ExpansionPowerSupplyConfigElement : ExpansionIOConfigElement
    {
        public ExpansionPowerSupplyConfigElement() : base()
        { 
        }

        public ExpansionPowerSupplyConfigElement(IOObjectExpansion expansionIO, IDictionary<string, Object> configData) : base(expansionIO, configData)
        {
            Initialize(configData);
        }

        private void Initialize(IDictionary<string, Object> configData)
        {
            // Every key must be present and its text must parse, or the constructor throws; ushort
            // values above 65535 overflow rather than wrap.
            this.IsOptionalModule = bool.Parse(configData["IsOptionalModule"].ToString());
            this.VendorID = ushort.Parse(configData["VendorID"].ToString());
            this.ProductType = ushort.Parse(configData["ProductType"].ToString());
            this.ProductCode = ushort.Parse(configData["ProductCode"].ToString());
            this.SeriesRev = ushort.Parse(configData["SeriesRev"].ToString());
        }

        public override void FromPacket(OptimusReader reader)
        {
            if (reader == null || this.ExpansionIO == null)
                return;
            // On Micro810, 820, 830 and 850 controllers nothing is read, so the properties keep
            // their earlier values.
            if (DeviceInfo.Instance.Controller.IsMicro810() || DeviceInfo.Instance.Controller.IsMicro820() || DeviceInfo.Instance.Controller.IsMicro830() || DeviceInfo.Instance.Controller.IsMicro850())
            {
                return;
            }
                
            // The structure index counts 16-bit words, so doubling it gives a byte offset; index
            // 10 seeks to byte 20.
            reader.BaseStream.Seek(
                    this.ExpansionIO.GetObjectStructureElement().ConfigurationStructureIndex * 2,
                    SeekOrigin.Begin);
            ModuleID = reader.ReadUInt16();
            // These two reads skip the slot config and reserved words.
            reader.ReadUInt16();
            reader.ReadUInt16();
            ushort configFlag = reader.ReadUInt16();
            // Only bit 0 of the flag word carries meaning here.
            IsOptionalModule = (configFlag & 0x1) != 0 ? true : false;
            VendorID = reader.ReadUInt16();
            ProductType = reader.ReadUInt16();
            ProductCode = reader.ReadUInt16();
            SeriesRev = reader.ReadUInt16();
            // This read consumes the ninth, trailing word of the record.
            reader.ReadUInt16();
        }

        public override void ToPacket(OptimusWriter writer)
        {
            if (writer == null)
                return;

            // The position is recorded before any word is added, so the breadcrumb marks this
            // record's Module ID word.
            this.fixup_.PickupBreadcrumb(FixupTable.eSubElement.StructureObj, (ushort)writer.Count);

            //Module ID
            writer.Add((ushort)0x0);
            //Slot Config
            writer.Add((ushort)0x0);
            //Reserved
            writer.Add((ushort)0x0);

            //Config Flag
            ushort configFlag = 0x0;
            if (this.IsOptionalModule)
            {
                configFlag |= 0x1;
            }
            else
            {
                configFlag &= 0xFFFE;
            }
            writer.Add(configFlag);

            //Power Supply New Parameter
            writer.Add((ushort)VendorID);
            writer.Add((ushort)ProductType);
            writer.Add((ushort)ProductCode);
            writer.Add((ushort)SeriesRev);
            // This zero word keeps the record at nine words, the length FromPacket reads back.
            writer.Add((ushort)0x0);
        }
    }
}
