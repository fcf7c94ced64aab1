// Stands in for the drive database manager's parameter, file/group and control servers: each call
// names a schema instance, and the work is done on that instance's stand-in drive port. The
// stand-in drives have real parameters only, so the virtual-parameter and diagnostic-item servers
// find no items.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using DriveStandIn;
using ZenmeTro;
using ComIStream = System.Runtime.InteropServices.ComTypes.IStream;

namespace Interop.RADrvDBMgr
{
    /// <summary>Signedness as the DataType attribute flag gives it.</summary>
    public enum DataTypeTypes
    {
        Signed = 0,
        Unsigned = 1
    }

    /// <summary>The parameters of one schema instance's port.</summary>
    internal sealed class PortParameters
    {
        public readonly SchemaInstance Schema;
        public StandInDrive Drive { get { return Schema.Drive; } }
        public int Port { get { return Schema.Port; } }

        public PortParameters(int schemaInstance)
        {
            Schema = Schemas.Get(schemaInstance);
        }

        public StandInParameter this[int number]
        {
            get
            {
                StandInParameter p = StandInNetwork.Parameter(Drive, Port, number);
                if (p == null) Schemas.Fail("No parameter " + number, Schema);
                return p;
            }
        }

        public string Text(int number, int value)
        {
            string text;
            Schemas.Check(Drive.ConvertParameterInternalValueToEngineer(Port, number, value, out text), "Parameter " + number, Schema);
            return text;
        }

        public int Internal(int number, string text)
        {
            int value;
            StandInParameter p = this[number];
            double eng;
            // The wrapper hands REAL values over in the invariant culture.
            if (p.Real && double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out eng))
                return StandInDrive.Bits(eng);
            Schemas.Check(Drive.ConvertParameterEngineerValueStringToInternal(Port, number, text, out value), "Parameter " + number, Schema);
            return value;
        }

        public bool InRange(int number, uint value)
        {
            StandInParameter p = this[number];
            if (p.Real) return StandInDrive.Float((int)value) >= StandInDrive.Float(p.Min) && StandInDrive.Float((int)value) <= StandInDrive.Float(p.Max);
            return (int)value >= p.Min && (int)value <= p.Max;
        }

        public void Set(int number, int value)
        {
            Schemas.Check(Drive.SetParameterValue(Port, number, value), "Parameter " + number, Schema);
        }

        /// <summary>The SDK data type the wrapper switches on.</summary>
        public int SdkDataType(int number)
        {
            StandInParameter p = this[number];
            if (p.Real) return 16;                                  // REAL_32
            if (p.Choices != null) return 12;                       // UINT_16_ENUM
            if (p.BinaryDigits > 16) return 5;                      // BOOL_32
            if (p.BinaryDigits > 0) return 3;                       // BOOL_16
            if (p.Min < 0) return p.Min >= short.MinValue && p.Max <= short.MaxValue ? 10 : 13;   // INT_16 / INT_32
            return p.Max <= ushort.MaxValue && p.Links == null ? 11 : 14;                         // UINT_16 / UINT_32
        }

        /// <summary>The data type before SDK 3.30: word, double word or REAL.</summary>
        public int OldDataType(int number)
        {
            StandInParameter p = this[number];
            if (p.Real) return 6;
            return SdkDataType(number) == 13 || SdkDataType(number) == 14 ? 4 : 3;
        }

        /// <summary>The attribute bits of the drive database (writable, readable, enumerated, ...).</summary>
        public uint Attributes(int number)
        {
            StandInParameter p = this[number];
            uint bits = 32 | 512 | 32768 | 64;                      // Write, ParameterExists, Read, RunEdit
            if (!p.Real && p.Min >= 0) bits |= 1;                    // NotSigned
            if (p.Choices != null) bits |= 16;                       // Enumerated
            if (p.BinaryDigits > 0) bits |= 16384;                   // BitEnumerated
            if (p.Links != null) bits |= 128;                        // ValueIsParameter
            return bits;
        }

        public int Attribute(int number, int attribute)
        {
            StandInParameter p = this[number];
            switch (attribute)
            {
                case (int)AttributeTypes.PrecisionPoint:
                case (int)AttributeTypes.FPDecimalPoint: return p.Decimals;
                case (int)AttributeTypes._DATA_TYPE: return OldDataType(number);
                case (int)AttributeTypes.MinInstance:
                case (int)AttributeTypes.MaxInstance:
                case (int)AttributeTypes.DefaultInstance:
                case (int)AttributeTypes.HelpInstance: return 0;   // limits, default and help are numbers, not parameters
            }
            Schemas.Fail("Attribute " + attribute + " not supported");
            return 0;
        }

