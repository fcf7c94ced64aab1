/*
 * Declares four job status values and an interface with one bool query taking a path.
 */
namespace TELVEVIO.Protocol.CIP
{
    public enum IXL_JOB_STATUS
    {
        IDLE,
        PENDING,
        COMPLETED,
        COMPLETED_ERROR
    }
    public interface IIxlService
    {
        bool IsFileExisting(string fullpath);
        
    }


}
