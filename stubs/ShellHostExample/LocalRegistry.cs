// Stands in for the shell's local registry service (SLocalRegistry): its configuration and
// user-settings roots are keys in Mono's registry, under the shell's own name. The shell's setup
// writes the configuration root from the installed packages' registration attributes
// (RegistrationAttribute.Register over a registration context), which Register does here.
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Runtime.InteropServices.ComTypes;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.Win32;

namespace ShellHostExample
{
    internal sealed class LocalRegistry : ILocalRegistry3, ILocalRegistry4
    {
        private const int E_NOTIMPL = unchecked((int)0x80004001);
        private const uint HKEY_CURRENT_USER = 0x80000001;

        /// <summary>The user-settings root (where the installer writes General\UILanguage); the configuration root is beside it.</summary>
        public const string UserSettingsRoot = @"Software\TorvaZa\CCW\6.0";
        public const string ConfigurationRoot = UserSettingsRoot + "_Config";

        /// <summary>Writes what the package's registration attributes write, as the shell's setup does; prints what it can't write.</summary>
        public static void Register(Type package)
        {
            using (RegistryKey root = Registry.CurrentUser.CreateSubKey(ConfigurationRoot))
            {
                var context = new Context(root, package);
                object[] attributes = Shell.Try(() => package.GetCustomAttributes(typeof(RegistrationAttribute), true));
                if (attributes == null)
                    Console.WriteLine("  setup: the registration attributes of {0} don't load", package.FullName);
                foreach (RegistrationAttribute attribute in attributes ?? new object[0])
                {
                    try
                    {
                        context.Unnamed = attribute.GetType().GetProperties().Where(p => p.PropertyType == typeof(Type) && p.GetIndexParameters().Length == 0)
                            .Select(p => p.GetValue(attribute) as Type).FirstOrDefault(t => t != null && t.GUID == Guid.Empty);
                        attribute.Register(context);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("  setup: {0} not registered: {1}", attribute.GetType().Name, Shell.Describe(e));
                    }
                }
            }
        }

        public LocalRegistry()
        {
            // The shell keeps its general settings (the installer's UI language, the recent list's length) in General.
            Registry.CurrentUser.CreateSubKey(UserSettingsRoot + @"\General").Dispose();
        }

        public int GetLocalRegistryRootEx(uint dwRegType, out uint pdwRegRootHandle, out string pbstrRoot)
        {
            pdwRegRootHandle = HKEY_CURRENT_USER;
            pbstrRoot = dwRegType == (uint)__VsLocalRegistryType.RegType_Configuration ? ConfigurationRoot : UserSettingsRoot;
            Registry.CurrentUser.CreateSubKey(pbstrRoot).Dispose();
            return 0;
        }

        public int GetLocalRegistryRoot(out string pbstrRoot)
        {
            pbstrRoot = UserSettingsRoot;
            return 0;
        }

        public int CreateInstance(Guid clsid, object punkOuter, ref Guid riid, uint dwFlags, out IntPtr ppvObj) { ppvObj = IntPtr.Zero; return E_NOTIMPL; }
        public int GetTypeLibOfClsid(Guid clsid, out ITypeLib pptLib) { pptLib = null; return E_NOTIMPL; }
        public int GetClassObjectOfClsid(ref Guid clsid, uint dwFlags, IntPtr lpReserved, ref Guid riid, IntPtr ppvClassObject) { return E_NOTIMPL; }
        int ILocalRegistry.GetClassObjectOfClsid(ref Guid clsid, uint dwFlags, IntPtr lpReserved, ref Guid riid, out IntPtr ppvClassObject) { ppvClassObject = IntPtr.Zero; return E_NOTIMPL; }
        public int CreateManagedInstance(string codeBase, string assemblyName, string typeName, ref Guid riid, out IntPtr ppvObj) { ppvObj = IntPtr.Zero; return E_NOTIMPL; }
        public int GetClassObjectOfManagedClass(string codeBase, string assemblyName, string typeName, ref Guid riid, out IntPtr ppvClassObject) { ppvClassObject = IntPtr.Zero; return E_NOTIMPL; }
        public int RegisterClassObject(ref Guid rclsid, out uint pdwCookie) { pdwCookie = 0; return E_NOTIMPL; }
        public int RevokeClassObject(uint dwCookie) { return E_NOTIMPL; }
        public int RegisterInterface(ref Guid riid) { return E_NOTIMPL; }

        /// <summary>The registration context of one package over the configuration root.</summary>
        private sealed class Context : RegistrationAttribute.RegistrationContext
        {
            private readonly RegistryKey root_;
            private readonly Type package_;

            public Context(RegistryKey root, Type package)
            {
                root_ = root;
                package_ = package;
            }

            public override string ComponentPath { get { return Path.GetDirectoryName(package_.Assembly.Location); } }
            public override Type ComponentType { get { return package_; } }
            public override string InprocServerPath { get { return "mscoree.dll"; } }
            public override string CodeBase { get { return package_.Assembly.Location; } }
            public override string RootFolder { get { return AppDomain.CurrentDomain.BaseDirectory; } }
            public override RegistrationMethod RegistrationMethod { get { return RegistrationMethod.CodeBase; } }
            public override TextWriter Log { get { return TextWriter.Null; } }
            public override string EscapePath(string str) { return str; }

            /// <summary>
            /// The type the attribute registers when it has no [Guid]: the shell's runtime gives it a GUID of
            /// its own, Mono the empty GUID, which the key names here tell apart by the type's name.
            /// </summary>
            public Type Unnamed { get; set; }

            private string Named(string name)
            {
                if (Unnamed == null)
                    return name;
                Guid guid;
                using (MD5 md5 = MD5.Create())
                    guid = new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(Unnamed.AssemblyQualifiedName)));
                return name.Replace(Guid.Empty.ToString("B"), guid.ToString("B"));
            }

            public override RegistrationAttribute.Key CreateKey(string name)
            {
                return new Key(root_.CreateSubKey(Named(name)));
            }

            public override void RemoveKey(string name)
            {
                root_.DeleteSubKeyTree(Named(name), false);
            }

            public override void RemoveKeyIfEmpty(string name)
            {
                using (RegistryKey key = root_.OpenSubKey(name))
                    if (key != null && key.SubKeyCount == 0 && key.ValueCount == 0)
                        root_.DeleteSubKey(name, false);
            }

            public override void RemoveValue(string keyname, string valuename)
            {
                using (RegistryKey key = root_.OpenSubKey(keyname, true))
                    key?.DeleteValue(valuename, false);
            }
        }

        private sealed class Key : RegistrationAttribute.Key
        {
            private readonly RegistryKey key_;

            public Key(RegistryKey key)
            {
                key_ = key;
            }

            public override RegistrationAttribute.Key CreateSubkey(string name) { return new Key(key_.CreateSubKey(name)); }
            public override void SetValue(string valueName, object value) { key_.SetValue(valueName ?? "", value); }
            public override void Close() { key_.Close(); }
        }
    }
}
