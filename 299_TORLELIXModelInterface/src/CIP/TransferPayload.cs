namespace TORLELIX.ModelInterface.CIP
{
    /// <summary>
    /// An explicit CIP message: the service code, the path of the object it is sent to and its data.
    /// </summary>
    public class TransferPayload
    {
        public byte Operation { get; set; }

        public byte[] ServicePath { get; set; }

        public byte[] ServiceData { get; set; }
    }
}
