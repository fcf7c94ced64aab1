// Example program that plays the installer engine (the setup host, which is not rebuilt): it loads
// one install plug-in assembly, calls its CommonInstallPlugin.Plugin at each stage with a callback
// and a product that record what the plug-in logs and does and answer its questions, and prints
// that together with the registry values the stage wrote (Mono's registry under Mono).
//
// SetupEngineExample.exe PLUGIN.dll [--stage NAME]... [--mode Full|Basic|UI_Hide|Silent]
//     [--product NAME] [--installed] [--upgrade] [--unselected] [--edition NAME]
//     [--param NAME=VALUE]... [--reg HKLM|HKCU\KEY\NAME=VALUE|dword:N]...
// Stages: Initialize ProductSelectedForInstallChanged SetupLanguageChanged PreConfigureFeatures
// PreInstall PostInstall (all, in that order, when no --stage is given). --reg sets a registry
// value before the run (the state of the machine); --param is an unattended setup parameter.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using IFenlevioSetup;
using Microsoft.Win32;

namespace SetupEngineExample
{
    public class Stage : IFenlevioSetupStage
    {
        public static readonly string[] All = { "Initialize", "ProductSelectedForInstallChanged", "SetupLanguageChanged", "PreConfigureFeatures", "PreInstall", "PostInstall" };
        public readonly string Name;
        public Stage(string name) { Name = name; }
        public bool IsStage_Initialize() => Name == All[0];
        public bool IsStage_ProductSelectedForInstallChanged() => Name == All[1];
        public bool IsStage_SetupLanguageChanged() => Name == All[2];
        public bool IsStage_PreConfigureFeatures() => Name == All[3];
        public bool IsStage_PreInstall() => Name == All[4];
        public bool IsStage_PostInstall() => Name == All[5];
    }

    /// <summary>The engine's side of a run: records the plug-in's log lines and requests, and
    /// answers its questions from the command line.</summary>
    public class Engine : IFenlevioSetupCallback, IFenlevioSetupProduct
    {
        public readonly List<string> Log = new List<string>();
        public readonly List<string> Actions = new List<string>();
        public InstallUIMode Mode = InstallUIMode.Full;
        public string Edition = "Standard Edition";
        public string ProductName = "";
        public bool Installed, Upgrade, Selected = true;
        public readonly Dictionary<string, string> Parameters = new Dictionary<string, string>();

        public void WriteToLog(params object[] message) => Log.Add(string.Concat(message));
        public InstallUIMode GetInstallUIMode() => Mode;
        public bool IsContinuing() => false;
        public bool IsPlaybackMode() => false;
        public bool IsInstallMode() => true;
        public string GetSoftwareBundleEdition() => Edition;
        public void ShowExceptionPage(string title, string message, bool showHelp, string helpUrl, string detail, bool exitSetup)
            => Actions.Add($"exception page \"{title}\": {message}" + (showHelp ? " (help: " + helpUrl + ")" : ""));
        public void SetRootInstallPath(string path) => Actions.Add("root install path: " + path);
        public void AddToBackupList(string folder) => Actions.Add("backup list += " + folder);
        public void SetActionText(string text) => Actions.Add("action text: " + text);
        public void DisableInstallNow() => Actions.Add("install now disabled");
        public void EnableNextButton(bool enable) => Actions.Add("next button enabled: " + enable);

