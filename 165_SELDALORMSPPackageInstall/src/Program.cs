/*
 * A console installer for MSP packages that reads one command-line switch into a shared command
 * type and dispatches on it. It can install a package file, uninstall one picked from a numbered
 * list, list installed packages, restore all, or clean all. The install and uninstall work is
 * delegated to factory-supplied objects and package-holder classes, with console callbacks for
 * progress. Parsing must succeed before anything runs, and the result, error and exit banners are
 * all labelled through the same command-type lookup. Every path except restore-all ends by waiting
 * for a key press.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SELDALOR.MSP.PackageInstallMgr;
using SELDALOR.MSP.PackageToolBase;
using SELDALOR.MSP.Globalization;

namespace SELDALOR.MSP.PackageInstall
{
    class Program
    {
        /// <summary>
        /// Matched against the typed selection case-insensitively, so "EXIT" or "Exit" also aborts
        /// the uninstall prompt.
        /// </summary>
        private static string EXIT = "exit";

        private const string INSTALL_PARAMETER = "-i";

        private const string RESTORE_ALL_PACKAGE_PARAMETER = "-r";

        private const string CLEAN_ALL_PACKAGE_PARAMETER = "-c";

        private const string HELP_PARAMETER = "-?";

        private const string ENUM_PARAMETER = "-l";

        private static string PackageFullPath { get; set; }

        /// <summary>
        /// Shared between listing and uninstalling: EnumAllPackageInfo fills it, and
        /// UnintallPackageSelected reads it afterwards, so listing must run first.
        /// </summary>
        private static IDictionary<string, PackageIdentifyInfo> PackageDic = new Dictionary<string, PackageIdentifyInfo>();

        /// <summary>
        /// Set once by ParseInstallParameters and then read by dispatch, progress formatting,
        /// banners and the final key-press wait.
        /// </summary>
        private static CommandType InstallCommandType { get; set; }

        private enum CommandType
        {
            Install,
            Uninstall,
            ListPackage,
            Help,
            RestoreAll,
            CleanAll
        }

        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            RunBuildApplication(args);
        }

        /// <summary>
        /// Runs a parse, dispatch and report sequence. A parse failure shows help and stops before
        /// any package work.
        /// </summary>
        private static void RunBuildApplication(string[] args)
        {
            if (!ParseInstallParameters(args))
            {
                ShowHelp();

                ShowContinueInfo();
                return;
            }

            try
            {
                RunCommand();

                PrintTitle(MSPPackageInstall.INFO_RESULT);
                Console.WriteLine(string.Format(MSPPackageInstall.INFO_SUCCESS, GetCommandType()));
            }
            catch (MSPPackageException ex)
            {
                PrintErrors(ex.Message);
            }
            catch (ArgumentNullException ex)
            {
                PrintErrors(ex.Message);
            }
            catch (ArgumentException ex)
            {
                Console.WriteLine(ex.Message);
                PrintTitle(string.Format(MSPPackageInstall.INFO_EXIT_INSTALL_PROCESS, GetCommandType()));
                ShowContinueInfo();
                return;
            }

            Console.WriteLine(string.Format(MSPPackageInstall.INFO_LOGFILE, MSPPkgLogger.LogPath));
            PrintTitle(string.Format(MSPPackageInstall.INFO_EXIT_INSTALL_PROCESS, GetCommandType()));

            ShowContinueInfo();
        }

        private static void PrintErrors(string message)
        {
            PrintTitle(MSPPackageInstall.INFO_RESULT);
            Console.WriteLine(string.Format(MSPPackageInstall.INFO_FAILED, GetCommandType()));

            PrintTitle(string.Format(MSPPackageInstall.INFO_ERRORS, GetCommandType()));
            Console.WriteLine(message);
        }

        /// <summary>
        /// Returns false when help should be shown. No arguments means interactive uninstall. "-i"
        /// needs exactly one path after it, and "-l" takes nothing more. "-r" and "-c" ignore any
        /// extra arguments. For example, "-i" alone sets Install and then returns false, so the
        /// help's exit banner is labelled as install.
        /// </summary>
        private static bool ParseInstallParameters(string[] args)
        {
            if (args.Count() == 0)
            {
                InstallCommandType = CommandType.Uninstall;
            }
            else
            {
                switch (args[0])
                {
                    case INSTALL_PARAMETER:
                        InstallCommandType = CommandType.Install;
                        if (args.Count() != 2)
                        {
                            return false;
                        }
                        else
                        {
                            PackageFullPath = args[1];
                        }
                        break;

                    case ENUM_PARAMETER:
                        InstallCommandType = CommandType.ListPackage;
                        if (args.Count() != 1)
                        {
                            return false;
                        }
                        break;

                    case RESTORE_ALL_PACKAGE_PARAMETER:
                        InstallCommandType = CommandType.RestoreAll;
                        break;

                    case CLEAN_ALL_PACKAGE_PARAMETER:
                        InstallCommandType = CommandType.CleanAll;
                        break;

                    // Any unrecognised switch falls into help as well, so a typo prints usage
                    // instead of running a command.
                    case HELP_PARAMETER:
                    default:
                        InstallCommandType = CommandType.Help;
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Prints the usage lines and examples. The exit banner uses GetCommandType, so it is
        /// labelled with whatever command parsing had already chosen.
        /// </summary>
        private static void ShowHelp()
        {
            PrintTitle(MSPPackageInstall.INFO_HELP_TITLE);
            Console.WriteLine(MSPPackageInstall.INFO_HELP_CMD_FORMAT);
            Console.WriteLine(string.Format(MSPPackageInstall.INFO_HELP_CMD_UNINSTALL, "SELDALOR.MSP.PackageInstall.exe"));
            Console.WriteLine(string.Format(MSPPackageInstall.INFO_HELP_CMD_ENUM, "SELDALOR.MSP.PackageInstall.exe -l"));
            Console.WriteLine(string.Format(MSPPackageInstall.INFO_HELP_CMD_HELP, "SELDALOR.MSP.PackageInstall.exe -?"));
            Console.WriteLine(string.Format(MSPPackageInstall.INFO_HELP_CMD_INSTALL, "SELDALOR.MSP.PackageInstall.exe -i PackagePath"));
            Console.WriteLine(string.Format(MSPPackageInstall.INFO_HELP_CMD_RESTORE_ALL, "SELDALOR.MSP.PackageInstall.exe -r"));
            Console.WriteLine(string.Format(MSPPackageInstall.INFO_HELP_CMD_CLEAN_ALL, "SELDALOR.MSP.PackageInstall.exe -c"));

            Console.WriteLine(MSPPackageInstall.INFO_HELP_CMD_EXAMPLE);
            Console.WriteLine("SELDALOR.MSP.PackageInstall.exe");
            Console.WriteLine("SELDALOR.MSP.PackageInstall.exe -l");
            Console.WriteLine("SELDALOR.MSP.PackageInstall.exe -?");
            Console.WriteLine("SELDALOR.MSP.PackageInstall.exe -i \"C:\\Your Package.mmsp\"");
            Console.WriteLine("SELDALOR.MSP.PackageInstall.exe -r");
            Console.WriteLine("SELDALOR.MSP.PackageInstall.exe -c");

            PrintTitle(string.Format(MSPPackageInstall.INFO_EXIT_INSTALL_PROCESS, GetCommandType()));
        }

        /// <summary>
        /// Callback for the installer's validation stage. It prints the localized label with the
        /// percentage appended directly, with no format placeholder.
        /// </summary>
        private static void ReportInstallValidationProgress(int progressPercentage)
        {
            Console.WriteLine(MSPPackageInstall.INFO_VALIDATION_PROCESS + progressPercentage);
        }

        /// <summary>
        /// Shared progress callback for both install and uninstall. It picks the message format
        /// from InstallCommandType, so every command other than Install uses the uninstall wording.
        /// </summary>
        private static void ReportProgress(string action)
        {
            Console.WriteLine(string.Format(InstallCommandType == CommandType.Install ? MSPPackageInstall.INFO_INSTALL_PROCESS : MSPPackageInstall.INFO_UNINSTALL_PROCESS, action));
        }

        private static void PrintTitle(string title)
        {
            Console.WriteLine();
            Console.WriteLine(string.Format("========== {0} ==========", title));
        }

        /// <summary>
        /// Help is never dispatched here in practice, because parsing returns false for it and
        /// RunBuildApplication stops first.
        /// </summary>
        private static void RunCommand()
        {
            switch (InstallCommandType)
            {
                default:
                    break;

                case CommandType.Install:
                    PrintTitle(MSPPackageInstall.INFO_INSTALL);
                    var installer = PackagerFactory.GetInstaller();
                    installer.Install(PackageFullPath, false, ReportInstallValidationProgress, ReportProgress);
                    break;

                case CommandType.Uninstall:
                    PrintTitle(MSPPackageInstall.INFO_UNINSTALL);
                    // Listing must precede selection, because it fills PackageDic and throws when
                    // nothing is installed, which ends the command before any prompt.
                    EnumAllPackageInfo();
                    UnintallPackageSelected();
                    break;

                case CommandType.ListPackage:
                    PrintTitle(MSPPackageInstall.INFO_ENUMPACKAGES);
                    EnumAllPackageInfo();
                    break;

                case CommandType.RestoreAll:
                    PrintTitle(MSPPackageInstall.INFO_RESTORE_ALL);
                    // Restore-all and clean-all use different holder types and interfaces.
                    IMMSPPackageHolder mmspRestore = new MMSPPackageHolder();
                    mmspRestore.RestoreAll();
                    break;

                case CommandType.CleanAll:
                    PrintTitle(MSPPackageInstall.INFO_CLEAN_ALL);
                    IPackageHolder phRestore = new PackageHolder();
                    phRestore.CleanAll();
                    break;
            }
        }

        /// <summary>
        /// Maps the current command to its localized label for banners. An enum value without a
        /// case would produce an empty label.
        /// </summary>
        private static string GetCommandType()
        {
            string currentCommand = string.Empty;
            switch (InstallCommandType)
            {
                case CommandType.Install:
                    currentCommand = MSPPackageInstall.INFO_INSTALL;
                    break;
                case CommandType.Uninstall:
                    currentCommand = MSPPackageInstall.INFO_UNINSTALL;
                    break;
                case CommandType.RestoreAll:
                    currentCommand = MSPPackageInstall.INFO_RESTORE_ALL;
                    break;
                case CommandType.CleanAll:
                    currentCommand = MSPPackageInstall.INFO_CLEAN_ALL;
                    break;
                case CommandType.ListPackage:
                    currentCommand = MSPPackageInstall.INFO_ENUMPACKAGES;
                    break;
                case CommandType.Help:
                    currentCommand = MSPPackageInstall.INFO_HELP_TITLE;
                    break;
            }
            return currentCommand;
        }

        /// <summary>
        /// Replaces PackageDic with the installed set and prints it with 1-based numbers in
        /// enumeration order. An empty set throws ArgumentException, which RunBuildApplication
        /// treats as an abort and not as a failure.
        /// </summary>
        private static void EnumAllPackageInfo()
        {
            PackageDic = ((IPackageHolder)new PackageHolder()).GetInstalledPackages();

            if (PackageDic.Count() == 0)
            {
                throw new ArgumentException(MSPPackageInstall.INFO_NONEMSP_PACKAGE);
            }

            Console.WriteLine(MSPPackageInstall.INFO_ENUMPACKAGES_TITLE);
            int i = 0;
            foreach (PackageIdentifyInfo identifyInfo in PackageDic.Values)
            {
                i++;
                Console.WriteLine(string.Format("{0}         {1}\\{2}\\{3}", i, identifyInfo.Vendor, identifyInfo.PackageName, identifyInfo.PackageVersion));
            }
        }
        /// <summary>
        /// Reads a 1-based choice and maps it back to a dictionary key by position. This relies on
        /// Keys enumerating in the same order as the Values that EnumAllPackageInfo numbered.
        /// </summary>
        private static void UnintallPackageSelected()
        {
            Console.WriteLine(MSPPackageInstall.INFO_SELECT_PACKAGE_INDEX);
            int index = 0;
            // Blank lines are ignored and invalid entries re-prompt; the loop ends only on a valid
            // number, or on "exit" (any case) or end of input, which abort through ArgumentException.
            while (true)
            {
                string line = Console.ReadLine();
                if (line == null)
                {
                    throw new ArgumentException(MSPPackageInstall.INFO_USER_EXIT);
                }

                if (string.IsNullOrWhiteSpace(line))
                {
                    continue;
                }

                if (string.Equals(line, EXIT, StringComparison.OrdinalIgnoreCase))
                {
                    throw new ArgumentException(MSPPackageInstall.INFO_USER_EXIT);
                }

                // Accepts only 1 to Count. With three packages, "3" is accepted, while "0", "4" or
                // "abc" print the prompt again.
                if (int.TryParse(line, out index) && index <= PackageDic.Count() && index > 0)
                {
                    break;
                }
                else
                {
                    Console.WriteLine(MSPPackageInstall.INFO_SELECT_PACKAGE_INDEX);
                }
            };

            var keyList = PackageDic.Keys.ToList();
            if (keyList == null)
            {
                throw new ArgumentException("Package dictionary key list is null.");
            }

            var uninstaller = PackagerFactory.GetUninstaller();
            // The number chosen in the loop is converted to a zero-based position, so choice 3
            // reads keyList[2]. Only the directory part of that key is passed to the uninstaller.
            uninstaller.Uninstall(System.IO.Path.GetDirectoryName(keyList[index - 1]), false, false, ReportProgress);
        }

        /// <summary>
        /// Restore-all skips the key-press pause, so only that command exits without waiting for
        /// input.
        /// </summary>
        private static void ShowContinueInfo()
        {
            if (InstallCommandType != CommandType.RestoreAll)
            {
                Console.WriteLine(MSPPackageInstall.INFO_CONTINUE);
                Console.ReadKey();
            }
        }
    }
}
