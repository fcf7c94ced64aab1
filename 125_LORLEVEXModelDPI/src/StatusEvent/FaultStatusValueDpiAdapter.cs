/*
 * Reports fault status as a StatusInfo built from the device's status text, which is read through
 * StatusTextDpiAdapter. InitRead passes the Unicode setting of the manager's parameters on as the
 * translator token, so TryParseData decodes the reply the same way it was requested. The code is
 * not read from the device but counted locally.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.DeviceInfo;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.StatusEvent
{
    public class FaultStatusValueDpiAdapter : DpiItemTranslator<StatusInfo>
    {
        string m_lastText;

        ushort m_lastCode;

        public FaultStatusValueDpiAdapter(IDpiStatusValue owner, IConnection connection)
            : base(owner, connection)
        {
        }

        protected override OnlineMessage InitRead(out object translatorToken)
        {
            IDpiStatusValue owner = Owner as IDpiStatusValue;
            bool isUnicode = owner.Manager.Parameters.IsUnicode;
            OnlineMessage message = StatusTextDpiAdapter.GetReadMessage(
                owner.Manager.PortNumber,
                owner.Manager.IsVirtualDevice,
                isUnicode);
            translatorToken = isUnicode;
            return message;
        }

        protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out StatusInfo value)
        {
            bool isUnicode = (bool)translatorToken;
            Result result = StatusTextDpiAdapter.TryParseData(data, isUnicode, ref startIndex, out string text);
            if (!result.IsSuccess())
            {
                value = default(StatusInfo);
                return result;
            }
            ushort code;
            // The lock guards the last text and the counter, which are shared between parses. Each
            // time the text changes the code goes up by one, so the texts A, A, B give codes 1, 1,
            // 2.
            lock (this)
            {
                if (text != m_lastText)
                {
                    m_lastText = text;
                    m_lastCode++;
                }
                code = m_lastCode;
            }
            value = new StatusInfo(code, text);
            return Result.GetSuccessResult();
        }
    }
}