        public string GetName() => ProductName;
        public bool IsInstalled() => Installed;
        public bool IsUpgrade() => Upgrade;
        public bool IsSelectedForInstall() => Selected;
        public void SetSelectedForInstall(bool selected) { Selected = selected; Actions.Add("product selected for install: " + selected); }
        public void SetRequired(bool required) => Actions.Add("product required: " + required);
        public void SetExtraCommandLineString(string commandLine, bool replace) => Actions.Add("product command line += " + commandLine);
        public void SetMsiProperty(MsiPropertyType type, string property) => Actions.Add($"product MSI property ({type}): " + property);
        public void OutputStringToConsole(string text, bool newLine) => Actions.Add("console: " + text);
        public void GetPluginParameter(string name, UnattendedParamType type, ref string value, bool required)
        {
            bool given = Parameters.TryGetValue(name, out string found);
            if (given)
                value = found;
            Actions.Add($"asked parameter {name}: " + (given ? "given" : "not given"));
        }
        public void SetInvalidParameter(string name) => Actions.Add("parameter invalid: " + name);
        public void AddPluginPageWithIdentify(IInstallPage page, string identifier) => Actions.Add($"page added: {identifier} ({page.GetType().Name})");
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("usage: SetupEngineExample PLUGIN.dll [--stage NAME]... [--mode MODE] [--product NAME] [--installed] [--upgrade] [--unselected] [--edition NAME] [--param NAME=VALUE]... [--reg HIVE\\KEY\\NAME=VALUE]...");
                return 1;
            }
            var engine = new Engine();
            var stages = new List<string>();
            for (int i = 1; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--stage": stages.Add(args[++i]); break;
                    case "--mode": engine.Mode = (InstallUIMode)Enum.Parse(typeof(InstallUIMode), args[++i]); break;
                    case "--product": engine.ProductName = args[++i]; break;
                    case "--installed": engine.Installed = true; break;
                    case "--upgrade": engine.Upgrade = true; break;
                    case "--unselected": engine.Selected = false; break;
                    case "--edition": engine.Edition = args[++i]; break;
                    case "--param": string[] p = args[++i].Split(new[] { '=' }, 2); engine.Parameters[p[0]] = p[1]; break;
                    case "--reg": SetRegistryValue(args[++i]); break;
                    default: Console.WriteLine("unknown option " + args[i]); return 1;
                }
            }
            if (stages.Count == 0)
                stages.AddRange(Stage.All);

            Assembly assembly = Assembly.LoadFrom(args[0]);
            Type pluginType = assembly.GetType("CommonInstallPlugin.Plugin", true);
            MethodInfo perform = pluginType.GetMethod("PerformFenlevioSetupAction");
            Console.WriteLine($"plug-in {assembly.GetName().Name}: {pluginType.FullName}");
            if (perform == null)
            {
                Console.WriteLine("  it has no PerformFenlevioSetupAction: the engine has nothing to call.");
                return 2;
            }
            object plugin = Activator.CreateInstance(pluginType);
            bool allSucceeded = true;
            foreach (string stage in stages)
            {
                if (!Stage.All.Contains(stage))
                {
                    Console.WriteLine("unknown stage " + stage);
                    return 1;
                }
                engine.Log.Clear();
                engine.Actions.Clear();
                Dictionary<string, string> before = Snapshot();
                string result;
                try
                {
                    bool ok = (bool)perform.Invoke(plugin, new object[] { new Stage(stage), engine, engine });
                    allSucceeded &= ok;
                    result = ok ? "succeeded" : "FAILED";
                }
                catch (TargetInvocationException e)
                {
                    allSucceeded = false;
                    result = "threw " + e.InnerException.GetType().Name + ": " + e.InnerException.Message;
                }
                Console.WriteLine($"stage {stage}: {result}");
                foreach (string line in engine.Log)
                    Console.WriteLine("  log: " + line.TrimEnd());
                foreach (string action in engine.Actions)
                    Console.WriteLine("  did: " + action);
                foreach (KeyValuePair<string, string> value in Snapshot().Where(v => !before.TryGetValue(v.Key, out string old) || old != v.Value))
                    Console.WriteLine($"  registry: {value.Key} = {value.Value}");
                if (engine.Log.Count + engine.Actions.Count == 0)
                    Console.WriteLine("  (the plug-in did nothing in this stage)");
            }
            return allSucceeded ? 0 : 3;
        }

        private static RegistryKey Hive(string name)
        {
            return name == "HKLM" || name == "HKEY_LOCAL_MACHINE" ? Registry.LocalMachine
                : name == "HKCU" || name == "HKEY_CURRENT_USER" ? Registry.CurrentUser
                : throw new ArgumentException("unknown hive " + name);
        }

        /// <summary>Sets HIVE\KEY\NAME=VALUE; a value written dword:N is stored as a DWORD.</summary>
        private static void SetRegistryValue(string spec)
        {
            string[] nameValue = spec.Split(new[] { '=' }, 2);
            int hiveEnd = nameValue[0].IndexOf('\\'), nameStart = nameValue[0].LastIndexOf('\\');
            using (RegistryKey key = Hive(nameValue[0].Substring(0, hiveEnd)).CreateSubKey(nameValue[0].Substring(hiveEnd + 1, nameStart - hiveEnd - 1)))
            {
                string name = nameValue[0].Substring(nameStart + 1);
                if (nameValue[1].StartsWith("dword:"))
                    key.SetValue(name, int.Parse(nameValue[1].Substring(6)), RegistryValueKind.DWord);
                else
                    key.SetValue(name, nameValue[1]);
            }
        }

        /// <summary>Every value under HKEY_CURRENT_USER and HKEY_LOCAL_MACHINE, by full name.</summary>
        private static Dictionary<string, string> Snapshot()
        {
            var values = new Dictionary<string, string>();
            AddValues(Registry.CurrentUser, values);
            AddValues(Registry.LocalMachine, values);
            return values;
        }

        private static void AddValues(RegistryKey key, Dictionary<string, string> values)
        {
            foreach (string name in key.GetValueNames())
                values[key.Name + "\\" + name] = $"{key.GetValue(name)} ({key.GetValueKind(name)})";
            foreach (string subKeyName in key.GetSubKeyNames())
            {
                using (RegistryKey subKey = key.OpenSubKey(subKeyName))
                {
                    if (subKey != null)
                        AddValues(subKey, values);
                }
            }
        }
    }
}
