/*
 * Starts a pipe Server's processing loop on a separate named thread and stops it by creating a
 * pipe Client and calling its Stop. IsStarted guards both calls: Start returns 1 if the host is
 * already started and Stop returns 1 if it is not, otherwise each returns 0. The server is given
 * the host's trace provider, so host and server report through the same provider.
 */
using System;
using System.Threading;

using SELDALOR.PipeBase;
using SELDALOR.PipeServer;
using SELDALOR.PipeClient;

namespace SELDALOR.CommServer
{
    public class PipeServerHost
    {
        public bool IsStarted { get; set; }

        private ITraceProvider TraceProvider;

        public PipeServerHost()
        {
            IsStarted = false;
        }

        public PipeServerHost(ITraceProvider trace)
        {
            TraceProvider = trace;
            IsStarted = false;
        }

        public int Start()
        {
            if (IsStarted)
                return 1;

            IsStarted = true;
            TraceProvider.WriteMessage(MessageType.Info, "PipeServerHost Start called");

            Server thePipeServer = new Server();
            thePipeServer.TraceProvider = TraceProvider;

            Thread slave = new Thread(PipeProcess);
            slave.Name = "SELDALOR.CommServer.PipeServerHost Slave Thread";
            // The Server is passed as the thread argument; PipeProcess casts it back and disposes
            // it when the loop ends.
            slave.Start(thePipeServer);

            TraceProvider.WriteMessage(MessageType.Info, "PipeServerHost thread started");

            return 0;
        }

        public int Stop()
        {
            if (IsStarted)
            {
                TraceProvider.WriteMessage(MessageType.Info, "PipeServerHost thread quit");

                using (Client thePipeClient = new Client())
                {
                    thePipeClient.Stop();
                }
                IsStarted = false;
                return 0;
            }
            return 1;
        }

        private void PipeProcess(object server)
        {
            try
            {
                ((Server)server).ProcessPipeLoop();
            }
            catch (Exception ex)
            {
                // An exception that ends the loop is traced as a warning instead of escaping the
                // thread, and the finally block still disposes the server.
                TraceProvider.WriteWarning(ex.Message);
            }
            finally
            {
                ((Server)server).Dispose();
            }
        }

    }
}
