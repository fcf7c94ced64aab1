/*
 * Builds DPI get and set messages for a single one-byte command value, and decodes the one-byte
 * reply. The owner's port number and virtual-device flag go into the message path. The static
 * builders and parser can be used on their own. The protected overrides adapt them to the base
 * write translator: InitRead or InitWrite creates the message and TryParseData reads the response,
 * with no translator token.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

using static LORLEVEX.Utilities.Message.DpiParsing;

namespace LORLEVEX.Model.DPI.Config
{
  public class CommandDpiAdapter : DpiItemWriteTranslator<DpiConfigCommands>
  {
    public CommandDpiAdapter(IDpiCommandValue owner, IConnection connection)
        : base(owner, connection)
    { }

    public static DpiMessage GetReadMessage(byte portNumber, bool virtualPort)
    {
      var message = new DpiMessage()
      {
        ServiceType = DpiService.DpiGet,
        Path = GetMessagePath(portNumber, virtualPort),
        ClassNumber = 30,
        InstanceNumber = 0x00,
        AttributeNumber = 5,
        Priority = MessagePriority.High,
      };
      return message;
    }

    public static DpiMessage GetWriteMessage(byte portNumber, bool virtualPort, DpiConfigCommands value)
    {
      // Starts from the read message, so the path, class, instance and attribute always match the
      // read request. Only the service type and the one-byte payload change.
      var message = GetReadMessage(portNumber, virtualPort);
      message.Priority = MessagePriority.High;
      message.ServiceType = DpiService.DpiSet;
      message.ServiceData = new byte[]
      {
        (byte)value,
      };

      return message;
    }

    public static Result TryParseData(byte[] data, ref int startIndex, out DpiConfigCommands value)
    {
      // On failure, value stays NOP and startIndex does not move. On success exactly one byte is
      // consumed, so a start index of 3 becomes 4. The byte is cast to the enum without any range
      // check.
      value = DpiConfigCommands.NOP;
      Result result = DpiParsing.VerifyMinSize(data, startIndex, 1);
      if (result.IsSuccess())
      {
        value = (DpiConfigCommands)data[startIndex];
        startIndex++;
      }
      return result;
    }

    protected override OnlineMessage InitWrite(DpiConfigCommands value, out object translatorToken)
    {
      translatorToken = null;
      IDpiCommandValue owner = (IDpiCommandValue)Owner;
      return GetWriteMessage(owner.Manager.Port.Number, owner.Manager.IsVirtualDevice, value);
    }

    protected override OnlineMessage InitRead(out object translatorToken)
    {
      translatorToken = null;
      IDpiCommandValue owner = (IDpiCommandValue)Owner;
      return GetReadMessage(owner.Manager.Port.Number, owner.Manager.IsVirtualDevice);
    }

    protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out DpiConfigCommands value)
    {
      return TryParseData(data, ref startIndex, out value);
    }
  }

}