        /// <summary>Flags: signedness (0: signed), shown, enumerated (11 and the enum flag),
        /// writable (14, 8 in run), recallable (10), indirect (100); every other flag (hidden 17,
        /// links, formulas, enhanced enums, ...) is clear on the stand-in drives.</summary>
        public int Flag(int number, int attribute)
        {
            StandInParameter p = this[number];
            switch (attribute)
            {
                case (int)AttributeTypes.DataType: return (int)(p.Real || p.Min < 0 ? DataTypeTypes.Signed : DataTypeTypes.Unsigned);
                case (int)AttributeTypes.HiddenParameter: return 1;
                case 11:
                case (int)AttributeTypes._ATTRIBUTE_OFFSET: return p.Choices != null ? 1 : 0;
                case 8:
                case 10:
                case 14: return 1;
                case 100: return p.Links != null ? 1 : 0;
                default: return 0;
            }
        }

        public void Full(int number, out string name, out string units, out uint def, out uint min, out uint max, out string precision, out string fpPrecision, out string defText, out int dataType, out uint attributes)
        {
            StandInParameter p = this[number];
            name = p.Name;
            units = p.Unit;
            def = (uint)p.Default;
            min = (uint)p.Min;
            max = (uint)p.Max;
            precision = fpPrecision = p.Decimals.ToString(CultureInfo.InvariantCulture);
            defText = Text(number, p.Default);
            dataType = OldDataType(number);
            attributes = Attributes(number);
        }

        public int Neighbour(int number, int step)
        {
            List<int> numbers = StandInNetwork.ParameterNumbers(Drive, Port);
            int i = numbers.IndexOf(number);
            if (i < 0) Schemas.Fail("No parameter " + number);
            i += step;
            return i >= 0 && i < numbers.Count ? numbers[i] : 0;
        }

