/*
 * Entry point with two modes. When the first argument is "-console", it runs a BoostController
 * directly, with key presses driving start and stop and trace output written to the console.
 * Otherwise it hands an FTActivationBoost service to the service control manager. Console mode
 * does not register device notifications, so only the controller's own OnStart and OnStop run
 * there.
 */
using System;
using System.Diagnostics;
using System.ServiceProcess;

namespace TorvaZa.FactoryTalk.FTActivationBoost
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            // Surrounding whitespace is trimmed, but the comparison is case-sensitive, so
            // "-Console" starts service mode.
            if (args.Length > 0 && "-console" == args[0].Trim())
            {
                // Unlike the service constructor, this path makes no first PollDrives call.
                BoostController bc = new BoostController(new SimTracer());

                Console.WriteLine("calling BoostController.OnStart");

                bc.OnStart();

                Console.WriteLine("service started; press a key to stop");

                Console.ReadKey(false);

                Console.WriteLine("calling BoostController.OnStop");

                bc.OnStop();

                Console.WriteLine("service stopped; press a key to close the console");

                Console.ReadKey(false);
            }
            else
            {
                ServiceBase[] ServicesToRun;
                ServicesToRun = new ServiceBase[]
                {
                    new FTActivationBoost(new ServiceTracer())
                };
                ServiceBase.Run(ServicesToRun);
            }
        }

        /// <summary>
        /// Writes each trace message to the console, for the interactive mode only.
        /// </summary>
        internal class SimTracer : TraceBase
        {
            public override void Trace(string message)
            {
                Console.WriteLine(message);
            }
        }
    }
}
