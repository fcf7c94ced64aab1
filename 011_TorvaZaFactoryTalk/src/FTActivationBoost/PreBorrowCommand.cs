/*
 * Command that carries a feature's name, version, serial number, user name and FLEX path, and
 * hands them to BorrowSync.PreBorrow when executed, discarding any exception. Unlike the post
 * commands, it can be cancelled per client.
 */
using System;

namespace TorvaZa.FactoryTalk.FTActivationBoost
{
    internal class PreBorrowCommand : ICommand
    {
        private BorrowSync receiver;
        private string client;
        private string featureName;
        private string version;
        private string serialNumber;
        private string userName;
        private string flexPath;

        public PreBorrowCommand(BorrowSync receiver, string client, string featureName, string version, string serialNumber, string userName, string flexPath)
        {
            if (receiver == null)
                throw new ArgumentNullException("PreBorrowCommand construction attempted with null BorrowSync object");

            this.receiver = receiver;
            this.client = client;
            this.featureName = featureName;
            this.version = version;
            this.serialNumber = serialNumber;
            this.userName = userName;
            this.flexPath = flexPath;
        }

        public override string ToString()
        {
            return string.Format("PreBorrowCommand {0} {1}", featureName, version);
        }

        #region ICommand Members

        public bool CancelForClient(string client)
        {
            // A null client cancels every PreBorrowCommand. Otherwise only commands created for
            // that exact client match, compared by ordinal string equality, e.g. "hostA" cancels
            // commands from "hostA" but not from "HostA".
            return (client == null) || (client == this.client);
        }

        public void Execute()
        {
            try
            {
                receiver.PreBorrow(featureName, version, serialNumber, userName, flexPath);
            }
            catch 
            {
            }
        }

        #endregion
    }
}
