namespace SELDALOR.CustomControls
{
    /// <summary>
    /// One choice of a CommandLinkDialog: the ID handed back when it is picked and its text.
    /// </summary>
    public class CommandLinkItem
    {
        public CommandLinkItem(int commandID, string text)
        {
            CommandID = commandID;
            Text = text;
            IsAvailable = true;
        }

        public int CommandID { get; private set; }

        public string Text { get; private set; }

        /// <summary>
        /// An unavailable choice is shown but cannot be picked.
        /// </summary>
        public bool IsAvailable { get; set; }
    }
}
