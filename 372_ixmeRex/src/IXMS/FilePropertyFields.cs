using System;

namespace ixmeRex.IXMS
{
    /// <summary>
    /// <b>CIP File Object file as represented by the
    /// File_Name attribute of the Directory class</b>
    /// </summary>
    public struct FilePropertyFields
    {
        /// <summary>
        /// This struct only holds the fields. Nothing shown here reads or writes it in binary form.
        /// </summary>
        private byte _state;
        /// <summary>
        /// The instance name and file name use the same STRINGI layout that
        /// CipSTRINGI.GetFromByteArray parses.
        /// </summary>
        private CipSTRINGI _instName;
        private ushort _fmtVer;
        private CipSTRINGI _name;
        private CipFileRev _rev;
        private uint _size;
        /// <summary>
        /// The stored checksum matches the 16-bit form built by CIP_FILE_OBJ.ChecksumUpdate and
        /// ChecksumTerminate.
        /// </summary>
        private ushort _chksum;
        private byte _ivkMtd;
        private byte _svPars;
        private byte _accRule;
        private byte _encFmt;

        /// <summary>
        /// File state
        /// </summary>
        public byte fState { get { return _state; } set { _state = value; } }
        /// <summary>
        /// File instance name
        /// </summary>
        public CipSTRINGI fInstanceName { get { return _instName; } set { _instName = value; } }
        /// <summary>
        /// File format version
        /// </summary>
        public ushort fFormatVersion { get { return _fmtVer; } set { _fmtVer = value; } }
        /// <summary>
        /// File name
        /// </summary>
        public CipSTRINGI fName { get { return _name; } set { _name = value; } }
        /// <summary>
        /// File revision
        /// </summary>
        public CipFileRev fRev { get { return _rev; } set { _rev = value; } }
        /// <summary>
        /// File size
        /// </summary>
        public uint fSize { get { return _size; } set { _size = value; } }
        /// <summary>
        /// File CRC check sum
        /// </summary>
        public ushort fCheckSum { get { return _chksum; } set { _chksum = value; } }
        /// <summary>
        /// Time- out of idle connection method
        /// </summary>
        public byte fInvocationMethod { get { return _ivkMtd; } set { _ivkMtd = value; } }
        /// <summary>
        /// State of parameters to save at the nonvolatile memory
        /// (related to "Set" command).
        /// </summary>
        public byte fSaveParams { get { return _svPars; } set { _svPars = value; } }
        /// <summary>
        /// Read/write access indicators.
        /// </summary>
        public byte fAccessRule { get { return _accRule; } set { _accRule = value; } }
        /// <summary>
        /// Code specifying the format for the information in the FILE data.
        /// </summary>
        public byte fEncodingFormat { get { return _encFmt; } set { _encFmt = value; } }
    }
}