        /// <summary>"number-name," pairs of the parameters an indirect parameter may select on a
        /// port, or "port-name," pairs of the ports it may select from.</summary>
        public string Selectors(int number, int port)
        {
            StandInParameter p = this[number];
            StringBuilder list = new StringBuilder();
            List<int> seen = new List<int>();
            foreach (ParameterID link in p.Links ?? new ParameterID[0])
            {
                if (port < 0 && !seen.Contains(link.Port))
                {
                    seen.Add(link.Port);
                    list.Append(link.Port).Append('-').Append(link.Port == 0 ? "Host" : "Port " + link.Port).Append(',');
                }
                else if (port >= 0 && link.Port == port && link.Number != 0)
                {
                    StandInParameter target = StandInNetwork.Parameter(Drive, link.Port, link.Number);
                    list.Append(link.Number).Append('-').Append(target == null ? "" : target.Name).Append(',');
                }
            }
            return list.ToString();
        }
    }

    public class RADriveParameterClass : DriveServerObject, RADriveParameter
    {
        static RADriveParameterClass() { DriveServerObjects.Register(); }

        public void GetParameterValue(int nSchemaInstance, int nParameter, int nInstance, out uint nValue)
        {
            nValue = (uint)new PortParameters(nSchemaInstance)[nParameter].Value;
        }

        public void SetParameterValue(int nSchemaInstance, int nParameter, uint nValue)
        {
            new PortParameters(nSchemaInstance).Set(nParameter, (int)nValue);
        }

        public void IsValueInRange(int nSchemaInstance, int nParameter, uint nValue, out int nInRange)
        {
            nInRange = new PortParameters(nSchemaInstance).InRange(nParameter, nValue) ? 1 : 0;
        }

        public void GetParameterEngValue_1(int nSchemaInstance, int nParameter, int nInstance, out string strValue)
        {
            PortParameters p = new PortParameters(nSchemaInstance);
            strValue = p.Text(nParameter, p[nParameter].Value);
        }

        public void SetParameterEngValue(int nSchemaInstance, int nParameter, string strValue)
        {
            PortParameters p = new PortParameters(nSchemaInstance);
            p.Set(nParameter, p.Internal(nParameter, strValue));
        }

        public void ConvertInternalToEngineering(int nSchemaInstance, int nParameter, uint nValue, out string strValue)
        {
            strValue = new PortParameters(nSchemaInstance).Text(nParameter, (int)nValue);
        }

        public void ConvertEngineeringToInternal(int nSchemaInstance, int nParameter, string strValue, out uint nValue)
        {
            nValue = (uint)new PortParameters(nSchemaInstance).Internal(nParameter, strValue);
        }

        public void ConvertIndirectOrReferenceInternalToText(int nSchemaInstance, int nParameter, uint nValue, out string strValue)
        {
            ConvertInternalToEngineering(nSchemaInstance, nParameter, nValue, out strValue);
        }

        public void GetParameterEnumText(int nSchemaInstance, int nParameter, uint nEnumValue, out string strText)
        {
            PortParameters p = new PortParameters(nSchemaInstance);
            Schemas.Check(p.Drive.GetEnumText(p.Port, nParameter, (int)nEnumValue, out strText), "Parameter " + nParameter);
        }

        public void GetParameterAttribute(int nSchemaInstance, int nParameter, int nAttribute, out int nValue)
        {
            nValue = new PortParameters(nSchemaInstance).Attribute(nParameter, nAttribute);
        }

        public void GetParameterAttributeFlag(int nSchemaInstance, int nParameter, int nAttribute, out int nValue)
        {
            nValue = new PortParameters(nSchemaInstance).Flag(nParameter, nAttribute);
        }

        public void GetParameterExtendedAttributeFlags(int nSchemaInstance, int nParameter, out uint nFlags)
        {
            StandInParameter p = new PortParameters(nSchemaInstance)[nParameter];
            nFlags = 0;
        }

        public void GetSDKDataType(int nSchemaInstance, int nParameter, out int nDataType)
        {
            nDataType = new PortParameters(nSchemaInstance).SdkDataType(nParameter);
        }

        public void GetParameterDataFull_1(int nSchemaInstance, int nParameter, int nInstance, out uint nValue, out string strValue, out string strValueWithUnits, out string strMin, out string strMax, out int nLinkSource)
        {
            PortParameters ps = new PortParameters(nSchemaInstance);
            StandInParameter p = ps[nParameter];
            nValue = (uint)p.Value;
            strValue = strValueWithUnits = ps.Text(nParameter, p.Value);
            strMin = ps.Text(nParameter, p.Min);
            strMax = ps.Text(nParameter, p.Max);
            nLinkSource = 0;
        }

        public void GetParameterAttributesFull(int nSchemaInstance, int nParameter, out string strName, out string strUnits, out uint nDefault, out uint nMin, out uint nMax, out string strPrecision, out string strFPPrecision, out string strDefault, out int nDataType, out uint nAttributes)
        {
            new PortParameters(nSchemaInstance).Full(nParameter, out strName, out strUnits, out nDefault, out nMin, out nMax, out strPrecision, out strFPPrecision, out strDefault, out nDataType, out nAttributes);
        }

        public void GetPreviousParameterNumber(int nSchemaInstance, int nParameter, out int nPrevious)
        {
            nPrevious = new PortParameters(nSchemaInstance).Neighbour(nParameter, -1);
        }

        public void GetNextParameterNumber(int nSchemaInstance, int nParameter, out int nNext)
        {
            nNext = new PortParameters(nSchemaInstance).Neighbour(nParameter, 1);
        }

        /// <summary>The stand-in drives scale by their decimals alone: multiplier, divisor and base
        /// 1, offset 0, no formula.</summary>
        public void GetActiveFormulaData(int nSchemaInstance, int nParameter, int nFormulaType, out float fMultiplier, out float fDivisor, out float fBase, out float fOffset, out int nFormulaNumber)
        {
            StandInParameter p = new PortParameters(nSchemaInstance)[nParameter];
            fMultiplier = fDivisor = fBase = 1;
            fOffset = 0;
            nFormulaNumber = 0;
        }

        public void VB_GetConversionFormula(int nSchemaInstance, int nParameter, int nFormulaType, out object strMultiplier, out object strDivisor, out object strBase, out object strOffset, out int nMultiplierLink, out int nDivisorLink, out int nBaseLink, out int nOffsetLink, out int nReserved, out int nFormulaNumber)
        {
            StandInParameter p = new PortParameters(nSchemaInstance)[nParameter];
            strMultiplier = strDivisor = strBase = "1";
            strOffset = "0";
            nMultiplierLink = nDivisorLink = nBaseLink = nOffsetLink = nReserved = nFormulaNumber = 0;
        }

        /// <summary>The stand-in drives have no DPI links: every sink reads 0 and only 0 can be set.</summary>
        public void GetLinkSource(int nSchemaInstance, int nSinkParameter, out int nSourceParameter)
        {
            StandInParameter p = new PortParameters(nSchemaInstance)[nSinkParameter];
            nSourceParameter = 0;
        }

        public void SetLinkSource(int nSchemaInstance, int nSinkParameter, int nSourceParameter)
        {
            StandInParameter p = new PortParameters(nSchemaInstance)[nSinkParameter];
            if (nSourceParameter != 0) Schemas.Fail("Parameter " + nSinkParameter + " is not linkable");
        }

        public void GetSelectorPortList(int nSchemaInstance, int nParameter, out string strList)
        {
            strList = new PortParameters(nSchemaInstance).Selectors(nParameter, -1);
        }

        public void GetSelectorParameterList(int nSchemaInstance, int nParameter, int nPort, out string strList)
        {
            strList = new PortParameters(nSchemaInstance).Selectors(nParameter, nPort);
        }
    }

    /// <summary>Virtual parameters: the stand-in drives have none.</summary>
    public class RADriveVirtualParameterClass : DriveServerObject, RADriveVirtualParameter
    {
        static RADriveVirtualParameterClass() { DriveServerObjects.Register(); }

        private static void None(int nSchemaInstance, int nParameter)
        {
            Schemas.Get(nSchemaInstance);
            Schemas.Fail("No virtual parameter " + nParameter);
        }

        public void GetVirtualParameterValue(int s, int n, int i, out uint v) { v = 0; None(s, n); }
        public void SetVirtualParameterValue(int s, int n, uint v) { None(s, n); }
        public void IsValueInRange(int s, int n, uint v, out int r) { r = 0; None(s, n); }
        public void GetVirtualParameterEngValue_1(int s, int n, int i, out string v) { v = null; None(s, n); }
        public void SetVirtualParameterEngValue(int s, int n, string v) { None(s, n); }
        public void ConvertInternalToEngineering(int s, int n, uint v, out string t) { t = null; None(s, n); }
        public void ConvertEngineeringToInternal(int s, int n, string t, out uint v) { v = 0; None(s, n); }
        public void ConvertIndirectOrReferenceInternalToText(int s, int n, uint v, out string t) { t = null; None(s, n); }
        public void GetVirtualParameterEnumText(int s, int n, uint e, out string t) { t = null; None(s, n); }
        public void GetVirtualParameterAttribute(int s, int n, int a, out int v) { v = 0; None(s, n); }
        public void GetVirtualParameterAttributeFlag(int s, int n, int a, out int v) { v = 0; None(s, n); }
        public void GetVirtualParameterExtendedAttributeFlags(int s, int n, out uint f) { f = 0; None(s, n); }
        public void GetSDKDataType(int s, int n, out int t) { t = 0; None(s, n); }
        public void GetVirtualParameterDataFull_1(int s, int n, int i, out uint v, out string t, out string u, out string min, out string max) { v = 0; t = u = min = max = null; None(s, n); }
        public void GetVirtualParameterAttributesFull(int s, int n, out string name, out string units, out uint def, out uint min, out uint max, out string p, out string fp, out string d, out int t, out uint a) { name = units = p = fp = d = null; def = min = max = a = 0; t = 0; None(s, n); }
        public void GetPreviousVirtualParameterNumber(int s, int n, out int p) { Schemas.Get(s); p = 0; }
        public void GetNextVirtualParameterNumber(int s, int n, out int p) { Schemas.Get(s); p = 0; }
        public void GetActiveFormulaData(int s, int n, int f, out float m, out float d, out float b, out float o, out int fn) { m = d = b = o = 0; fn = 0; None(s, n); }
        public void VB_GetConversionFormula(int s, int n, int f, out object m, out object d, out object b, out object o, out int ml, out int dl, out int bl, out int ol, out int r, out int fn) { m = d = b = o = null; ml = dl = bl = ol = r = fn = 0; None(s, n); }
        public void VirtualGetSelectorPortList(int s, int n, out string l) { l = null; None(s, n); }
        public void VirtualGetSelectorParameterList(int s, int n, int p, out string l) { l = null; None(s, n); }
    }

    /// <summary>Diagnostic items: the stand-in drives have none.</summary>
    public class RADriveDiagnosticItemClass : DriveServerObject, RADriveDiagnosticItem
    {
        static RADriveDiagnosticItemClass() { DriveServerObjects.Register(); }

        private static void None(int nSchemaInstance, int nItem)
        {
            Schemas.Get(nSchemaInstance);
            Schemas.Fail("No diagnostic item " + nItem);
        }

        public void GetItemValue(int s, int n, int i, out uint v) { v = 0; None(s, n); }
        public void SetItemValue(int s, int n, uint v) { None(s, n); }
        public void IsValueInRange(int s, int n, uint v, out int r) { r = 0; None(s, n); }
        public void GetItemEngValue_1(int s, int n, int i, out string v) { v = null; None(s, n); }
        public void SetItemEngValue(int s, int n, string v) { None(s, n); }
        public void ConvertInternalToEngineering(int s, int n, uint v, out string t) { t = null; None(s, n); }
        public void ConvertEngineeringToInternal(int s, int n, string t, out uint v) { v = 0; None(s, n); }
        public void GetItemEnumText(int s, int n, uint e, out string t) { t = null; None(s, n); }
        public void GetItemAttribute(int s, int n, int a, out int v) { v = 0; None(s, n); }
        public void GetItemAttributeFlag(int s, int n, int a, out int v) { v = 0; None(s, n); }
        public void GetItemExtendedAttributeFlags(int s, int n, out uint f) { f = 0; None(s, n); }
        public void GetSDKDataType(int s, int n, out int t) { t = 0; None(s, n); }
        public void GetItemDataFull_1(int s, int n, int i, out uint v, out string t, out string u) { v = 0; t = u = null; None(s, n); }
        public void GetItemAttributesFull(int s, int n, out string name, out string units, out uint def, out uint min, out uint max, out string p, out string fp, out string d, out int t, out uint a) { name = units = p = fp = d = null; def = min = max = a = 0; t = 0; None(s, n); }
        public void GetPreviousItemNumber(int s, int n, out int p) { Schemas.Get(s); p = 0; }
        public void GetNextItemNumber(int s, int n, out int p) { Schemas.Get(s); p = 0; }
        public void GetActiveFormulaData(int s, int n, int f, out float m, out float d, out float b, out float o, out int fn) { m = d = b = o = 0; fn = 0; None(s, n); }
    }

    /// <summary>Files and groups: a drive port has one file, "Parameters", holding one group per
    /// hundred parameter numbers. Info records are the fixed-width hex records the wrapper reads.</summary>
    public class RADriveFileGroupClass : DriveServerObject, IRADriveFileGroup
    {
        static RADriveFileGroupClass() { DriveServerObjects.Register(); }

        private static SortedDictionary<int, List<int>> Groups(int nSchemaInstance)
        {
            PortParameters p = new PortParameters(nSchemaInstance);
            SortedDictionary<int, List<int>> groups = new SortedDictionary<int, List<int>>();
            foreach (int number in StandInNetwork.ParameterNumbers(p.Drive, p.Port))
            {
                int group = number / 100 + 1;
                if (!groups.ContainsKey(group)) groups[group] = new List<int>();
                groups[group].Add(number);
            }
            return groups;
        }

        private static string Hex(params int[] fields)
        {
            StringBuilder s = new StringBuilder();
            foreach (int f in fields) s.Append(f.ToString("X4", CultureInfo.InvariantCulture));
            return s.ToString();
        }

        public void GetFileList(int nSchemaInstance, out int nNextFile, out string strList)
        {
            Schemas.Get(nSchemaInstance);
            nNextFile = 0;
            strList = "1,";
        }

        public void GetDriveFileInfo(int nSchemaInstance, int nFile, out string strInfo)
        {
            SortedDictionary<int, List<int>> groups = Groups(nSchemaInstance);
            if (nFile != 1) Schemas.Fail("No file " + nFile);
            int first = 0;
            foreach (int g in groups.Keys) { first = g; break; }
            strInfo = Hex(1, 0, 1) + "Parameters".PadRight(16) + Hex(groups.Count, 0, 0, 0, first, 1);
        }

        public void GetGroupList(int nSchemaInstance, int nFile, out int nNextGroup, out string strList)
        {
            SortedDictionary<int, List<int>> groups = Groups(nSchemaInstance);
            if (nFile != 1) Schemas.Fail("No file " + nFile);
            nNextGroup = 0;
            strList = string.Join(",", new List<int>(groups.Keys).ConvertAll(g => g.ToString(CultureInfo.InvariantCulture)).ToArray());
        }

        public void GetDriveGroupInfo(int nSchemaInstance, int nFile, int nGroup, out string strInfo)
        {
            SortedDictionary<int, List<int>> groups = Groups(nSchemaInstance);
            if (nFile != 1 || !groups.ContainsKey(nGroup)) Schemas.Fail("No group " + nGroup);
            string text = string.Format(CultureInfo.InvariantCulture, "{0}-{1}", (nGroup - 1) * 100, nGroup * 100 - 1);
            strInfo = Hex(1, 0, 1, nGroup) + text.PadRight(16) + Hex(groups[nGroup].Count, 0, 0, 0, groups[nGroup][0], 1);
        }

        public void GetParameterList(int nSchemaInstance, int nFile, int nGroup, out int nNextElement, out string strList)
        {
            SortedDictionary<int, List<int>> groups = Groups(nSchemaInstance);
            if (nFile != 1 || !groups.ContainsKey(nGroup)) Schemas.Fail("No group " + nGroup);
            nNextElement = 0;
            strList = string.Join(",", groups[nGroup].ConvertAll(n => n.ToString(CultureInfo.InvariantCulture)).ToArray());
        }
    }

    /// <summary>Files and groups of virtual parameters: none.</summary>
    public class RADriveVirtualFileGroupClass : DriveServerObject, IRADriveVirtualFileGroup
    {
        static RADriveVirtualFileGroupClass() { DriveServerObjects.Register(); }

        public void GetFileList(int nSchemaInstance, out int nNextFile, out string strList) { Schemas.Get(nSchemaInstance); nNextFile = 0; strList = ""; }
        public void GetDriveFileInfo(int nSchemaInstance, int nFile, out string strInfo) { strInfo = null; Schemas.Get(nSchemaInstance); Schemas.Fail("No file " + nFile); }
        public void GetGroupList(int nSchemaInstance, int nFile, out int nNextGroup, out string strList) { nNextGroup = 0; strList = null; Schemas.Get(nSchemaInstance); Schemas.Fail("No file " + nFile); }
        public void GetDriveGroupInfo(int nSchemaInstance, int nFile, int nGroup, out string strInfo) { strInfo = null; Schemas.Get(nSchemaInstance); Schemas.Fail("No file " + nFile); }
        public void GetVirtualParameterList(int nSchemaInstance, int nFile, int nGroup, out int nNextElement, out string strList) { nNextElement = 0; strList = null; Schemas.Get(nSchemaInstance); Schemas.Fail("No file " + nFile); }
    }

    /// <summary>A byte stream handed out by the control server.</summary>
    public class ByteStream : MemoryStream, IStream, ComIStream
    {
        public ByteStream(byte[] data) : base(data) { }

        public void Read(byte[] pv, int cb, IntPtr pcbRead)
        {
            int n = Read(pv, 0, cb);
            if (pcbRead != IntPtr.Zero) Marshal.WriteInt32(pcbRead, n);
        }

        public void Write(byte[] pv, int cb, IntPtr pcbWritten)
        {
            Write(pv, 0, cb);
            if (pcbWritten != IntPtr.Zero) Marshal.WriteInt32(pcbWritten, cb);
        }

        public void Seek(long dlibMove, int dwOrigin, IntPtr plibNewPosition)
        {
            long position = Seek(dlibMove, (SeekOrigin)dwOrigin);
            if (plibNewPosition != IntPtr.Zero) Marshal.WriteInt64(plibNewPosition, position);
        }

        public void SetSize(long libNewSize) { SetLength(libNewSize); }
        public void CopyTo(ComIStream pstm, long cb, IntPtr pcbRead, IntPtr pcbWritten) { throw new NotSupportedException(); }
        public void Commit(int grfCommitFlags) { }
        public void Revert() { }
        public void LockRegion(long libOffset, long cb, int dwLockType) { }
        public void UnlockRegion(long libOffset, long cb, int dwLockType) { }

        public void Stat(out System.Runtime.InteropServices.ComTypes.STATSTG pstatstg, int grfStatFlag)
        {
            pstatstg = new System.Runtime.InteropServices.ComTypes.STATSTG { cbSize = Length, type = 2 };
        }

        public void Clone(out ComIStream ppstm) { ppstm = new ByteStream(ToArray()); }
    }

    /// <summary>Control and raw DPI messages. The stand-in drives answer the parameter object
    /// (class 3): attribute 9 of instance n is parameter n's value (four bytes), attribute 7 its
    /// full record (56 bytes: descriptor, value, minimum, maximum, default, next and previous
    /// numbers, units, scaling, link, name); and the device object's store command (class 0x13,
    /// attribute 3), which they accept.</summary>
    public class RADriveControlWithGenericStreamAccessClass : DriveServerObject, RADriveControlWithGenericStreamAccess
    {
        static RADriveControlWithGenericStreamAccessClass() { DriveServerObjects.Register(); }

        private const int ParameterClass = 3;
        private const int FullRecordAttribute = 7;
        private const int ValueAttribute = 9;
        private const int DeviceClass = 0x13;
        private const int StoreAttribute = 3;

        public void SetControlState(int nSchemaInstance, int nIsLocal, int nTimeOut)
        {
            Schemas.Check(Schemas.Get(nSchemaInstance).Drive.SetControlState(nIsLocal == 0 ? 0 : nTimeOut), "Control");
        }

        public void SetLogicCommandAndReference(int nSchemaInstance, int nLogicCommand, int nReference)
        {
            Schemas.Check(Schemas.Get(nSchemaInstance).Drive.SetLogicCommandAndReference(nLogicCommand, nReference), "Control");
        }

        public void GetLogicStatusAndFeedBack(int nSchemaInstance, out int nLogicStatus, out int nFeedBack)
        {
            Schemas.Check(Schemas.Get(nSchemaInstance).Drive.GetLogicStatusAndFeedBack(out nLogicStatus, out nFeedBack), "Status");
        }

        /// <summary>A reset puts every parameter of the port back to its default.</summary>
        public void ResetDevice(int nSchemaInstance)
        {
            SchemaInstance s = Schemas.Get(nSchemaInstance);
            foreach (StandInParameter p in s.Drive.Parameters)
                if (p.Port == s.Port) p.Value = p.Default;
        }

        /// <summary>The stand-in drives hold no faults; clearing succeeds.</summary>
        public void ClearDeviceFaultOrEvent(int nSchemaInstance) { Schemas.Get(nSchemaInstance); }

        public void ClearDeviceFaultOrEventQueue(int nSchemaInstance) { Schemas.Get(nSchemaInstance); }

        public void SetGenericDPIStream(int nSchemaInstance, int nClass, int nInstance, int nAttribute, int nLength, byte[] data)
        {
            PortParameters p = new PortParameters(nSchemaInstance);
            if (nClass == DeviceClass && nAttribute == StoreAttribute) return;
            if (nClass != ParameterClass || nAttribute != ValueAttribute) Unsupported(p, nClass, nAttribute);
            if (data == null || data.Length < 4) Schemas.Fail("Short message", p.Schema);
            p.Set(nInstance, BitConverter.ToInt32(data, 0));
        }

        public void GetGenericDPIStream(int nSchemaInstance, int nClass, int nInstance, int nAttribute, out IStream stream)
        {
            PortParameters p = new PortParameters(nSchemaInstance);
            if (nClass != ParameterClass || (nAttribute != ValueAttribute && nAttribute != FullRecordAttribute)) Unsupported(p, nClass, nAttribute);
            stream = new ByteStream(nAttribute == ValueAttribute ? BitConverter.GetBytes(p[nInstance].Value) : FullRecord(p, nInstance));
        }

        public void GetGenericDPIStreamWithData(int nSchemaInstance, int nClass, int nInstance, int nAttribute, int nLength, byte[] data, out IStream stream)
        {
            GetGenericDPIStream(nSchemaInstance, nClass, nInstance, nAttribute, out stream);
        }

        public void SetGenericDPIStreamForVirtualPort(int nSchemaInstance, int nClass, int nInstance, int nAttribute, int nLength, byte[] data) { NoVirtualPort(nSchemaInstance); }
        public void GetGenericDPIStreamForVirtualPort(int nSchemaInstance, int nClass, int nInstance, int nAttribute, out IStream stream) { stream = null; NoVirtualPort(nSchemaInstance); }
        public void GetGenericDPIStreamWithDataForVirtualPort(int nSchemaInstance, int nClass, int nInstance, int nAttribute, int nLength, byte[] data, out IStream stream) { stream = null; NoVirtualPort(nSchemaInstance); }

        private static void NoVirtualPort(int nSchemaInstance)
        {
            Schemas.Fail("The device has no virtual port", Schemas.Get(nSchemaInstance));
        }

        private static void Unsupported(PortParameters p, int nClass, int nAttribute)
        {
            Schemas.Fail(string.Format(CultureInfo.InvariantCulture, "Class 0x{0:X2} attribute {1} not supported", nClass, nAttribute), p.Schema);
        }

        /// <summary>The DPI parameter record: data type in bits 0-2 (3: 16-bit, 4: 32-bit, 6:
        /// REAL), sign bit 3, enumerated bit 7, writable bit 8, decimals in bits 12-15, parameter
        /// exists bit 19.</summary>
        private static byte[] FullRecord(PortParameters ps, int number)
        {
            StandInParameter p = ps[number];
            int sdk = ps.SdkDataType(number);
            uint descriptor = p.Real ? 6u : sdk == 13 || sdk == 14 ? 4u : 3u;
            if (!p.Real && p.Min < 0) descriptor |= 1u << 3;
            if (p.Choices != null) descriptor |= 1u << 7;
            descriptor |= (1u << 8) | (1u << 19) | ((uint)(p.Decimals & 0xF) << 12);
            byte[] record = new byte[0x38];
            BitConverter.GetBytes(descriptor).CopyTo(record, 0);
            BitConverter.GetBytes(p.Value).CopyTo(record, 4);
            BitConverter.GetBytes(p.Min).CopyTo(record, 8);
            BitConverter.GetBytes(p.Max).CopyTo(record, 12);
            BitConverter.GetBytes(p.Default).CopyTo(record, 16);
            BitConverter.GetBytes((short)ps.Neighbour(number, 1)).CopyTo(record, 20);
            BitConverter.GetBytes((short)ps.Neighbour(number, -1)).CopyTo(record, 22);
            Encoding.GetEncoding(1252).GetBytes((p.Unit ?? "").PadRight(4).Substring(0, 4)).CopyTo(record, 24);
            BitConverter.GetBytes((short)1).CopyTo(record, 28);
            BitConverter.GetBytes((short)1).CopyTo(record, 30);
            BitConverter.GetBytes((short)1).CopyTo(record, 32);
            Encoding.GetEncoding(1252).GetBytes((p.Name ?? "").PadRight(16).Substring(0, 16)).CopyTo(record, 40);
            return record;
        }

        /// <summary>Reference and feedback: speed in Hz with two decimals, 0 to 60.00.</summary>
        public void GetReferenceOrFeedBackInfoByMembers(int nSchemaInstance, out int nRefDescriptor, out int nRefValue, out int nRefMin, out int nRefMax, out short nRefMultiplier, out short nRefDivisor, out short nRefBase, out short nRefOffset, out string strRefUnit,
            out int nFeedbackDescriptor, out int nFeedbackMin, out int nFeedbackMax, out short nFeedbackMultiplier, out short nFeedbackDivisor, out short nFeedbackBase, out short nFeedbackOffset, out string strFeedbackUnit)
        {
            StandInDrive d = Schemas.Get(nSchemaInstance).Drive;
            nRefDescriptor = nFeedbackDescriptor = 2 << 12;
            nRefValue = d.Reference;
            nRefMin = nFeedbackMin = 0;
            nRefMax = nFeedbackMax = 6000;
            nRefMultiplier = nRefDivisor = nRefBase = nFeedbackMultiplier = nFeedbackDivisor = nFeedbackBase = 1;
            nRefOffset = nFeedbackOffset = 0;
            strRefUnit = strFeedbackUnit = "Hz";
        }

        public void GetExtraReferenceAndFeedbackInfoForSIDevice(int nSchemaInstance, out short nRefSignificantDigits, out short nRefMaxDecimals, out short nFeedbackSignificantDigits, out short nFeedbackMaxDecimals,
            out int nRefPreload, out int nRefMax, out int nRefMin, out int nFeedbackMax, out int nFeedbackMin, out string strRefUnit, out string strFeedbackUnit)
        {
            Schemas.Get(nSchemaInstance);
            Schemas.Fail("The device is not an SI device");
            nRefSignificantDigits = nRefMaxDecimals = nFeedbackSignificantDigits = nFeedbackMaxDecimals = 0;
            nRefPreload = nRefMax = nRefMin = nFeedbackMax = nFeedbackMin = 0;
            strRefUnit = strFeedbackUnit = null;
        }
    }

    /// <summary>The control bar: the tool takes control of the drive for a time-out, and keeps the
    /// last command and reference it sent.</summary>
    public class RADriveControlBarInfoClass : DriveServerObject, RADriveControlBarInfo
    {
        static RADriveControlBarInfoClass() { DriveServerObjects.Register(); }

        private const int TimeOut = 2000;
        private int host = -1;

        public void InitializeSupressMissingFileDlg(int nHostSchemaInstance, out ushort nResult, out ushort nLimit, out object openedNames)
        {
            Schemas.Get(nHostSchemaInstance);
            host = nHostSchemaInstance;
            nResult = 0;
            nLimit = 1;
            openedNames = null;
        }

        public void ActivateControlBarTimeOut(out int nTimeOut, out int nFailureHandle, out int nExtraInfo)
        {
            Schemas.Check(Schemas.Get(host).Drive.SetControlState(TimeOut), "Control");
            nTimeOut = TimeOut;
            nFailureHandle = nExtraInfo = 0;
        }

        public void DisableControlBarBySetTimeOutToZero(out int nResult, out int nFailureHandle)
        {
            nResult = Schemas.Get(host).Drive.SetControlState(0);
            nFailureHandle = 0;
        }

        public void GetLastCmdAndReferenceValue(int nSchemaInstance, out int nCommand, out int nReference, out int nExtraInfo)
        {
            StandInDrive d = Schemas.Get(nSchemaInstance).Drive;
            nCommand = d.LogicCommand;
            nReference = d.Reference;
            nExtraInfo = (nReference << 16) | (nCommand & 0xFFFF);
        }

        public void SetProductControlCommand(int nSchemaInstance, int nCommand, int nReference, ref int nFailureHandle)
        {
            nFailureHandle = Schemas.Get(nSchemaInstance).Drive.SetLogicCommandAndReference(nCommand, nReference);
        }
    }

    /// <summary>The manager's connection point container, handed to the call-back server.</summary>
    public class RADriveDBMgrCPCClass : DriveServerObject
    {
        static RADriveDBMgrCPCClass() { DriveServerObjects.Register(); }
    }
}

