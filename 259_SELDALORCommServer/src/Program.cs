/*
 * Entry point of the pipe communication server, which chooses a run mode from the first argument.
 * A kill run opens the named stop event and signals it. Every other run first creates that event
 * and refuses to start if it already exists, so only one instance serves at a time. The chosen
 * mode then starts a PipeServerHost with a console or log tracer, or opens the MainWindow form.
 * The console and headless modes poll the event until another process signals it and then stop the
 * host. Logging goes through log4net, which is set up before anything else.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;

using log4net;
using log4net.Config;
using SELDALOR.PipeBase;

namespace SELDALOR.CommServer
{
    /// <summary>
    /// Run modes picked by GetCommandOption; SERVICE_NO_UI is used when no recognized argument is
    /// given.
    /// </summary>
    internal enum CommandOption
    {
        SERVICE_KILLALL = 0,
        SERVICE_NO_UI = 1,
        SERVICE_UI = 2,
        SERVICE_CONSOLE = 3,
    }

    internal static class Program
    {
        #region Windows APIs

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool AllocConsole();

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool FreeConsole();

        [DllImport("Kernel32", SetLastError = true)]
        private static extern bool AttachConsole(int dwProcessId);

        [DllImport("user32.dll")]
        static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll", SetLastError = true)]
        static extern uint GetWindowThreadProcessId(IntPtr hWnd, out int lpdwProcessId);

        #endregion

        #region private constants

        /// <summary>
        /// ccwcommserver stop/kill signal
        /// </summary>
        private const string CCWCommunicationServiceStopEventName = "_SELDALOR.CommunicationServer.Stop";

        /// <summary>
        /// ccwcommserver stop/kill signal handler
        /// </summary>
        private static EventWaitHandle CCWCommunicationServiceStopEvent = null;

        #endregion

        #region logging

        /// <summary>
        /// Stays null until InitLogger configures log4net; while it is null, Log writes nothing.
        /// </summary>
        private static ILog _log4netService = null;

        #endregion

        [STAThread]
        static void Main(string[] args)
        {
            // Initialzie debugging and logging
            InitLogger();
            Log(MessageType.Info, "Start pipe communication server");

            CommandOption option = GetCommandOption(args);
            switch (option)
            {
                // To kill other CCW Communication Server instance
                case CommandOption.SERVICE_KILLALL:
                    {
                        // A kill run never creates the stop event; it only signals the one that an
                        // existing server created.
                        ServiceControl(option);
                        break;
                    }
                default:
                    {
                        ServiceStartup(option);
                        break;
                    }
            }


            // The end
            Log(MessageType.Info, "Pipe communication server exit!");
        }

        public static int ServiceStartup(CommandOption option)
        {
            // Returns 1 without running any mode when the stop event already exists or cannot be
            // created, which is how a second instance is kept from starting.
            if (!InitializeService())
            {
                return 1;
            }

            switch (option)
            {
                case CommandOption.SERVICE_UI:
                    Service_GUI();
                    break;
                case CommandOption.SERVICE_CONSOLE:
                    Service_Console();
                    break;
                case CommandOption.SERVICE_NO_UI:
                    Service_Headerless();
                    break;
            }

            // Closing the event after the mode returns releases this process's handle, so once no
            // process holds it a later start can create it anew.
            UnInitializeService();

            return 0;
        }

        public static void ServiceControl(CommandOption option)
        {
            // Attach to parent console before exit
            int pid = 0;
            bool isAttached = false;
            // The kill command attaches to the console of whichever process owns the foreground
            // window, so the failure message below has a console to appear in.
            IntPtr hwnd = GetForegroundWindow();
            if (hwnd != IntPtr.Zero)
            {
                GetWindowThreadProcessId(hwnd, out pid);
                if (pid != 0)
                {
                    AttachConsole(pid);
                    isAttached = true;
                }
            }

            if (!SendStopSignal())
            {
                Console.WriteLine("Fail to kill communication service!");
            }

            if (isAttached)
                FreeConsole();
        }

        private static bool InitializeService()
        {
            bool createdNew;
            try
            {
                // Create script running stop signal.
                CCWCommunicationServiceStopEvent = new EventWaitHandle(false, EventResetMode.ManualReset, CCWCommunicationServiceStopEventName, out createdNew);
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                return false;
            }

            if (!createdNew)
            {
                // Another instance ccwcommserver.exe is already running
                CCWCommunicationServiceStopEvent.Close();
                CCWCommunicationServiceStopEvent = null;
                return false;
            }

            return true;
        }

        private static void UnInitializeService()
        {
            if (CCWCommunicationServiceStopEvent != null)
            {
                CCWCommunicationServiceStopEvent.Close();
                CCWCommunicationServiceStopEvent = null;
            }
        }

        /// <summary>
        /// Wait for service stop signal.
        /// </summary>
        /// <returns></returns>
        private static bool WaitStopSignal()
        {
            // A zero timeout makes this a non-blocking check; it returns false when the event was
            // never created.
            if (CCWCommunicationServiceStopEvent != null && CCWCommunicationServiceStopEvent.WaitOne(0))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// To send stop signal to another CCW Communication Server instance.
        /// </summary>
        /// <returns></returns>
        private static bool SendStopSignal()
        {
            try
            {
                // OpenExisting throws WaitHandleCannotBeOpenedException when no server instance
                // has created the event, which is the usual failure. Set then wakes the running
                // instance's poll loop.
                EventWaitHandle waitServerCompleteEvent = EventWaitHandle.OpenExisting(CCWCommunicationServiceStopEventName);

                if (waitServerCompleteEvent != null)
                {
                    waitServerCompleteEvent.Set();
                    return true;
                }
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                Log(MessageType.Error, "SendStopSignal exception for event cannot be opened!");
            }
            return false;
        }

        private static void Service_GUI()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainWindow());
        }

        /// <summary>
        /// Run service in console window.
        /// </summary>
        public static void Service_Console()
        {
            // AllocConsole gives this process its own console window, so Console.Out, handed to
            // the tracer, has somewhere to write.
            AllocConsole();

            Console.WriteLine("Startup CCW Communication Server...");
            Console.WriteLine("------------------------------------------\n");

            PipeServerHost theServiceHost = new PipeServerHost(new ConsoleTraceProvider(Console.Out));
            theServiceHost.Start();

            // Polls the stop event every 10 milliseconds while the host thread serves pipe
            // clients. A Set on the named event, such as a -kill run makes, ends this loop.
            while (!WaitStopSignal())
            {
                Thread.Sleep(10);
            }

            theServiceHost.Stop();

            Console.WriteLine("\n------------------------------------------");
            Console.WriteLine("CCW Communication Server shutdown!\n\n\n\n");

            FreeConsole();
        }

        /// <summary>
        /// Run service headerlessly.
        /// </summary>
        public static void Service_Headerless()
        {
            // Headless mode traces through DebugTraceProvider, so its messages end up only in the
            // log4net log.
            PipeServerHost theServiceHost = new PipeServerHost(new DebugTraceProvider());
            theServiceHost.Start();
            while (!WaitStopSignal())
            {
                Thread.Sleep(10);
            }
            theServiceHost.Stop();
        }

        #region Message logging
        /// <summary>
        /// Configures log4net from an XML file under the common application data folder, first
        /// writing the embedded default configuration there if the file is missing. When the
        /// LogPath global property is already set, nothing is configured and Log stays silent.
        /// </summary>
        private static void InitLogger()
        {
            // http://logging.apache.org/log4net/release/faq.html#multiple_processes_file_appender
            if (GlobalContext.Properties["LogPath"] == null)
            {
                var loggingConfig = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Fenlevio\CCW\SELDALOR.CommServer.Config.xml");
                var loggingConfigFile = new FileInfo(loggingConfig);

                if (!(loggingConfigFile.Exists))
                {
                    // The directory must exist before File.CreateText can create the file in it.
                    Directory.CreateDirectory(loggingConfigFile.DirectoryName);
                    var configResource = StaticResource.Log4netConfigFile;
                    var log4net = File.CreateText(loggingConfig);

                    log4net.Write(configResource.ToString());
                    log4net.Close();
                }

                // Verbose loggings to CCW shell folder
                XmlConfigurator.Configure(loggingConfigFile);
                _log4netService = LogManager.GetLogger(typeof(Program));
            }
        }

        /// <summary>
        /// Maps the message type onto log4net's Info, Warn or Error; any other type is logged as
        /// Info.
        /// </summary>
        public static void Log(MessageType type, string message)
        {
            if (_log4netService != null)
            {
                switch (type)
                {
                    case MessageType.Info:
                        _log4netService.Info(message);
                        break;
                    case MessageType.Warning:
                        _log4netService.Warn(message);
                        break;
                    case MessageType.Error:
                        _log4netService.Error(message);
                        break;
                    default:
                        _log4netService.Info(message);
                        break;
                }
            }
        }
        #endregion

        private static CommandOption GetCommandOption(string[] args)
        {
            //
            // Default to NO_UI mode.
            //
            CommandOption option = CommandOption.SERVICE_NO_UI;

            if (args != null && args.Length >= 1)
            {
                // Only the first argument is read, and matching is exact and case-sensitive. For
                // example, -diag selects console mode and -diagui selects the window, while -DIAG
                // or an unknown flag leaves the headless default.
                if (string.Equals(args[0], "-kill"))
                {
                    option = CommandOption.SERVICE_KILLALL;
                }
                else if (string.Equals(args[0], "-diag"))
                {
                    // service console
                    option = CommandOption.SERVICE_CONSOLE;
                }
                else if (string.Equals(args[0], "-diagui"))
                {
                    option = CommandOption.SERVICE_UI;
                }
            }

            return option;
        }
    }
}
