/*
 * Queued command that runs one license borrow through BorrowSync, retrying on failure, and reports
 * progress to clients through Broadcast. Execute announces the start, calls Borrow, and on success
 * hands a PostBorrowCommand to the post-borrow queue; whatever the outcome, a BorrowCompleted
 * broadcast is sent from the finally block. CancelForClient only sends an error_cancel completion
 * and does not stop an Execute already running.
 */
using System;
using System.Linq;

namespace TorvaZa.FactoryTalk.FTActivationBoost
{
    class BorrowCommand : ICommand
    {
        /// <summary>
        /// Number of retries after the first attempt, so Borrow is tried at most four times.
        /// </summary>
        const int BorrowRetries = 3;
        /// <summary>
        /// Pause between attempts; with three retries, a borrow that always fails sleeps three
        /// times, 900 ms in total.
        /// </summary>
        const int RetryDelayMilliseconds = 300; // ms
        
        private BorrowSync receiver;
        private Broadcast broadcast;
        private string client;
        private string featureName;
        private string version;
        private string serialNumber;
        private string serverName;
        private string userName;
        private string dateString;
        private int days;
        private int hours;
        private string flexPath;
        private CommandQueue postBorrowQueue;

        public BorrowCommand(Broadcast broadcast, BorrowSync receiver, CommandQueue postBorrowQueue, 
            string client, string featureName, string version, string serialNumber, string serverName, string userName,
            string dateString, int days, int hours, string flexPath)
        {
            // Only the three collaborators are checked; the string and count arguments are stored
            // as given, null included.
            if (broadcast == null)
                throw new ArgumentNullException("BorrowCommand construction attempted with null Broadcast object");
            this.broadcast = broadcast;

            if (receiver == null)
                throw new ArgumentNullException("BorrowCommand construction attempted with null BorrowSync object");
            this.receiver = receiver;

            if (postBorrowQueue == null)
                throw new ArgumentNullException("BorrowCommand construction attempted without the post borrow CommandQueue object");
            this.postBorrowQueue = postBorrowQueue;

            this.client = client;
            this.featureName = featureName;
            this.version = version;
            this.serialNumber = serialNumber;
            this.serverName = serverName;
            this.userName = userName;
            this.dateString = dateString;
            this.days = days;
            this.hours = hours;
            this.flexPath = flexPath;
        }

        public override string ToString() 
        {
            return string.Format("BorrowCommand {0} {1}", featureName, version);    
        }

        //
        // Cancelling a borrow just sends the broadcase with an error code and diagnostics -- the thread which received the
        // original request still may need to execute.  Discussed this with team and decided that this is an acceptable compromise.
        //
        public bool CancelForClient(string client)
        {
            // A null client matches any client; the completion is sent with this command's own
            // client name, not the argument.
            if (client == null || client == this.client)
            {
                broadcast.BorrowCompleted(this.client, featureName, version, serialNumber, serverName, days, hours,
                    "error_cancel", null, null);
                return true;
            }
            else
            {
                return false;
            }
        }
        public void Execute()
        {
            string failureType = null;
            string additionalText = null;
            CrutchException crutchException = null;

            try
            {
                broadcast.BorrowStarted(client, featureName);

                int attempt = 0;
                do
                {
                    try
                    {
                        // Reset on each attempt so that a success after earlier failures reports
                        // no error, and a final failure reports only the last attempt's error.
                        failureType = null;
                        additionalText = null;
                        crutchException = null;
                        // Discard the returned borrowInfo; we retrieve all info of interest from BorrowSync in post borrow step.
                        receiver.Borrow(featureName, version, serialNumber, userName, dateString, days, hours, flexPath);                         
                        // The return still runs the finally block, so BorrowCompleted is also sent
                        // on success, with failureType null.
                        postBorrowQueue.Enqueue(new PostBorrowCommand(receiver, client, featureName)); // delayed completion broadcast to client
                        return;
                    }
                    catch (CrutchException ce)
                    {
                        failureType = "error_flex";
                        crutchException = ce;
                    }
                    catch (DllNotFoundException dllnf)
                    {
                        failureType = "error_dll_missing";
                        additionalText = dllnf.Message;
                    }
                    catch (Exception e)
                    {
                        failureType = "error_unknown";
                        additionalText = e.Message;
                    }
                    // Trace: after failures attempt goes to 1, 2 and 3 with a sleep each time;
                    // after the fourth failure it becomes 4, there is no sleep, and the loop ends.
                    ++attempt;
                    if (attempt <= BorrowRetries)
                        System.Threading.Thread.Sleep(RetryDelayMilliseconds);
                }
                while (attempt <= BorrowRetries);
            }
            finally
            {
                // Runs on success, on failure and on an exception from BorrowStarted alike;
                // failureType stays null on success, and otherwise holds error_flex,
                // error_dll_missing or error_unknown from the last attempt.
                broadcast.BorrowCompleted(client, featureName, version, serialNumber, serverName, days, hours,
                                          failureType, additionalText, crutchException);
            }
        }
    }
   
}
