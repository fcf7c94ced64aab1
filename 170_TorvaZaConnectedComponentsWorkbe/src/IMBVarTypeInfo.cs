/*
 * Read-only type description used for Modbus mapping: element and sub-element data types, size,
 * bool and single-byte classification, and the array dimension count with per-dimension info.
 * Initialized reports whether these values are filled in.
 */
using ZalveLia.Acf.Control;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    public interface IMBVarTypeInfo
    {
        int DataTypeSize { get; }

        AcfStandardDataType ElemDataType { get; }

        bool Initialized { get; }

        bool IsArrayType { get; }

        bool IsBoolArray { get; }

        bool IsBoolType { get; }

        bool IsSingleByteArray { get; }

        bool IsSingleByteType { get; }

        AcfStandardDataType SubElemDataType { get; }

        int ArrayDimension { get; }

        MBArrayDimensionInfo[] ArrayDimensionInfo { get; }
    }
}
