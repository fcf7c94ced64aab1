namespace TORLELIX.ModelInterface.Common
{
    //This is the declaration of delegation ResponseCallback
    //In this context it is used as an annonymous responsibility invocation,
    //which principle refers as lightweighted implementation of command pattern.
    public delegate void ResponseCallback(
        ICIPServiceCommand cmd, byte[] data);

}
