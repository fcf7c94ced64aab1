/*
 * Error codes a file system reports, one per failure, each with a Description string for display.
 * FERR_NONE is 0, and the error members fill 0x7001 to 0x704C without gaps, so all of them share
 * the high byte 0x70. A received number becomes a member through a cast, and the Description
 * attribute, read through reflection, supplies the text to show; the attribute does not change the
 * member name or its value.
 */
using System.ComponentModel;

namespace ixmeRex.IXMS
{
    /// <summary>
    /// No underlying type is given, so it is int. A cast of any int succeeds, so a code outside
    /// 0x7001 to 0x704C gives an unnamed value: its ToString is only the number, and Enum.IsDefined
    /// returns false for it.
    /// </summary>
    public enum FILE_ERRORS
    {
        /// <summary>
        /// Zero means success. It is also the default value of an unset field, so a field that was
        /// never written reads as no error.
        /// </summary>
        [Description("NO Error")]
        FERR_NONE = 0x00,
        /// <summary>
        /// The low byte counts up from 0x01. For example, 0x700C is 28684 in decimal (28672 plus
        /// 12) and casts to FERR_FILE_NOT_FOUND.
        /// </summary>
        [Description("Wrong Boot Signature")]
        FERR_WRONG_BOOT_SIGNATURE = 0x7001,
        [Description("No Free FPointer")]
        FERR_NO_FREE_FPOINTER = 0x7002,
        [Description("No Free Physical FPointer")]
        FERR_NO_FREE_PHYSICAL_FPOINTER = 0x7003,
        /// <summary>
        /// Codes 0x7004 to 0x7007 concern paths and names that are invalid, too long or already in
        /// use.
        /// </summary>
        [Description("Invalid Path")]
        FERR_INVALID_PATH = 0x7004,
        [Description("No space in directory")]
        FERR_NO_SPACE_IN_DIRECTORY = 0x7005,
        [Description("Long Path")]
        FERR_LONG_PATH = 0x7006,
        [Description("Name already exists")]
        FERR_NAME_ALREADY_EXISTS = 0x7007,
        /// <summary>
        /// 0x7008 to 0x700B and 0x700F to 0x7011 describe directory states, such as a directory
        /// that is not empty, is empty or has no more entries.
        /// </summary>
        [Description("Directory is not empty")]
        FERR_DIRECTORY_NOT_EMPTY = 0x7008,
        [Description("It is not a directory")]
        FERR_IT_IS_NOT_DIRECTORY = 0x7009,
        [Description("Directory is empty")]
        FERR_DIRECTORY_EMPTY = 0x700A,
        [Description("No more entries")]
        FERR_NO_MORE_ENTRY = 0x700B,
        [Description("File Not Found")]
        FERR_FILE_NOT_FOUND = 0x700C,
        [Description("Disk is full")]
        FERR_DISK_FULL = 0x700D,
        [Description("Read-Only Mode")]
        FERR_READ_ONLY_MODE = 0x700E,
        [Description("No Next for root directory")]
        FERR_NO_NEXT_FOR_ROOT_DIRECTORY = 0x700F,
        [Description("No Info for root directory")]
        FERR_NO_INFO_FOR_ROOT_DIRECTORY = 0x7010,
        [Description("Can't delete directory")]
        FERR_CANT_DELETE_DIRECTORY = 0x7011,
        [Description("CRT failed")]
        FERR_CRT_FAILED = 0x7012,
        [Description("Can't delete file")]
        FERR_CANT_DELETE_FILE = 0x7013,
        [Description("Must type a name")]
        FERR_MUST_TYPE_NAME = 0x7014,
        [Description("Invalid character")]
        FERR_INVALID_CHAR = 0x7015,
        [Description("It is an orphan")]
        FERR_IT_IS_ORPHAN = 0x7016,
        /// <summary>
        /// The codes naming FAT12, FAT16 and FAT32 sit at 0x7017, 0x7024 and 0x704A, far apart in
        /// the block.
        /// </summary>
        [Description("FAT12 Unsupported")]
        FERR_FAT12_UNSUPPORTED = 0x7017,
        [Description("It is the ROOT directory")]
        FERR_IT_IS_ROOT_DIRECTORY = 0x7018,
        [Description("It is not a file")]
        FERR_IT_IS_NOT_A_FILE = 0x7019,
        [Description("Name is too long")]
        FERR_TOO_LONG_NAME = 0x701A,
        [Description("Volume Pointer failure")]
        FERR_VOLUME_POINTER_FAIL = 0x701B,
        [Description("No Free Cluster")]
        FERR_NO_FREE_CLUSTER = 0x701C,
        [Description("Device I/O Failure")]
        FERR_DEVICE_IO_FAIL = 0x701D,
        [Description("Maximum Device limits reached")]
        FERR_MAXIMUM_DEVICE_LIMIT_REACHED = 0x701E,
        [Description("Maximum Part limit reached")]
        FERR_MAXIMUM_PART_LIMIT_REACHED = 0x701F,
        /// <summary>
        /// 0x7020 to 0x7023 concern whether a volume is valid, its prefix, and its mount state;
        /// later volume codes start at 0x7030.
        /// </summary>
        [Description("No valid Volume")]
        FERR_NO_VALID_VOLUME = 0x7020,
        [Description("Bad Volume Prefix")]
        FERR_BAD_VOLUME_PREFIX = 0x7021,
        [Description("Part already mounted")]
        FERR_PART_ALREADY_MOUNTED = 0x7022,
        [Description("Already Mounted")]
        FERR_PART_NOT_MOUNTED = 0x7023,
        [Description("Part Not Mounted")]
        FERR_FAT16_UNSUPPORTED = 0x7024,
        [Description("Invalid Mode")]
        FERR_INVALID_MODE = 0x7025,
        [Description("Write Only Mode")]
        FERR_WRONLY_MODE = 0x7026,
        /// <summary>
        /// 0x7027 and 0x7028 reject seek positions. The second is for a position before the
        /// starting offset.
        /// </summary>
        [Description("Seek position")]
        FERR_INVALID_SEEK_POSITION = 0x7027,
        [Description("Seek before starting offset")]
        FERR_CANNOT_SEEK_BEFORE_STARTING_OFFSET = 0x7028,
        [Description("Exceeding Cluster Chain")]
        FERR_EXCEEDING_CLUSTER_CHAIN = 0x7029,
        [Description("Invalid Fpointer")]
        FERR_INVALID_FPOINTER = 0x702A,
        [Description("Unformatted")]
        FERR_UNFORMATED = 0x702B,
        [Description("Unrecognised Format")]
        FERR_UNRECOGNISED_FORMAT = 0x702C,
        [Description("Can no navigate to UP")]
        FERR_CAN_NOT_NAV_TO_UP = 0x702D,
        [Description("Region Corrupted")]
        FERR_FAT_REGION_CORRUPTED = 0x702E,
        [Description("Unable to format")]
        FERR_UNABLE_TO_FORMAT = 0x702F,
        [Description("Invalid Volume Name")]
        FERR_INVALID_VOLUME_NAME = 0x7030,
        [Description("Format STR exceeded")]
        FERR_FORMAT_STR_EXCEEDED = 0x7031,
        [Description("No Next volume")]
        FERR_NO_NEXT_VOLUME = 0x7032,
        [Description("Invalid Cluster Number")]
        FERR_INVALID_CLUSTER_NUMBER = 0x7033,
        [Description("Basis Name Failure")]
        FERR_BASIS_NAME_FAIL = 0x7034,
        [Description("Cluster not found")]
        FERR_CLUSTER_NOT_FOUND = 0x7035,
        [Description("No volume space")]
        FERR_NO_VOLUME_SPACE = 0x7036,
        /// <summary>
        /// 0x7037 to 0x703C, together with 0x704B and 0x704C, cover device allocation, naming,
        /// initialisation and lookup.
        /// </summary>
        [Description("Device Allocation failure")]
        FERR_DEVICE_ALLOC_FAIL = 0x7037,
        [Description("Invalid Arguments")]
        FERR_INVALID_ARGS = 0x7038,
        [Description("Device Name Maximum length")]
        FERR_DEVICE_NAME_MAXIMUM_LEN = 0x7039,
        [Description("Initialization failure")]
        FERR_DEVICE_INIT_FAIL = 0x703A,
        [Description("Device not found")]
        FERR_DEVICE_NOT_FOUND = 0x703B,
        [Description("Device name long")]
        FERR_DEVICE_NAME_LONG = 0x703C,
        /// <summary>
        /// 0x703D reports the end of files, just as 0x700B reports the end of directory entries.
        /// </summary>
        [Description("No More file")]
        FERR_NO_MORE_FILE = 0x703D,
        [Description("Invalid Pattern")]
        FERR_INVALID_PATTERN = 0x703E,
        [Description("Entry Update")]
        FERR_ENTRY_UPDATE = 0x703F,
        [Description("Volume not present")]
        FERR_VOLUME_NOT_PRESENT = 0x7040,
        [Description("Directory Path does not exist")]
        FERR_DIRECTORY_PATH_NOT_EXISTED = 0x7041,
        [Description("File in use")]
        FERR_FILE_IN_USE = 0x7042,
        [Description("File rename path wrong")]
        FERR_FILE_RENAME_PATH_LONG = 0x7043,
        [Description("Unsupported Sector Size")]
        FERR_UNSUPPORTED_SECTOR_SIZE = 0x7044,
        [Description("Wrong Destination")]
        FERR_WRONG_DESTINATION = 0x7045,
        [Description("Insufficient Space")]
        FERR_VOLUME_INSUFFICIENT_SPACE = 0x7046,
        [Description("Volume corrupted")]
        FERR_VOLUME_CORRUPTED = 0x7047,
        [Description("Journal creation failure")]
        FERR_JOURNAL_CREATION_FAILED = 0x7048,
        [Description("Sector Read failed")]
        FERR_BOOT_SECTOR_READ_FAILED = 0x7049,
        [Description("FAT32 Unsupported")]
        FERR_FAT32_UNSUPPORTED = 0x704A,
        [Description("Device pointer already exists")]
        FERR_DEVICE_POINTER_ALREADY_EXISTS = 0x704B,
        /// <summary>
        /// 0x704C is the highest value, which makes 76 error codes after FERR_NONE.
        /// </summary>
        [Description("Device Name already exists")]
        FERR_DEVICE_NAME_ALREADY_EXISTS = 0x704C,
        
    }
}
