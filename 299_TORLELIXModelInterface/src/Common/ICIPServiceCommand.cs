namespace TORLELIX.ModelInterface.Common
{

    /// <summary>
    /// One service request along with the callback for its reply.
    /// </summary>
    public interface ICIPServiceCommand
    {
        /// <summary>
        /// Service and target address of the request.
        /// </summary>
        string ServiceName();
        byte ServiceCode();

        ushort ClassCode();
        ushort Instance();
        ushort Attribute();

        /// <summary>
        /// Data sent with the request.
        /// </summary>
        byte[] DataToSend();

        /// <summary>
        /// When false, no reply is expected.
        /// </summary>
        bool IsResponseNeeded();

        //In this context it is used as an annonymous responsibility invocation,
        //which principle refers as lightweighted implementation of command pattern.
        ResponseCallback ResponseCallback();
    }
}
