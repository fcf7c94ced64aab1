/*
 * Result codes for file deletion: -1 is unknown, 0 is success, and each positive value is a
 * distinct failure.
 */
namespace ixmeRex.IXMS
{
    public enum FileDelRetCodes
    {
        FL_DEL_RET_UNKNOWN = -1,
        FL_DEL_RET_SUCCESS = 0,
        FL_DEL_RET_FileNotExist = 1,
        FL_DEL_RET_DynRefNotSet = 2,
        FL_DEL_RET_FileError = 3
    }
}
