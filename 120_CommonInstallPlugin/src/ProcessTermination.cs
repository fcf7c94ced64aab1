/*
 * Provides static helpers that look up processes and Windows services by name and stop them.
 * RSLCConfig's StopRSLinx calls them in order of escalation: DoesProcessExist, StopService,
 * SendWMClose, then KillProcess. StopService uses ServiceIsExisted and IsServiceStart to skip
 * services that are missing or already stopped. None of the helpers keep any state between calls.
 */
using System;
using System.ServiceProcess;

namespace CommonInstallPlugin
{
    public class ProcessTermination
    {
        public static bool DoesProcessExist(string processName)
        {
            // GetProcessesByName takes the name without extension and matches it
            // case-insensitively; an empty array means no match.
            System.Diagnostics.Process[] rslinxProcesses = System.Diagnostics.Process.GetProcessesByName(processName);
            if (rslinxProcesses.Length > 0)
            {
                return true;
            }

            return false;
        }

        public static bool KillProcess(string processName)
        {
            bool result = false;
            // A ".exe" suffix is cut off because GetProcessesByName expects the bare name. For
            // example, "app.exe" becomes "app".
            int index = processName.IndexOf(".exe");
            if (index >= 0)
                processName = processName.Substring(0, index);

            var rslinxProcesses = System.Diagnostics.Process.GetProcessesByName(processName);

            // result becomes true if any one matching process has exited within its 5-second wait.
            // An exception on any process returns false at once, even if earlier processes were
            // already killed.
            if (rslinxProcesses.Length > 0)
            {
                
                // a single process could have multithreaded and kill sends close events to every thread
                foreach (var rslinxprocess in rslinxProcesses)
                {
                    try
                    {
                        rslinxprocess.Kill();
                        // Kill only starts termination, so wait up to 5 seconds for the process
                        // to exit before checking HasExited.
                        rslinxprocess.WaitForExit(5000);
                        if (rslinxprocess.HasExited)
                        {
                            result = true;
                        }
                    }
                    catch
                    {
                        return false;
                    }

                }

            }

            return result;
        }

        /// <summary>
        /// Returns true only when the service exists, is not already Stopped, and reaches Stopped
        /// within the timeout. A missing or already stopped service gives false.
        /// </summary>
        public static bool StopService(string serviceName, int timeoutMilliseconds = 3000)
        {
            bool stopResult = false;
            var service = new ServiceController(serviceName);
            if (ServiceIsExisted(serviceName))
            {
                if (IsServiceStart(serviceName))
                {
                    try
                    {
                        TimeSpan timeout = TimeSpan.FromMilliseconds(timeoutMilliseconds);

                        service.Stop();
                        // WaitForStatus throws when the timeout passes, so a slow stop ends in the
                        // catch and gives false.
                        service.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
                        if (service.Status == ServiceControllerStatus.Stopped)
                        {
                            service.Dispose();
                            stopResult = true;
                        }
                        else
                        {
                            service.Dispose();
                            stopResult = false;
                        }

                    }
                    catch
                    {
                        service.Dispose();
                        stopResult = false;
                    }
                }

            }
            return stopResult;
        }

        /// <summary>
        /// Returns true once every matching process has been asked to close without an exception;
        /// it does not wait for any of them to exit. With no matching process it returns false.
        /// </summary>
        public static bool SendWMClose(string processName)
        {
            var processes = System.Diagnostics.Process.GetProcessesByName(processName);

            if (processes.Length > 0)
            {
                // a single process could have multithreaded and closeMainWindow sends close events to every thread
                foreach (var process in processes)
                {
                    try
                    {
                        process.CloseMainWindow(); // send WM_CLOSE to the process
                    }
                    catch
                    {
                        return false;
                    }
                }
                return true;
            }

            return false;
        }

        static bool ServiceIsExisted(string serviceName)
        {
            ServiceController[] services = ServiceController.GetServices();
            foreach (ServiceController service in services)
            {
                // The == comparison is ordinal and case-sensitive, so the name must match the
                // service's registered name exactly.
                if (service.ServiceName == serviceName)
                    return true;
            }
            return false;
        }

        static bool IsServiceStart(string serviceName)
        {
            var controller = new ServiceController(serviceName);

            bool result = false;

            try
            {
                // Any status other than Stopped counts as started, including StartPending,
                // StopPending and Paused.
                if (!controller.Status.Equals(ServiceControllerStatus.Stopped))
                {
                    result = true;
                }

                return result;
            }
            catch (Exception exp)
            {
                // The rethrown exception keeps only the message. Callers such as StopService call
                // this outside their own try block, so the exception reaches them.
                throw new Exception(exp.Message);
            }
        }

    }
}
