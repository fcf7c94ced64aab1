/*
 * Marks a file packet as the first, middle, last, abort or only packet.
 */
namespace ixmeRex.IXMS
{
    public enum Cip_FilePktType
    {
        FL_PKT_TYPE_FIRST = 0,
        FL_PKT_TYPE_MID = 1,
        FL_PKT_TYPE_LAST = 2,
        FL_PKT_TYPE_ABORT = 3,
        FL_PKT_TYPE_ONLY = 4
    }
}
