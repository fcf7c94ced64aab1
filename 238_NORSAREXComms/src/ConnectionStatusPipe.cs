using System;
using System.IO.Pipes;
using System.Linq;
using System.Threading;
using NORSAREX.Logger;

namespace NORSAREX.Comms
{
    /// <summary>
    /// The pipe through which a session that is online on a connection path tells other sessions
    /// (of this or another workbench) that the device on that path is taken. Its name is made
    /// from the path.
    /// </summary>
    internal static class ConnectionStatusPipe
    {
        public static string GetPipeName(string onlinePath)
        {
            return "NORSAREX.ConnectionStatus." + new string((onlinePath ?? string.Empty).Select(c => char.IsLetterOrDigit(c) ? c : '_').ToArray());
        }
    }

    /// <summary>Answers every client of the pipe of an online path until it is stopped.</summary>
    public class ConnectionStatusPipeServer
    {
        private volatile bool stopped_;
        private string pipeName_;

        public void Listen(string onlinePath)
        {
            pipeName_ = ConnectionStatusPipe.GetPipeName(onlinePath);
            new Thread(Serve) { IsBackground = true, Name = pipeName_ }.Start();
        }

        private void Serve()
        {
            while (!stopped_)
            {
                try
                {
                    using (var pipe = new NamedPipeServerStream(pipeName_, PipeDirection.InOut, 1))
                    {
                        pipe.WaitForConnection();
                        if (stopped_) return;
                        pipe.WriteByte(1);
                        pipe.Flush();
                    }
                }
                catch (Exception e)
                {
                    LcLogger.ErrorFormat(ToString(), "Connection status pipe {0} failed - {1}", pipeName_, e.Message);
                    return;
                }
            }
        }

        /// <summary>Stops answering; the waiting pipe is released by one last client.</summary>
        public void StopServer()
        {
            if (stopped_ || pipeName_ == null) return;
            stopped_ = true;
            ConnectionStatusPipeClient.Ask(pipeName_, 500);
        }
    }

    /// <summary>Asks whether a session is online on a connection path.</summary>
    public class ConnectionStatusPipeClient
    {
        /// <summary>True when a server of the path's pipe answers within the timeout (ms).</summary>
        public bool Send(string onlinePath, long timeOut)
        {
            return Ask(ConnectionStatusPipe.GetPipeName(onlinePath), timeOut);
        }

        internal static bool Ask(string pipeName, long timeOut)
        {
            try
            {
                using (var pipe = new NamedPipeClientStream(".", pipeName, PipeDirection.InOut))
                {
                    pipe.Connect((int)timeOut);
                    return pipe.ReadByte() == 1;
                }
            }
            catch (Exception e) when (e is TimeoutException || e is System.IO.IOException || e is InvalidOperationException)
            {
                return false;
            }
        }
    }
}
