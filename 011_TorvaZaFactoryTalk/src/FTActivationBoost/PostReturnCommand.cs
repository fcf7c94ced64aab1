/*
 * Command that, when executed, calls PostReturn on its BorrowSync for one feature and discards any
 * exception. CancelForClient returns false for every client, including null, so a client cancel
 * never removes it.
 */
using System;

namespace TorvaZa.FactoryTalk.FTActivationBoost
{
    internal class PostReturnCommand : ICommand
	{
		private BorrowSync receiver;
		private string client;
        private string featureName;

		public PostReturnCommand(BorrowSync receiver, string client, string featureName)
		{
			if (receiver == null)
				throw new ArgumentNullException("PostReturnCommand construction attempted with null BorrowSync object");

			this.receiver = receiver;
			this.client = client;
			this.featureName = featureName;
		}

		public override string ToString()
		{
			return string.Format("PostReturnCommand {0}", featureName);
		}

		#region ICommand Members

        public bool CancelForClient(string client)
        {
            return false;
        }

		public void Execute()
		{
			try
			{
				receiver.PostReturn(featureName);
			}
			catch
			{
			}
		}

		#endregion
	}
}
