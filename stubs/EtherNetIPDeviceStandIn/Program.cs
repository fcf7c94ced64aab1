// Runs the EtherNet/IP device stand-in until Enter is pressed (or for a number of seconds):
//   EtherNetIPDeviceStandIn.exe [address] [table.xml] [seconds]
// address defaults to 127.0.0.1, the table to DeviceTable.xml beside the program.
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace EtherNetIPDeviceStandIn
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            IPAddress address = IPAddress.Parse(args.Length > 0 ? args[0] : "127.0.0.1");
            string tablePath = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DeviceTable.xml");
            EtherNetIPDevice device = new EtherNetIPDevice(address, AttributeTable.Load(tablePath));
            device.Start();
            Console.WriteLine("EtherNet/IP device stand-in on {0}:{1}", address, EtherNetIPDevice.Port);
            if (args.Length > 2) Thread.Sleep(TimeSpan.FromSeconds(double.Parse(args[2])));
            else Console.ReadLine();
            device.Stop();
            foreach (string line in device.RequestLog) Console.WriteLine(line);
            return 0;
        }
    }
}
