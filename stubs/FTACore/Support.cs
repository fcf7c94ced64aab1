// Stand-in for the activation core library (TorvaZa.FactoryTalk.FTACore), the client of the licence
// runtimes (FlexNet, CodeMeter) and of the activation web service, which is not in this tree. Its
// types hold only the members that the activation tools call, written from those callers. No
// licence runtime is behind it: it finds no activation, binding, feature or server, and every
// licence operation is refused; web-service calls go to the web service stand-in, which refuses
// every serial number.
using System;
using System.Diagnostics;
using Microsoft.Win32;

namespace TorvaZa.FactoryTalk.FTACore
{
    /// <summary>
    /// Texts of the refusals of this stand-in: there is no licence runtime behind it.
    /// </summary>
    public static class ActivationRuntime
    {
        public const string NotInstalled = "The activation runtime is not installed on this computer: no activation can be read, made or moved.";
    }

    /// <summary>
    /// Trace output of the activation tools.
    /// </summary>
    public static class Tracer
    {
        public static void TraceVerbose(string format, params object[] args)
        {
            Trace.WriteLine(args == null || args.Length == 0 ? format : string.Format(format, args), "FTA");
        }

        public static void TraceCritical(string format, params object[] args)
        {
            Trace.TraceError(args == null || args.Length == 0 ? format : format + string.Join(" ", Array.ConvertAll(args, a => Convert.ToString(a))));
        }
    }

    /// <summary>
    /// Settings of the activation tools, read from HKLM\SOFTWARE\Fenlevio Software\FactoryTalk Activation.
    /// </summary>
    public class AppPreference
    {
        /// <summary>
        /// One instance, made by Singleton&lt;AppPreference&gt;.
        /// </summary>
        private AppPreference()
        {
        }

        public const string Key = @"SOFTWARE\Fenlevio Software\FactoryTalk Activation";

        private static object Read(string name, object defaultValue)
        {
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(Key))
                {
                    return key == null ? defaultValue : key.GetValue(name, defaultValue);
                }
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Port of the CodeMeter server's web administration.
        /// </summary>
        public int CMNetworkPort { get { return Convert.ToInt32(Read("CMNetworkPort", 22350)); } }

        public bool RunCMNetworkServer { get { return Convert.ToInt32(Read("RunCMNetworkServer", 0)) != 0; } }

        public bool SecureCMServer { get { return Convert.ToInt32(Read("SecureCMServer", 0)) != 0; } }
    }
}

namespace TorvaZa.FactoryTalk.FTACore.Security
{
    using System.Security.Principal;

    public static class Security
    {
        /// <summary>
        /// What the current user may change. The search path is the computer's, so only an
        /// administrator changes it.
        /// </summary>
        public static class Allows
        {
            public static bool ModifyingSearchPath
            {
                get
                {
                    try
                    {
                        return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }
            }
        }
    }
}

namespace TorvaZa.FactoryTalk.ExceptionManagement
{
    using TorvaZa.FactoryTalk.FTACore;

    /// <summary>
    /// An exception that is handled by going on: it is only traced.
    /// </summary>
    public static class ExceptionManager
    {
        public static void SwallowException(Exception e)
        {
            if (e != null)
            {
                Tracer.TraceVerbose("Exception swallowed: {0}", e.Message);
            }
        }
    }
}
