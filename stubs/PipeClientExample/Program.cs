// Example pipe client of the communication server (SELDALOR.CommServer): it plays the part of an
// IDE component that reaches a controller through the server.
//   PipeClientExample <cipPath> <browserType>   set the path, then ask the server and the controller
//   PipeClientExample -stop                     send the client's stop request
using System;
using SELDALOR.PipeBase;
using SELDALOR.PipeClient;

namespace PipeClientExample
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            using (IXLClient client = new IXLClient())
            {
                if (args.Length == 1 && args[0] == "-stop")
                {
                    client.Stop();
                    Console.WriteLine("Stop sent");
                    return 0;
                }
                if (args.Length != 2)
                {
                    Console.WriteLine("usage: PipeClientExample <cipPath> <browserType> | -stop");
                    return 2;
                }

                PipeTransaction setPath = new SetCIPPathTransaction(args[0], args[1]);
                bool set = client.SendMessage(ref setPath);
                Console.WriteLine("SetCIPPathTransaction({0}) -> {1}; error object: {2}", args[0], set, setPath.ErrorObject);
                if (!set)
                    return 1;
                Console.WriteLine("IsConnected -> {0}", client.IsConnected());
                Console.WriteLine("GetConnectionStatus -> {0}", client.GetConnectionStatus());
                Console.WriteLine("GetCIPPath -> {0}", client.GetCIPPath());
                Console.WriteLine("GetControllerMode -> {0}", client.GetControllerMode());
                bool timedOut = false;
                ushort status = client.GetGeneralStatus(ref timedOut);
                Console.WriteLine("GetGeneralStatus -> 0x{0:x4}, timed out: {1}", status, timedOut);
                Console.WriteLine("QueryTargetCatalogID -> {0}", client.QueryTargetCatalogID());
                return 0;
            }
        }
    }
}
