using System;

namespace ZalveLia.OPC.DA
{
    internal partial class Isa5Loader
    {
        /// <summary>
        /// Header of a resource's symbol table file (the RDCC block the compiler writes first): the
        /// target name in a fixed-size character field, then eleven 32-bit words (RDCC version,
        /// CRC of the RDCC, CRC of the code module, id, sizes, offsets of the resource name, the
        /// module name and the data, compilation date in seconds since 1970 and version). Kept in
        /// resourceRdccTable by "&lt;ip or port&gt;,&lt;resource number&gt;".
        /// </summary>
        internal struct Str_rdcc
        {
            public char[] tgtname;
            public uint rdcc;
            public uint crc_rdcc;
            public uint crc_module;
            public uint id;
            public uint size;
            public uint datasize;
            public uint offset_to_res_name;
            public uint offset_to_mod_name;
            public uint offset_to_data;
            public uint date;
            public uint vers;

            public Str_rdcc(int theTargetNameSize)
                : this()
            {
                tgtname = new char[theTargetNameSize];
            }
        }
    }
}
