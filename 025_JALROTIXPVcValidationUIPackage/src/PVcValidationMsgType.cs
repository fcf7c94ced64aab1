namespace JALROTIX.PVcValidationUIPackage
{
    /// <summary>
    /// The type of a validation message, as ValidationMsg.MsgType holds it: the list shows type 0
    /// with the error icon and any other with the warning icon.
    /// </summary>
    public enum PVcValidationMsgType
    {
        Error = 0,
        Warning = 1
    }
}
