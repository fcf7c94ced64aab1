namespace JALROTIX.CommonLibrary.Runtime
{
    /// <summary>
    /// One result of validating an application: the message id, its type (error or warning) and
    /// level, the area it concerns (LocationID, e.g. "Tags" or "Screens") and the arguments of the
    /// message text, comma-separated.
    /// </summary>
    public class ValidationMsg
    {
        public ValidationMsg()
        {
            LocationID = string.Empty;
            Args = string.Empty;
        }

        public ValidationMsg(int msgId, int msgType, int msgLevel, string locationId, string args)
        {
            MsgId = msgId;
            MsgType = msgType;
            MsgLevel = msgLevel;
            LocationID = locationId;
            Args = args;
        }

        public int MsgId { get; set; }

        public int MsgType { get; set; }

        public int MsgLevel { get; set; }

        public string LocationID { get; set; }

        public string Args { get; set; }
    }
}
