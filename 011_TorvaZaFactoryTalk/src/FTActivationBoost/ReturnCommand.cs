using System;
using System.Management;
using System.Threading;

namespace TorvaZa.FactoryTalk.FTActivationBoost
{
    /// <summary>
    /// Returns one borrowed feature for a client. On success it queues a PostReturnCommand, and
    /// ReturnCompleted is always broadcast at the end.
    /// </summary>
    class ReturnCommand : ICommand
    {
        // try to perform the return up to 4 times before giving up on the client

        private const int ReturnRetries = 3;

        /// <summary>
        /// With 3 retries there are at most 4 attempts and 3 sleeps, adding up to 900 ms of delay.
        /// </summary>
        private const int RetryDelayMilliseconds = 300;

        BorrowSync receiver;

        Broadcast broadcast;

        string client;

        string featureName;

        string flexPath;

        string version;

        string serialNumber;

        string userName;

        CommandQueue postReturnQueue;

        public ReturnCommand(Broadcast broadcast, BorrowSync receiver, CommandQueue postReturnQueue,
            string client, string featureName, string flexPath, string version, string serialNumber, string userName)
        {
            if (broadcast == null)
            {
                throw new ArgumentNullException("ReturnCommand construction attempted with null Broadcast object");
            }

            this.broadcast = broadcast;

            if (receiver == null)
            {
                throw new ArgumentNullException("ReturnCommand construction attempted with null BorrowSync object");
            }

            this.receiver = receiver;

            if (postReturnQueue == null)
            {
                throw new ArgumentNullException("ReturnCommand construction attempted without the post return CommandQueue object");
            }

            this.postReturnQueue = postReturnQueue;

            this.client = client;
            this.featureName = featureName;
            this.flexPath = flexPath;
            this.version = version;
            this.serialNumber = serialNumber;
            this.userName = userName;
        }

        public override string ToString()
        {
            return string.Format("ReturnCommand {0}", featureName);
        }

        public bool CancelForClient(string client)
        {
            // A null client matches every command, so all pending returns are cancelled.
            if (client == null || client == this.client)
            {
                // if any command is cancelled before it can be executed, the activation client that subscribed
                // to a pool event to track the status of its own request will be left hanging indefinitely until
                // it times-out and moves on to a next step; here we signal that command X completed with status 'error'

                broadcast.ReturnCompleted(this.client, featureName, "error_cancel", null, null);

                return true;
            }

            return false;
        }

        public void Execute()
        {
            // These stay null after a success. A null cancelReason is what the finally block
            // reports as a successful completion.
            string cancelReason = null;
            string message = null;
            CrutchException ce = null;

            try
            {
                // signal to the ACS client that one of the license service's returns is starting
                broadcast.ReturnStarted(client, featureName);

                // if any method success return out of the retry loop
                int retries = 0;

                // Each attempt covers both Return and the enqueue. An exception from Enqueue is
                // recorded as error_unknown and the return is tried again.
                do
                {
                    // clear local progress data
                    cancelReason = null;
                    message = null;
                    ce = null;

                    try
                    {
                        // do the actual return
                        receiver.Return(featureName, flexPath, version, serialNumber, userName);

                        // successful return; now enqueue a post return command

                        postReturnQueue.Enqueue(new PostReturnCommand(receiver, client, featureName));

                        return;
                    }
                    catch (CrutchException crutchexception)
                    {
                        cancelReason = "error_flex";
                        ce = crutchexception;
                    }
                    catch (DllNotFoundException nfound)
                    {
                        cancelReason = "error_dll_missing";
                        message = nfound.Message;
                    }
                    catch (Exception e)
                    {
                        cancelReason = "error_unknown";
                        message = e.Message;
                    }

                    // Only the last attempt's failure details reach the completion broadcast.
                    retries++;
                    if (retries <= ReturnRetries)
                    {
                        Thread.Sleep(RetryDelayMilliseconds);
                    }
                }
                while (retries <= ReturnRetries);
            }
            finally
            {
                // if post-return logic succeeded, send a command completed broadcast; if we broke from the
                // loop with a failure, broadcast that the command was cancelled

                broadcast.ReturnCompleted(client, featureName, cancelReason, message, ce);
            }
        }
    }
}