namespace Interop.RADrvParmPropertiesLib
{
    using Interop.RADrvDBMgr;

    /// <summary>The parameter properties window: the stand-in shows the parameter's description
    /// in a message box.</summary>
    public class RADriveParmPropertiesClass : DriveServerObject, IRADriveParmProperties
    {
        static RADriveParmPropertiesClass() { DriveServerObjects.Register(); }

        public void OpenPropertiesWindow(int nSchemaInstance, int nParameter, ref int nResponse, int hwndParent, int nOptions)
        {
            OpenPropertiesWindowLanguage(nSchemaInstance, nSchemaInstance, nParameter, ref nResponse, hwndParent, nOptions);
        }

        public void OpenPropertiesWindowLanguage(int nSchemaInstance, int nDisplaySchemaInstance, int nParameter, ref int nResponse, int hwndParent, int nOptions)
        {
            string name, units, precision, fp, def;
            uint dv, min, max, attributes;
            int type;
            PortParameters p = new PortParameters(nSchemaInstance);
            p.Full(nParameter, out name, out units, out dv, out min, out max, out precision, out fp, out def, out type, out attributes);
            System.Windows.Forms.MessageBox.Show(string.Format(CultureInfo.CurrentCulture, "{0} {1}\nValue: {2}\nMinimum: {3}\nMaximum: {4}\nDefault: {5}",
                nParameter, name, p.Text(nParameter, p[nParameter].Value), p.Text(nParameter, (int)min), p.Text(nParameter, (int)max), def), "Parameter properties");
            nResponse = 0;
        }
    }
}
