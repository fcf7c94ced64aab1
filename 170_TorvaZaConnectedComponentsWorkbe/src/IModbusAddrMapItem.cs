/*
 * Contract for one Modbus mapping entry, tying a variable, its parent and its data type to a
 * Modbus address string, a PDU address, a register type and a VA. It is filled through either
 * UpdateMapping overload, from an IAcfVariable or from explicit names and type info. IsValidMBAddr
 * reports the reason for a rejected address through an InvalidMBAddr.
 */
using System;
using ZalveLia.Acf.Control;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    public interface IModbusAddrMapItem
    {
        IMBVarTypeInfo MBVarInfo { get; }

        int DataTypeSize { get; }

        int GetAddressOffset();

        bool IsArrayType();

        bool IsBoolArray();

        bool IsBoolType();

        bool IsCoil();

        bool IsDiscreteInputs();

        bool IsSingleByteArray();

        bool IsSingleByteType();

        bool IsValidAcfVar();

        bool IsValidMBAddr(string modbusAddress, out InvalidMBAddr errType);

        string ModbusAddress { get; set; }

        string ParentName { get; }

        UInt16 PDUAddress { get; }

        ModbusServerRegisterType RegisterType { get; }

        void UpdateMapping(IAcfVariable acfVar, string defDataType, string mbAddr, UInt32 va);

        void UpdateMapping(string varName, string parentName, string defDataType, IMBVarTypeInfo mbVarInfo,
                           string mbAddr, UInt32 va);

        UInt32 VA { get; set; }

        string VariableDataType { get; }

        string VariableName { get; }
    }
}
