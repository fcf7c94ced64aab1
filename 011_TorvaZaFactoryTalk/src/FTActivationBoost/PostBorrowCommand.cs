/*
 * Command that, when executed, calls PostBorrow on its BorrowSync for one feature and discards any
 * exception it throws. It is never cancelled per client: CancelForClient returns false for every
 * client, including null.
 */
using System;

namespace TorvaZa.FactoryTalk.FTActivationBoost
{
	internal class PostBorrowCommand : ICommand
	{
		private BorrowSync receiver;
		private string client;
		private string featureName;

		public PostBorrowCommand(BorrowSync receiver, string client, string featureName)
		{
			if (receiver == null)
				throw new ArgumentNullException("PostBorrowCommand construction attempted with null BorrowSync object");

			this.receiver = receiver;
			this.client = client;
			this.featureName = featureName;
		}

		public override string ToString()
		{
			return string.Format("PostBorrowCommand {0}", featureName);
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
				receiver.PostBorrow(featureName);
			}
			catch
			{
			}
		}

		#endregion
	}
}
