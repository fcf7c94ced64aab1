/*
 * The command-string overload splits the text at the first whitespace run into a program and its
 * argument text, then defers to the file-name overload. That overload starts the process and
 * collects output lines through an asynchronous handler into a shared builder under a lock. The
 * exit code is never read, and a timed-out process is not killed; Close only releases this
 * object's resources.
 */
using System;
using System.Diagnostics;
using System.Text;

namespace TorvaZa.FactoryTalk.FTActivationBoost
{
    /// <summary>
    /// Starts a program with no window and collects its standard output, waiting up to timeout for
    /// it to exit. Returns 0 if the program has started, or -1 for an empty
    /// file name.
    /// </summary>
    class Runner
    {                
        /// <summary>
        /// Replaced on every Run call and locked by both the output handler and the final read.
        /// </summary>
        StringBuilder outputData;
        public int Run(string fileName, string arguments, int timeout, out string output)
        {
            int returnCode = -1;
            output = string.Empty;
            outputData = new StringBuilder();
            if (string.IsNullOrEmpty(fileName))
            {
                return returnCode;
            }

            Process p = new Process();
            p.StartInfo.FileName = fileName;
            p.StartInfo.Arguments = arguments;
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.CreateNoWindow = true;
            p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            p.StartInfo.RedirectStandardOutput = true;
            p.OutputDataReceived += OutputHandler;
            try
            {
                // If Start throws, the exception propagates after the finally block closes the
                // Process object.
                p.Start();
                returnCode = 0;
                p.BeginOutputReadLine();
                // The timed wait returns false if the timeout elapses. In that case, output
                // captured up to Close is returned while the program keeps running.
                if (p.WaitForExit(timeout))
                {
                    // Waits for the asynchronous output handlers to finish.
                    p.WaitForExit();
                }
            }
            finally
            {
                p.Close();
            }

            lock (outputData)
            {
                output = outputData.ToString();
            }

            return returnCode;
        }

        public int Run(string command, int timeout, out string output)
        {
            output = string.Empty;
            if (string.IsNullOrEmpty(command))
            {
                return -1;
            }

            // An empty separator array splits on whitespace, and a count of 2 keeps the rest
            // intact, so "ping -n 1 host" gives "ping" and "-n 1 host".
            string[] commandParts = command.Split(new char[] { }, 2, StringSplitOptions.RemoveEmptyEntries);
            // A command made only of whitespace produces zero parts.
            if (commandParts.Length < 1)
            {
                return -1;
            }

            string arguments = commandParts.Length > 1 ? commandParts[1] : string.Empty;
            return Run(commandParts[0], arguments, timeout, out output);
        }

        private void OutputHandler(object sender, DataReceivedEventArgs e)
        {
            lock (outputData)
            {
                // The end of the stream arrives with null Data, which appends a trailing empty
                // line.
                outputData.AppendLine(e.Data);
            }
        }
    }
}
