/*
 * Validates and prepares the simulator process at startup from six encrypted command-line
 * arguments. InitializeAppliaction runs a fixed chain: it decrypts each argument in place and
 * checks the set for count, numeric fields and a time-based code. It then wraps the set into
 * CcwArgs and checks for another running instance, a version match and write access to the data
 * folder. Last, it raises the process to real-time priority and initializes logging. A failed
 * check shows a message box and ends the process with exit code 0; any exception along the way is
 * logged and rethrown as SimulatorUiException.
 */
using Ccw.Simulator.Exceptions;
using Ccw.Simulator.Interface;
using Ccw.Simulator.Resources;
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Ccw.Simulator
{
    public class ApplicationManager : IApplicationManager
    {
        /// <summary>
        /// Exact number of arguments VerifyStartArgs accepts; only indexes 0, 2 and 4 are parsed
        /// here.
        /// </summary>
        private const int TargetArgsCount = 6;
        /// <summary>
        /// Name of the CSP key container whose RSA key pair Decrypt uses; it names a container and
        /// is not itself key material.
        /// </summary>
        private const string Key = "MadeInDalian";
        private readonly IMessageManager messageManager = MessageManager.Instance;
        private static readonly SimulatorLogger Logger = SimulatorLogger.GetLogger(typeof(ApplicationManager));

        /// <summary>
        /// Null until SetCcwArgs runs; both VerifyStartupEnvironment and the CcwArgs property read
        /// it.
        /// </summary>
        private ICcwArgs ccwArgs;
        public ICcwArgs CcwArgs { get { return ccwArgs; } }

        public void InitializeAppliaction(string[] args)
        {
            try
            {
                // Order matters: arguments must be decrypted before they can be parsed, and
                // ccwArgs must be set before VerifyStartupEnvironment reads its version flag.
                var decryptedArgs = DecryptArgs(args);
                VerifyArgs(decryptedArgs);
                SetCcwArgs(decryptedArgs);
                VerifyStartupEnvironment();
                VerifyFileFolderPermissions();
                InitializeApplication();
            }
            catch (Exception e)
            {
                // Reached for exceptions such as bad Base64 or a failed RSA decrypt; the
                // Environment.Exit calls inside the checks end the process without coming here.
                Logger.Error("Fail to initialize: " + e);
                throw new SimulatorUiException("Fail to initialize: " + e);
            }
        }

        private void SetCcwArgs(string[] decryptedArgs)
        {
            ccwArgs = new CcwArgs(decryptedArgs);
        }

        /// <summary>
        /// Overwrites each element of the caller's array with its plaintext and returns that same
        /// array, so the encrypted values are gone after this call.
        /// </summary>
        private string[] DecryptArgs(string[] args)
        {
            var index = 0;
            foreach (var arg in args)
            {
                args[index++] = Decrypt(arg);
            }
            return args;
        }

        /// <summary>
        /// Each argument is Base64 text of an RSA ciphertext; the false argument selects PKCS#1
        /// v1.5 padding rather than OAEP, and the plaintext bytes become a string in the system
        /// default encoding. Bad Base64 throws FormatException and a failed decrypt throws
        /// CryptographicException, both caught in InitializeAppliaction.
        /// </summary>
        private string Decrypt(string express)
        {
            CspParameters cspParams = new CspParameters
            {
                KeyContainerName = Key
            };

            using (RSACryptoServiceProvider rsaProvider = new RSACryptoServiceProvider(cspParams))
            {
                byte[] dataToDecrypt = Convert.FromBase64String(express);
                var bytes = rsaProvider.Decrypt(dataToDecrypt, false);
                return Encoding.Default.GetString(bytes);
            }
        }

        /// <summary>
        /// On a failed check the user sees a popup and the process exits with code 0 instead of
        /// throwing.
        /// </summary>
        private void VerifyArgs(string[] args)
        {
            if (!VerifyStartArgs(args))
            {
                messageManager.PopupMessage(ResourceTexts.ValidationManagerCcwArgsInvalid, ResourceTexts.TitleMicro800Simulator);
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Checks fields by position: index 0 must parse as int (process id), 2 as ushort and 4 as
        /// int; indexes 1, 3 and 5 are not inspected here. The int at index 4 is then matched
        /// against the time-based code.
        /// </summary>
        private bool VerifyStartArgs(string[] args)
        {
            if (args.Length != TargetArgsCount)
            {
                Logger.Error("Args count is " + args.Length);
                return false;
            }

            int ccwProcessId;
            if (!int.TryParse(args[0], out ccwProcessId))
            {
                Logger.Error("CCW process id is invalid");
                return false;
            }

            ushort ccwMajorRevision;
            if (!ushort.TryParse(args[2], out ccwMajorRevision))
            {
                Logger.Error("CCW Version is invalid ");
                return false;
            }

            int ccwErrorCode;
            if (!int.TryParse(args[4], out ccwErrorCode))
            {
                Logger.Error("CCW code format is invalid");
                return false;
            }

            return IsCcwHashCodeVerified(ccwErrorCode, ccwProcessId);
        }

        /// <summary>
        /// Hashes the string form of process id plus ten times the minute and accepts a match for
        /// the current or the previous minute. Example: id 4000 at minute 7 hashes "4070" and also
        /// accepts "4060"; at minute 0 the previous minute is 59, so "4000" and "4590" are
        /// accepted.
        /// </summary>
        private bool IsCcwHashCodeVerified(int ccwHashCode, int ccwProcessId)
        {
            var hashCodeNow = (ccwProcessId + DateTime.Now.Minute * 10).ToString().GetHashCode();
            var hashcodeLastMinute = (ccwProcessId + DateTime.Now.AddMinutes(-1).Minute * 10).ToString().GetHashCode();
            return ccwHashCode == hashCodeNow || ccwHashCode == hashcodeLastMinute;
        }

        private void VerifyFileFolderPermissions()
        {
            if (!HasWritePermission(ConsistentString.CcwDataPath))
            {
                var errorStr = string.Format(ResourceTexts.ValidationManagerNoFileFoderPermission, ConsistentString.CcwDataPath);
                messageManager.PopupMessage(errorStr, ResourceTexts.TitleMicro800Simulator);
                Logger.Error(errorStr);
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Probes write access by creating, writing and deleting a file named t in the folder,
        /// after removing any existing file of that name; any exception, such as a missing folder
        /// or denied access, yields false.
        /// </summary>
        private bool HasWritePermission(string folderPath)
        {
            string fileName = string.Format("{0}\\{1}", folderPath, "t");
            try
            {
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }

                StreamWriter sw = new StreamWriter(new FileStream(fileName, FileMode.OpenOrCreate, FileAccess.ReadWrite));
                sw.WriteLine("t");
                sw.Close();
                File.Delete(fileName);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Runs after SetCcwArgs because it reads ccwArgs.IsCcwVersionMatch.
        /// </summary>
        private void VerifyStartupEnvironment()
        {
            if (IsSimulatorInstanceExist())
            {
                messageManager.PopupMessage(ResourceTexts.ValidationManagerInstanceRunning, ResourceTexts.TitleMicro800Simulator);
                Logger.Error(ResourceTexts.ValidationManagerInstanceRunning);
                Environment.Exit(0);
            }

            if (!ccwArgs.IsCcwVersionMatch)
            {
                var errorStr = string.Format(ResourceTexts.ValidationManagerCcwMajorRevision, "12");
                messageManager.PopupMessage(errorStr, ResourceTexts.TitleMicro800Simulator);
                Logger.Error(ResourceTexts.ValidationManagerCcwMajorRevision);
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// GetProcessesByName includes the current process, so a count above one means another
        /// process with the same executable name is running.
        /// </summary>
        private bool IsSimulatorInstanceExist()
        {
            var currentProcessArray = Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName);
            return currentProcessArray.Length > 1;
        }

        /// <summary>
        /// The Process object is disposed right after the priority is set; the priority stays with
        /// the running process.
        /// </summary>
        private void InitializeApplication()
        {
            using (Process currentProc = Process.GetCurrentProcess())
            {
                currentProc.PriorityClass = ProcessPriorityClass.RealTime;
            }

            SimulatorLogger.InitializeLogger();
        }
    }
}
