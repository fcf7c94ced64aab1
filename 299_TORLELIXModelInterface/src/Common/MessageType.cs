/*
 * Severity of a message: none (0), warning, info or error.
 */
namespace TORLELIX.ModelInterface.Common
{
    public enum MessageType
    {
        None = 0,
        Warning = 0x01,
        Info = 0x02,
        Error = 0x03,
    }


}
