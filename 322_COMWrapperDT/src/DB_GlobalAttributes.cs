/*
 * Defines integer bit flags for attributes, each a distinct power of two, so several can be
 * combined in one int with bitwise OR and tested with bitwise AND.
 */
namespace COMWrapperDT
{
    class DB_GlobalAttributes
    {
        /// <summary>
        /// For example, NotSigned | Write gives 33, and (33 &amp; Write) != 0 shows that the Write
        /// bit is set.
        /// </summary>
        public const int NotSigned = 1;
        public const int Hidden = 2;
        public const int Linkable = 4;
        public const int EEFlag = 8;
        public const int Enumerated = 16;
        public const int Write = 32;
        public const int RunEdit = 64;
        public const int ValueIsParameter = 128;
        public const int Reserved1 = 256;
        public const int ParameterExists = 512;
        public const int UnicodeText = 1024;
        public const int FormulaLinks = 2048;
        public const int WritableEnum = 4096;
        public const int Edit = 8192;
        public const int BitEnumerated = 16384;
        public const int Read = 32768;
        public const int KeyParameter = 65536;
        public const int Sink = 131072;
        public const int Source = 262144;
        public const int EnhancedBitEnum = 524288;
        public const int EnhancedEnum = 1048576;
        /// <summary>
        /// No constant uses 2097152, so ExtendedDescriptor skips one bit after EnhancedEnum.
        /// </summary>
        public const int ExtendedDescriptor = 4194304;
        public const int AlwaysUploadDownload = 8388608;
    }            
}
